using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Valdelio.Dbsch;
using Valdelio.Helpers;
using Valdelio.Repositories;
using Valdelio.Services;
using Xunit;

namespace Valdelio.Tests.Host;

/// <summary>
/// Tests that need the running program join this collection: [Collection(HostCollection.Name)]
/// and take ProgramHost in their constructor. One program runs for the whole collection.
/// </summary>
[CollectionDefinition(Name)]
public class HostCollection : ICollectionFixture<ProgramHost>
{
    public const string Name = "Program host";
}

/// <summary>
/// Starts the real program the way Program.Main does (same host builder, same setup steps, then
/// the host with its background services), on free ports, in a temp content root with its own
/// appsettings.json, databases and folders. The gauge engine is absent unless a test starts one.
/// </summary>
public class ProgramHost : IDisposable
{
    /// <summary>Seeded user (role 3, Admin) with a plain password, encrypted by the setup steps.</summary>
    public const string UserName = "TestAdmin";
    public const string Password = "test-admin-pw";
    public const long UserRole = 3;

    public string ContentRoot { get; }
    /// <summary>HTTPS port; the plain HTTP localhost port is Port + 1.</summary>
    public int Port { get; }
    public IServiceProvider Services => _host.Services;
    /// <summary>Plain HTTP client on http://localhost:(Port+1)/ without a token.</summary>
    public HttpClient Http { get; }
    /// <summary>True when the time-zone step asked to stop (as Main would, without running the host).</summary>
    public bool StopRequested { get; }

    private readonly IHost _host;

    public ProgramHost()
    {
        ContentRoot = Directory.CreateTempSubdirectory("valdelio-host-").FullName;
        WriteContentRoot(ContentRoot);
        Port = FreePortPair();

        _host = Program.CreateHostBuilder(new[] { Port.ToString(), "--contentRoot", ContentRoot }).Build();

        // The steps of Program.Main, in its order (the device-only SSH step is left out).
        using (var scope = _host.Services.CreateScope())
        {
            DataContext dataContext = scope.ServiceProvider.GetRequiredService<DataContext>();
            dataContext.Database.Migrate();
            LanguagesContext languagesContext = scope.ServiceProvider.GetRequiredService<LanguagesContext>();
            languagesContext.Database.Migrate();
            SeedUser(dataContext);

            IUserService userService = scope.ServiceProvider.GetService<IUserService>();
            IConfiguration configuration = scope.ServiceProvider.GetService<IConfiguration>();
            AtgService atgService = scope.ServiceProvider.GetRequiredService<AtgService>();
            DatabaseCleanupHelper.CleanWrongData(dataContext, atgService, configuration);
            userService.EncryptUserPasswords();
            new PasswordUtil(dataContext, languagesContext).EncryptSystemPasswords();

            IConfigurationRepository configurationRepository = scope.ServiceProvider.GetService<IConfigurationRepository>();
            configurationRepository.UpdateRunningTimestamp().Wait();
            TimeZoneHelper.Initialize(configurationRepository, configuration);
        }
        StopRequested = TimeZoneHelper.SynchronizeTimeZone().Result;

        _host.StartAsync().GetAwaiter().GetResult();
        Http = new HttpClient { BaseAddress = new Uri($"http://localhost:{Port + 1}/"), Timeout = TimeSpan.FromSeconds(30) };
    }

    /// <summary>POST /Login; returns the token, or null when the login is refused.</summary>
    public async Task<string> LoginAsync(string username = UserName, string password = Password)
    {
        var response = await Http.PostAsJsonAsync("Login", new { username, password });
        if (response.StatusCode != HttpStatusCode.OK)
            return null;
        using var json = JsonDocument.Parse(await response.Content.ReadAsStringAsync());
        return json.RootElement.GetProperty("token").GetString();
    }

    /// <summary>A request on the plain HTTP port with the token as bearer (no token when null).</summary>
    public HttpRequestMessage Request(HttpMethod method, string path, string token, object jsonBody = null)
    {
        var request = new HttpRequestMessage(method, path);
        if (token != null)
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
        if (jsonBody != null)
            request.Content = JsonContent.Create(jsonBody);
        return request;
    }

