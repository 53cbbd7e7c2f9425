/*
 * Registers the application's services and builds the HTTP request pipeline for the host created
 * in Program. ConfigureServices sets up CORS, upload limits, JWT bearer authentication, two SQLite
 * contexts and a group of background services. It also initializes static helpers (Logger,
 * AppCommandFile, HardwareConfig) from configuration, which Program.Main relies on after Build.
 * Configure orders middleware so redirects and static files are handled before routing, and
 * authentication and authorization run before controller endpoints. Each background service is
 * registered as a singleton and exposed as a hosted service through that same instance.
 */
using System;
using System.Data.Common;
using System.IdentityModel.Tokens.Jwt;
using System.Net.Http;
using System.Text;

using Valdelio.Dbsch;
using Valdelio.Helpers;
using Valdelio.Repositories;
using Valdelio.Services;
using AutoMapper;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.IdentityModel.Tokens;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Cors.Infrastructure;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.AspNetCore.Rewrite;
using Microsoft.AspNetCore.Server.Kestrel.Core;

namespace Valdelio
{
    public class Startup
    {
        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        public IConfiguration Configuration { get; }
        /// <summary>
        /// Shared by AddPolicy and UseCors; the policy applies only because both use this same
        /// name.
        /// </summary>
        private readonly string _corsPolicyName = "_myAllowSpecificOrigins";

        public void ConfigureServices(IServiceCollection services)
        {
            // CORS Configuration
            services.AddCors(options =>
            {
                options.AddPolicy(name: _corsPolicyName,
                    builder =>
                    {
                        // Only this exact origin, which matches Program's default public port, may
                        // make cross-origin calls; any header and method are accepted from it.
                        builder.WithOrigins("https://localhost:3000")
                                                    .AllowAnyHeader()
                                                    .AllowAnyMethod();
                    });
            });

            services.AddControllers();

            var appSettingsSection = Configuration.GetSection("AppSettings");
            services.Configure<AppSettings>(appSettingsSection);

            // These static initializations run while the host is being built, before Program.Main
            // continues past Build and reads HardwareConfig.
            Logger.Initialize(Configuration);
            AppCommandFile.Initialize(Configuration);

            HardwareConfig.Initialize(Configuration);

            // Set file uploading limits
            services.Configure<FormOptions>(o =>
            {
                // Raises the form value and multipart body limits to int.MaxValue bytes, about 2
                // GB; with MemoryBufferThreshold that high, multipart bodies are buffered in
                // memory rather than in a temporary file.
                o.ValueLengthLimit = int.MaxValue;
                o.MultipartBodyLengthLimit = int.MaxValue;
                o.MemoryBufferThreshold = int.MaxValue;
            });

            // Configure JWT authentication
            var appSettings = appSettingsSection.Get<AppSettings>();
           
            string signedKey = SecurityUtil.getJwtToken();
            // The SecurityUtil token string becomes the raw symmetric key through ASCII encoding,
            // so a bearer token validates only if it was signed with these same bytes.
            var key = Encoding.ASCII.GetBytes(signedKey);

            services.AddAuthentication(x =>
            {
                x.DefaultAuthenticateScheme = JwtBearerDefaults.AuthenticationScheme;
                x.DefaultChallengeScheme = JwtBearerDefaults.AuthenticationScheme;
            })
            .AddJwtBearer(x =>
            {
                // Issuer and audience are not checked, only the signing key, while token lifetime
                // keeps the library's default validation; SaveToken keeps the raw token in the
                // authentication properties after a successful check.
                x.RequireHttpsMetadata = false;
                x.SaveToken = true;
                x.TokenValidationParameters = new TokenValidationParameters
                {
                    ValidateIssuerSigningKey = true,
                    IssuerSigningKey = new SymmetricSecurityKey(key),
                    ValidateIssuer = false,
                    ValidateAudience = false
                };
            });

            // Database context
            services.AddDbContext<DataContext>(options => options.UseSqlite(Configuration["ConnectionStrings:DataConnection"]));
            // Each context gets its own SQLite connection string, matching the separate migrations
            // that Program.Main applies to each.
            services.AddDbContext<LanguagesContext>(options => options.UseSqlite(Configuration["ConnectionStrings:LanguagesConnection"]));

            // Register repositories and mapper
            services.AddScoped<IUserService, UserService>();
            services.AddAutoMapper(typeof(Startup));
            services.AddSingleton<IConfigurationRepository, ConfigurationRepository>();

            services.AddSingleton<CustomAuthorizeFilter>();

            // Register AtgService as singleton
            services.AddSingleton<AtgService>();
            // The factory returns the registered singleton, so the running background instance and
            // the one injected elsewhere, such as AtgService resolved in Program.Main, are the
            // same object; a plain AddHostedService would create a second instance.
            services.AddHostedService<AtgService>(provider => provider.GetService<AtgService>());

            services.AddSingleton<ReportService>();
            services.AddHostedService<ReportService>(provider => provider.GetService<ReportService>());

            services.AddSingleton<EltanoService>();
            services.AddHostedService<EltanoService>(provider => provider.GetService<EltanoService>());

            services.AddSingleton<AnywhereService>();
            services.AddHostedService<AnywhereService>(provider => provider.GetService<AnywhereService>());

            services.AddSingleton<DataRetentionService>();
            services.AddHostedService<DataRetentionService>(provider => provider.GetService<DataRetentionService>());

            services.AddSingleton<SimpleSchedulerService>();
            services.AddHostedService<SimpleSchedulerService>(provider => provider.GetService<SimpleSchedulerService>());

            services.AddControllers();

            // Written once per startup, this records the software version, build date, OS version
            // and commit read from configuration.
            Logger.Log(Logger.MIdStartup, Logger.Level.Error, string.Format("Version: {0} {1} - OS {2} commit {3}", Configuration["Versions:SoftwareVersion"], Configuration["Versions:BuildDate"], HardwareConfig.GetOsVersion(), Configuration["Versions:Commit"]));
            Logger.Log(Logger.MIdStartup, Logger.Level.Info, string.Format("PB {0} {1}", Configuration["PiggyBack:Status"], Configuration["PiggyBack:Version"]));
        }

