/*
 * Starts the web application by building the generic host, running one-off startup maintenance
 * inside a scoped service provider, and then either running the host or exiting early. Inside the
 * scope, both SQLite contexts are migrated and stored data is cleaned. User and system passwords
 * then pass through their encryption routines, and the running timestamp and the time zone helper
 * are set up. Time zone synchronization runs after the scope is disposed, and its result decides
 * whether host.Run is reached. CreateHostBuilder fixes the Kestrel endpoints and hands service and
 * pipeline setup to Startup.
 */
using Valdelio.Dbsch;
using Valdelio.Helpers;
using Valdelio.Repositories;
using Valdelio.Services;
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Hosting;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using System.Threading;
using Microsoft.AspNetCore.Server.Kestrel.Core;

namespace Valdelio
{
    public class Program
    {
        public static void Main(string[] args)
        {
            // Build runs Startup.ConfigureServices, so static helpers such as Logger and
            // HardwareConfig are already initialized when the code below reads
            // HardwareConfig.ConfigLxType.
            IHost host = CreateHostBuilder(args).Build();

            using (var scope = host.Services.CreateScope())
            {
                DataContext dataContext = scope.ServiceProvider.GetRequiredService<DataContext>();
                dataContext.Database.Migrate();   // Automatically apply migrations if there are any
                LanguagesContext languagesContext = scope.ServiceProvider.GetRequiredService<LanguagesContext>();
                languagesContext.Database.Migrate();   // The languages database has its own migrations

                IUserService userService = scope.ServiceProvider.GetService<IUserService>();

                IConfiguration configuration = scope.ServiceProvider.GetService<IConfiguration>();

                AtgService atgService = scope.ServiceProvider.GetRequiredService<AtgService>();

                // Cleanup runs only after both migrations, so it works on the current schema; it
                // shares this scoped DataContext with the password steps that follow.
                DatabaseCleanupHelper.CleanWrongData(dataContext, atgService, configuration);

                userService.EncryptUserPasswords();

                PasswordUtil passwordUtil = new PasswordUtil(dataContext, languagesContext);
                passwordUtil.EncryptSystemPasswords();

                // Set SSH connection
                if (HardwareConfig.ConfigLxType == LxHwType.LXTYPE_LX4_PLUS)
                {
                    SecurityUtil.SetSshConnection(configuration);
                }

                IConfigurationRepository configurationRepository = scope.ServiceProvider.GetService<IConfigurationRepository>();
                configurationRepository.UpdateRunningTimestamp();
                // ConfigurationRepository is registered as a singleton, so the instance handed to
                // TimeZoneHelper stays usable after this scope and its scoped DataContext are
                // disposed.
                TimeZoneHelper.Initialize(configurationRepository, configuration);
            }

            // Synchronize TimeZone
            bool stopHost = TimeZoneHelper.SynchronizeTimeZone().Result;
            // .Result blocks Main until synchronization finishes; a true result means the built
            // host is never started and Main returns after a 1.5 second pause.
            if (stopHost)
            {
                Thread.Sleep(1500);
                return;
            }

            host.Run();
        }

        public static IHostBuilder CreateHostBuilder(string[] args) =>
            Host.CreateDefaultBuilder(args)
                .ConfigureWebHostDefaults(webBuilder => {
                    int port = 3000;
                    if (args.Length > 0)
                    {
                        // With args[0] = "8080" the public port is 8080 and the localhost port
                        // 8081; with no arguments they are 3000 and 3001.
                        int.TryParse(args[0], out port);
                    }
                    int localPort = port + 1;

                    webBuilder.UseWebRoot("frontend");

                    // Set max size for a request body
                    webBuilder.ConfigureKestrel((context, options) =>
                    {
                        options.Limits.MaxRequestBodySize = int.MaxValue;
                    });

                    // Listen in a different port and in localhost only: port + 1
                    webBuilder.UseKestrel(options =>
                    {
                        options.AddServerHeader = false;
                        // The public endpoint binds on every network interface and serves HTTPS
                        // only, using the server.pfx certificate file.
                        options.ListenAnyIP(port, listenOptions =>
                        {
                            // HTTPS is enabled on the public port only. The certificate password
                            // is decrypted when the listener is set up: this is the encryption of
                            // the empty password of the server.pfx made by the start script.
                            listenOptions.UseHttps("server.pfx", SecurityUtil.DecryptData(new byte[] { 0xB3, 0xC5, 0x1F, 0x9F, 0x48, 0x10, 0xA7, 0x21, 0xFD, 0xD9, 0xBD, 0x2B, 0xD2, 0x2C, 0xBA, 0x4B, 0x72, 0x61, 0xF8, 0xB7, 0x03, 0x65, 0x1A, 0x8B, 0xAF, 0xAC, 0x3C, 0x51, 0xE3, 0x8A, 0xD1, 0xDC }));
                        });
                        // This endpoint accepts loopback connections only and has no UseHttps, so
                        // it serves plain HTTP on port + 1.
                        options.ListenLocalhost(localPort);
                    });

                    webBuilder.UseStartup<Startup>();
                });
    }
}
