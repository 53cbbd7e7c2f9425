/*
 * Checks the CSV export end to end. Rows are seeded and a real FTP or SFTP server is started on a
 * free loopback port. Export settings pointing at that server are stored, and the task runs one
 * Work pass with its start delay cleared. The uploaded files are then read straight from the
 * server's folder on disk, and the database is checked for which rows got an EltanoOn mark.
 */
using System.Reflection;
using Valdelio.Dbsch;
using Valdelio.Eltano;
using Valdelio.Models;
using Valdelio.Services;
using Xunit;

namespace Valdelio.Tests.Cloud;

/// <summary>
/// CSV export: EltanoTask as EltanoService joins it, against real servers on loopback (Debian's
/// pyftpdlib for FTP, OpenSSH's sshd for SFTP; .ci/run installs both and the SFTP user).
/// </summary>
public class EltanoTests : IDisposable
{
    private const string SftpUser = "eltano";
    private const string SftpPassword = "eltano-test";

    private readonly CloudServices _services = new();
    private readonly List<IDisposable> _servers = new();

    public void Dispose()
    {
        // The servers and the SFTP folder cleanup are disposed before the temp root is deleted,
        // because the FTP root lies inside that temp root.
        _servers.ForEach(s => s.Dispose());
        _services.Dispose();
    }

    /// <summary>
    /// Held apart from _servers so the passive/active test can read the FTP command log.
    /// </summary>
    private LoopbackServer _ftp;

    /// <summary>An FTP server (logging each command) whose root is a fresh folder; returns (port, root).</summary>
    private (int port, string root) StartFtp()
    {
        string root = Directory.CreateDirectory(Path.Combine(_services.Root, "ftp")).FullName;
        int port = CloudServices.FreePort();
        // -w gives the logged-in user write access, which the upload needs; -D logs each command,
        // which the transfer-mode check reads back.
        _ftp = new LoopbackServer(port, "/usr/bin/python3", "-m", "pyftpdlib", "-D", "-i", "127.0.0.1", "-p", port.ToString(),
            "-w", "-u", "ftpuser", "-P", "ftp-pw", "-d", root);
        _servers.Add(_ftp);
        return (port, root);
    }

    /// <summary>An SSH server (password login of the local user); returns (port, upload folder).</summary>
    private (int port, string folder) StartSftp()
    {
        string key = Path.Combine(_services.Root, "host_key");
        System.Diagnostics.Process.Start("ssh-keygen", new[] { "-q", "-t", "ed25519", "-N", "", "-f", key }).WaitForExit(20000);
        // The host key is written into the temp root, and sshd needs /run/sshd to exist before it
        // will start.
        Directory.CreateDirectory("/run/sshd");
        int port = CloudServices.FreePort();
        // -f /dev/null drops the system config, so only the -o options apply. -D keeps sshd in the
        // foreground as the started process, and -e sends its log to stderr and so into Output.
        _servers.Add(new LoopbackServer(port, "/usr/sbin/sshd", "-D", "-e", "-f", "/dev/null", "-p", port.ToString(),
            "-o", "ListenAddress=127.0.0.1", "-o", $"HostKey={key}", "-o", "PasswordAuthentication=yes", "-o", "UsePAM=no",
            "-o", "PidFile=none", "-o", "Subsystem=sftp internal-sftp"));

        // the SFTP upload does not make its folder: the user's own one, made here
        string folder = $"/home/{SftpUser}/valdelio-{Guid.NewGuid():N}";
        // A GUID for each run keeps folders apart. chown hands the folder to the SFTP user so
        // uploads can write there, and a Cleanup entry deletes it on Dispose.
        Directory.CreateDirectory(folder);
        System.Diagnostics.Process.Start("chown", new[] { SftpUser, folder }).WaitForExit(5000);
        _servers.Add(new Cleanup(() => Directory.Delete(folder, true)));
        return (port, folder);
    }

    private sealed class Cleanup(Action action) : IDisposable
    {
        public void Dispose() => action();
    }