        public void Configure(IApplicationBuilder app, IWebHostEnvironment env, DataContext dataContext)
        {
            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }

            // Redirect api files to IIS virtual folders
            RewriteOptions options = new RewriteOptions().AddRedirect("^public/(.*)", "/$1");
            // Redirect patterns match the path without its leading slash, so a request for
            // /public/app.js receives a redirect to /app.js.
            app.UseRewriter(options);

            // Set static files configuration
            FileExtensionContentTypeProvider provider = new FileExtensionContentTypeProvider();
            provider.Mappings[".css"] = "text/css";
            provider.Mappings[".js"] = "text/javascript";

            // UseDefaultFiles only rewrites a folder request to its default file, so it must come
            // before UseStaticFiles, which then serves that file.
            app.UseDefaultFiles(); // Default index.html

            // These headers are added only to static file responses, since controller responses
            // never pass through OnPrepareResponse; a Strict-Transport-Security max-age of
            // 31536000 seconds equals 365 days.
            app.UseStaticFiles(new StaticFileOptions
            {
                ContentTypeProvider = provider,
                OnPrepareResponse = ctx =>
                {
                    // Harden HTTPS security 
                    ctx.Context.Response.Headers.Append("Strict-Transport-Security", "max-age=31536000");
                    ctx.Context.Response.Headers.Append("X-Content-Type-Options", "nosniff");
                    ctx.Context.Response.Headers.Append("Content-Security-Policy", "frame-ancestors 'self'");
                    ctx.Context.Response.Headers.Append("X-Xss-Protection", "1; mode=block");
                    ctx.Context.Response.Headers.Append("X-Frame-Options", "SAMEORIGIN"); 
                    ctx.Context.Response.Headers.Append("Referrer-Policy", "no-referrer");
                }
            });

            // Routing must precede CORS, authentication and authorization so they see the selected
            // endpoint, and all of them must precede UseEndpoints.
            app.UseRouting();

            // CORS Configuration
            app.UseCors(_corsPolicyName);

            app.UseMiddleware<CustomHeaderMiddleware>();


            app.UseAuthentication();
            app.UseAuthorization();
            app.UseEndpoints(endpoints => {
                endpoints.MapControllers();
            });
        }
    }
}