    /// <summary>Adds a user with a plain password (as the seeds do); EncryptUserPasswords encrypts it at start.</summary>
    private static void SeedUser(DataContext dataContext)
    {
        dataContext.Users.Add(new Users { Username = UserName, Password = Password, IsAdmin = true, Role = UserRole });
        dataContext.SaveChanges();
    }

    /// <summary>appsettings.json (absolute paths under root/run/) and server.pfx in a content root.</summary>
    public static void WriteContentRoot(string root)
    {
        string Dir(string name)
        {
            string path = Path.Combine(root, "run", name) + "/";
            Directory.CreateDirectory(path);
            return path;
        }

        var settings = new
        {
            Logging = new { LogLevel = new Dictionary<string, string> { ["Default"] = "Warning", ["AppMinimumLevel"] = "Warning" } },
            AppSettings = new { Secret = "" },
            ConnectionStrings = new
            {
                DataConnection = $"Data Source={Dir("db")}data.db",
                LanguagesConnection = $"Data Source={Dir("db")}lang.db"
            },
            Versions = new { SoftwareVersion = "test", BuildDate = "", Commit = "" },
            PiggyBack = new { Status = "none", Version = "" },
            AtgLogging = new { Diagnostic = "None" },
            Anywhere = new { ProvisioningEndpoint = "127.0.0.1", ProvisioningPort = "8883" },
            TemplateStrings = new
            {
                Location = Path.Combine(SourceDirectory(), "Templates"),
                PortUsb = Dir("printer") + "usb.prn",
                PortSerial1 = Dir("printer") + "serial1.prn",
                PortSerial2 = Dir("printer") + "serial2.prn"
            },
            DirectoryStrings = new
            {
                BaseDirectory = Dir(""),
                DbDirectory = Dir("db"),
                DbArchiveFileName = "data.zip",
                AppUpdateDirectory = Dir("update"),
                AppUpdateFileName = "update.zip",
                AppUpdateTempDirectory = Dir("tmp"),
                AppUpdateTempFileName = "update.tmp",
                ScriptsDirectory = Dir("scripts"),
                LogDirectory = Dir("log"),
                UserDirectory = Dir("user"),
                UsbDirectory = Dir("usb"),
                AppCommandDirectory = Dir("cmd"),
                AppCommandFileName = "lx4",
                OsVersionFilePath = "/etc/os-release"
            }
        };
        File.WriteAllText(Path.Combine(root, "appsettings.json"), JsonSerializer.Serialize(settings));

        // Self-signed certificate with an empty password, as the start script makes it.
        using var rsa = RSA.Create(2048);
        var request = new CertificateRequest("CN=localhost", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        using var cert = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
        File.WriteAllBytes(Path.Combine(root, "server.pfx"), cert.Export(X509ContentType.Pfx, ""));
    }

    /// <summary>The program's src/ folder, found upwards from the test binaries.</summary>
    public static string SourceDirectory()
    {
        for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
        {
            if (File.Exists(Path.Combine(dir.FullName, "src", "Valdelio.csproj")))
                return Path.Combine(dir.FullName, "src");
        }
        throw new DirectoryNotFoundException("src/Valdelio.csproj not found above " + AppContext.BaseDirectory);
    }

    /// <summary>A free port p whose neighbour p + 1 is free too.</summary>
    public static int FreePortPair()
    {
        for (int i = 0; i < 50; i++)
        {
            var first = new TcpListener(IPAddress.Any, 0);
            first.Start();
            int port = ((IPEndPoint)first.LocalEndpoint).Port;
            try
            {
                if (port >= 65535)
                    continue;
                var second = new TcpListener(IPAddress.Loopback, port + 1);
                second.Start();
                second.Stop();
                return port;
            }
            catch (SocketException)
            {
            }
            finally
            {
                first.Stop();
            }
        }
        throw new InvalidOperationException("No free port pair");
    }

    public void Dispose()
    {
        Http.Dispose();
        try
        {
            _host.StopAsync(TimeSpan.FromSeconds(10)).GetAwaiter().GetResult();
        }
        finally
        {
            _host.Dispose();
            SqliteConnection.ClearAllPools();
            try { Directory.Delete(ContentRoot, true); } catch (IOException) { }
        }
    }
}