    private async Task Export(long port, string folder, bool sftp, long transferMode, string user, string password)
    {
        // Id 77 appears in every file name (prefix_77_*.csv) and as the first column of rows.
        // EnableSsl carries the sftp flag, and it is true only when paired with the SSH server.
        await _services.Settings(new SettingsModel
        {
            Eltano = new EltanoSettingsModel
            {
                Server = "127.0.0.1", Port = port, User = user, Password = password, Folder = folder, Id = "77",
                UploadInterval = 15, EnableSsl = sftp, TransferMode = transferMode
            }
        });

        var service = new EltanoService(_services.ScopeFactory, _services.Config, _services.Mapper, _services.Repository);
        var task = new EltanoTask(service);
        task.Initialize();
        // the first full upload comes 5 minutes after start: skip that wait
        typeof(EltanoTask).GetField("UploadStartDelay", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(task, 0L);
        task.NewReport();
        await task.Work(CancellationToken.None);
    }

    /// <summary>
    /// Sorted by name, so several files of one kind come back in name order.
    /// </summary>
    private static string[] Files(string folder, string prefix) =>
        Directory.GetFiles(folder, prefix + "_77_*.csv").OrderBy(f => f).ToArray();

    /// <summary>
    /// Splits on CRLF and drops empty pieces, so a trailing line break adds no row; the header line
    /// is skipped.
    /// </summary>
    private static string[] Rows(string file) =>
        File.ReadAllText(file).Split("\r\n", StringSplitOptions.RemoveEmptyEntries).Skip(1).ToArray();

    [Theory]
    [InlineData(false, 1, "EPSV")]  // FTP, passive
    [InlineData(false, 0, "EPRT")]  // FTP, active
    [InlineData(true, 0, null)]     // SFTP
    public async Task Export_UploadsEachFileAndMarksOnlyTheUnsentRows(bool sftp, long transferMode, string dataCommand)
    {
        long now = CloudServices.Epoch(DateTime.Now);
        // Sale 3 is unsent (EltanoOn 0) and complete. Sale 4 was already sent at 1234, and sale 5
        // is marked -1 and not complete. Only sale 3 should be exported.
        _services.Seed(
            new Sales { FuelingPosition = 3, MeterId = 1, TimeB = now - 60, TimeC = now, TransactionVolume = 12.5, EltanoOn = 0, Complete = true },
            new Sales { FuelingPosition = 4, MeterId = 2, TimeB = now - 60, TimeC = now, TransactionVolume = 7, EltanoOn = 1234, Complete = true },
            new Sales { FuelingPosition = 5, MeterId = 2, TimeB = now - 60, TimeC = now, TransactionVolume = 7, EltanoOn = -1 },
            new Deliveries { TankNumber = 1, InitialTime = now - 600, FinalTime = now, FinalDeliveredVolume = 1000, EltanoOn = 0 },
            new Measurements { TankNumber = 1, MeasuredOn = now, ProductVolume = 5000, ProductLevel = 1200, EltanoOn = 0 },
            new TankAlarms { TankNumber = 1, MeasuredOn = now, ProbeStatus = 0, EltanoOn = 0 });

        string folder;
        if (sftp)
        {
            (int port, string sftpFolder) = StartSftp();
            folder = sftpFolder;
            await Export(port, folder, true, transferMode, SftpUser, SftpPassword);
        }
        else
        {
            (int port, string root) = StartFtp();
            folder = Path.Combine(root, "out");
            await Export(port, "/out", false, transferMode, "ftpuser", "ftp-pw");
            // TransferMode 1 is passive (the client connects: EPSV), anything else active (EPRT)
            string[] dataCommands = _ftp.Output.Where(l => l.Contains("<- EP")).Select(l => l.Substring(l.IndexOf("<- ") + 3, 4)).Distinct().ToArray();
            Assert.Equal(new[] { dataCommand }, dataCommands);
        }

        string[] sales = Rows(Assert.Single(Files(folder, "transactions")));
        // The single transactions row holds id 77, start and end in local time, position 3, meter
        // 1, and volume 12.5 printed as 12.50.
        Assert.Equal(new[] { $"77,{DateTimeOffset.FromUnixTimeSeconds(now - 60).LocalDateTime:yyyy-MM-dd HH:mm:ss},{DateTimeOffset.FromUnixTimeSeconds(now).LocalDateTime:yyyy-MM-dd HH:mm:ss},3,1,12.50,1" }, sales);
        Assert.Single(Rows(Assert.Single(Files(folder, "deliveries"))));
        Assert.Single(Rows(Assert.Single(Files(folder, "stockLevels"))));
        Assert.Contains(",1,WelteTra,,PG_00,1,1,1,", Assert.Single(Rows(Assert.Single(Files(folder, "alarms")))));

        using var db = _services.Db();
        // Sales 4 and 5 keep their marks of -1 and 1234, while each exported row gets a mark no
        // earlier than the seeding time.
        Assert.Equal(new long?[] { -1, 1234 }, db.Sales.Where(r => r.FuelingPosition != 3).OrderBy(r => r.EltanoOn).Select(r => r.EltanoOn).ToArray());
        Assert.True(db.Sales.Single(r => r.FuelingPosition == 3).EltanoOn >= now);
        Assert.True(db.Deliveries.Single().EltanoOn >= now);
        Assert.True(db.Measurements.Single().EltanoOn >= now);
        Assert.True(db.TankAlarms.Single().EltanoOn >= now);
    }

    [Fact]
    public async Task Export_PutsAtMost500RowsInAFile()
    {
        long now = CloudServices.Epoch(DateTime.Now);
        // 501 unsent readings, each one second older than the one before.
        _services.Seed(Enumerable.Range(0, 501).Select(i => (object)new Measurements { TankNumber = 1, MeasuredOn = now - i, EltanoOn = 0 }).ToArray());
        (int port, string root) = StartFtp();

        await Export(port, "/out", false, 1, "ftpuser", "ftp-pw");

        string[] files = Files(Path.Combine(root, "out"), "stockLevels");
        // 500 rows fill the first file and row 501 starts a second; every row ends up marked.
        Assert.Equal(new[] { 500, 1 }, files.Select(f => Rows(f).Length).ToArray());
        using var db = _services.Db();
        Assert.DoesNotContain(db.Measurements, r => r.EltanoOn == 0);
    }

    [Fact]
    public async Task Export_NoServer_LeavesTheRowsUnsent()
    {
        _services.Seed(new Measurements { TankNumber = 1, MeasuredOn = CloudServices.Epoch(DateTime.Now), EltanoOn = 0 });

        // Nothing listens on the freed port, so the connection fails. Work must still return
        // without throwing and leave the reading's mark at 0.
        await Export(CloudServices.FreePort(), "/out", false, 1, "ftpuser", "ftp-pw");

        using var db = _services.Db();
        Assert.Equal(0, db.Measurements.Single().EltanoOn);
    }
}
