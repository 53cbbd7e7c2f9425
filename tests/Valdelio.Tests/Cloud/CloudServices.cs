/*
 * Builds a dependency-injection container over a SQLite file in a new temp folder and migrates it
 * at construction, so tests can seed rows at once; Dispose tears down both. Db, Seed and Settings
 * reach the data through new scopes or the configuration repository. LoopbackServer starts an
 * external server, collects its output and blocks until its port accepts a connection.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Valdelio.Dbsch;
using Valdelio.Models;
using Valdelio.Repositories;

namespace Valdelio.Tests.Cloud;

/// <summary>
/// The services the cloud, export and retention workers get, registered as Startup registers them,
/// over a migrated data database in a temp folder of its own.
/// </summary>
public sealed class CloudServices : IDisposable
{
    public string Root { get; }
    public IConfiguration Config { get; }
    public ServiceProvider Provider { get; }
    public IServiceScopeFactory ScopeFactory => Provider.GetRequiredService<IServiceScopeFactory>();
    public IMapper Mapper => Provider.GetRequiredService<IMapper>();
    public IConfigurationRepository Repository => Provider.GetRequiredService<IConfigurationRepository>();

    public CloudServices(Dictionary<string, string> settings = null)
    {
        Root = Directory.CreateTempSubdirectory("valdelio-cloud-").FullName;
        var values = new Dictionary<string, string>
        {
            ["ConnectionStrings:DataConnection"] = $"Data Source={Path.Combine(Root, "data.db")}",
            ["Logging:LogLevel:AppMinimumLevel"] = "Warning",
            ["Versions:SoftwareVersion"] = "test",
        };
        // Caller entries replace the defaults key by key; passing ConnectionStrings:DataConnection
        // would move the database elsewhere.
        foreach (var setting in settings ?? new())
            values[setting.Key] = setting.Value;
        Config = new ConfigurationBuilder().AddInMemoryCollection(values).Build();
        Logger.Initialize(Config);

        var services = new ServiceCollection();
        services.AddSingleton(Config);
        services.AddDbContext<DataContext>(options => options.UseSqlite(Config["ConnectionStrings:DataConnection"]));
        services.AddAutoMapper(typeof(Startup));
        services.AddSingleton<IConfigurationRepository, ConfigurationRepository>();
        Provider = services.BuildServiceProvider();

        using var scope = ScopeFactory.CreateScope();
        // Migrating inside a disposed scope creates the schema before any test touches the file;
        // each later Db call opens its own context.
        scope.ServiceProvider.GetRequiredService<DataContext>().Database.Migrate();
    }

    public DataContext Db() => ScopeFactory.CreateScope().ServiceProvider.GetRequiredService<DataContext>();

    public void Seed(params object[] rows)
    {
        using var db = Db();
        // AddRange picks each row's entity set from its runtime type, so one call can mix sales,
        // measurements and alarms, and the single SaveChanges stores them together.
        db.AddRange(rows);
        db.SaveChanges();
    }

    public Task Settings(SettingsModel settings) => Repository.SetSettingsAsync(settings);

    public void Dispose()
    {
        Provider.Dispose();
        // Pooled SQLite connections keep data.db open after the provider is gone. Clearing the
        // pools lets the folder be deleted, and an IOException during that delete is swallowed so
        // cleanup never fails a test.
        Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        try { Directory.Delete(Root, true); } catch (IOException) { }
    }

    public static int FreePort()
    {
        // Port 0 makes the OS pick a free port; the listener is stopped again so the caller's
        // server can bind the number returned.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// A Local DateTime such as DateTime.Now is shifted by the machine's offset, so the seconds
    /// count from the Unix epoch in UTC.
    /// </summary>
    public static long Epoch(DateTime time) => ((DateTimeOffset)time).ToUnixTimeSeconds();
}

/// <summary>
/// A server program on a loopback port (the FTP and SSH servers of the export tests); started and
/// waited for (bounded), killed on Dispose.
/// </summary>
public sealed class LoopbackServer : IDisposable
{
    public int Port { get; }
    /// <summary>What the server wrote (stdout and stderr), line by line.</summary>
    public System.Collections.Concurrent.ConcurrentQueue<string> Output { get; } = new();
    private readonly Process _process;

    public LoopbackServer(int port, string fileName, params string[] args)
    {
        Port = port;
        var start = new ProcessStartInfo(fileName) { RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (string arg in args)
            start.ArgumentList.Add(arg);
        _process = Process.Start(start);
        // Handlers are attached before BeginOutputReadLine and BeginErrorReadLine start reading,
        // so no early line is lost; a null Data marks the end of a stream. A concurrent queue is
        // used because the callbacks run on other threads.
        _process.OutputDataReceived += (_, e) => { if (e.Data != null) Output.Enqueue(e.Data); };
        _process.ErrorDataReceived += (_, e) => { if (e.Data != null) Output.Enqueue(e.Data); };
        _process.BeginOutputReadLine();
        _process.BeginErrorReadLine();

        var deadline = DateTime.UtcNow.AddSeconds(20);
        // Tries to connect every 100 ms. The exception filter retries only before the 20 s
        // deadline and while the process is still alive; otherwise the SocketException escapes the
        // constructor.
        while (true)
        {
            try
            {
                using var client = new TcpClient();
                client.Connect(IPAddress.Loopback, port);
                return;
            }
            catch (SocketException) when (DateTime.UtcNow < deadline && !_process.HasExited)
            {
                Thread.Sleep(100);
            }
        }
    }

    public void Dispose()
    {
        if (!_process.HasExited)
            _process.Kill(true);
        _process.WaitForExit(5000);
        _process.Dispose();
    }
}
