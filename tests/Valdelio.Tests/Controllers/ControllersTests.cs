/*
 * These tests drive the running program's HTTP API through the shared ProgramHost fixture and
 * check both the JSON replies and the files the program writes under its content root. Send logs
 * in on first use and caches the token in a static field, so every later request in the class
 * reuses it. Report tests share one set of rows that SeedReports inserts once, guarded by a static
 * flag and lock. Upload tests build multipart bodies with Chunk. Rows go into the program's own
 * database, so tests use their own tank numbers or count before the call.
 */
using System.IO.Compression;
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Valdelio.Dbsch;
using Valdelio.Tests.Host;
using Xunit;

namespace Valdelio.Tests.Controllers;

/// <summary>
/// The controllers' endpoints through the running program's HTTP API (settings, reports, backup,
/// update, diagnostics, languages, calendar), with the rules they rest on.
/// </summary>
[Collection(HostCollection.Name)]
public class ControllersTests
{
    /// <summary>
    /// Tank numbers used only by the seeded report rows; a second tank lets the All and Number
    /// branches of the filter give different counts.
    /// </summary>
    private const long ReportTank = 41;
    private const long OtherTank = 42;
    /// <summary>
    /// Static because xUnit builds a new instance for every test; the lock stops two callers from
    /// both seeing the flag unset and seeding twice.
    /// </summary>
    private static readonly SemaphoreSlim SeedLock = new(1, 1);
    private static bool _reportsSeeded;
    /// <summary>
    /// Static login token shared by every test in the class; it is filled lazily by the first Send.
    /// </summary>
    private static string _token;

    private readonly ProgramHost _host;

    public ControllersTests(ProgramHost host)
    {
        _host = host;
    }

    /// <summary>
    /// Each call opens a new scope, so the context returned tracks nothing another test added.
    /// </summary>
    private DataContext Db() => _host.Services.CreateScope().ServiceProvider.GetRequiredService<DataContext>();
    private LanguagesContext LangDb() => _host.Services.CreateScope().ServiceProvider.GetRequiredService<LanguagesContext>();
    /// <summary>
    /// Per-purpose folder under the content root's run directory; tests use "db", "cmd", "log" and
    /// "update".
    /// </summary>
    private string RunDir(string name) => Path.Combine(_host.ContentRoot, "run", name);
    /// <summary>
    /// Appending "Z" makes the text parse as UTC, so "2024-05-01T00:00:00" gives 1714521600
    /// whatever the machine's zone.
    /// </summary>
    private static long Utc(string time) => DateTimeOffset.Parse(time + "Z").ToUnixTimeSeconds();

    /// <summary>
    /// Builds the request through the host with the token and optional JSON body; multipart
    /// content, when given, replaces that body. A reply that is not JSON comes back as a JSON
    /// string element, so callers always get an element to inspect.
    /// </summary>
    private async Task<(HttpStatusCode Status, JsonElement Json)> Send(HttpMethod method, string path, object body = null, HttpContent content = null)
    {
        _token ??= await _host.LoginAsync();
        using var request = _host.Request(method, path, _token, body);
        if (content != null)
            request.Content = content;
        using var response = await _host.Http.SendAsync(request);
        var text = await response.Content.ReadAsStringAsync();
        try
        {
            // Clone detaches the root element from the document, so it stays valid after this
            // method returns.
            return (response.StatusCode, JsonDocument.Parse(text).RootElement.Clone());
        }
        catch (JsonException)
        {
            // Plain-text replies, including an empty body, become a JSON string holding that text.
            return (response.StatusCode, JsonSerializer.SerializeToElement(text));
        }
    }

    /// <summary>
    /// A null id, chunk or chunks leaves that field out of the form entirely, which the chunk-check
    /// theory uses to provoke the "not found" replies.
    /// </summary>
    private static MultipartFormDataContent Chunk(string id, string chunk, string chunks, byte[] data, string fileName)
    {
        var form = new MultipartFormDataContent();
        if (id != null) form.Add(new StringContent(id), "id");
        if (chunk != null) form.Add(new StringContent(chunk), "chunk");
        if (chunks != null) form.Add(new StringContent(chunks), "chunks");
        var file = new ByteArrayContent(data);
        file.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
        form.Add(file, "file", fileName);
        return form;
    }

    /// <summary>
    /// FinalTime values sit on the edges of the report days: midnight of May 1, one second before
    /// midnight of May 2, and midnight of May 3. Each InitialTime is 600 seconds earlier. One
    /// delivery and one hourly row go to the other tank, both on May 1.
    /// </summary>
    private async Task SeedReports()
    {
        await SeedLock.WaitAsync();
        try
        {
            // The flag is read only while the lock is held.
            if (_reportsSeeded)
                return;
            var db = Db();
            db.Deliveries.AddRange(
                new Deliveries { TankNumber = ReportTank, InitialTime = Utc("2024-05-01T00:00:00") - 600, FinalTime = Utc("2024-05-01T00:00:00"), FinalDeliveredVolume = 100 },
                new Deliveries { TankNumber = ReportTank, InitialTime = Utc("2024-05-02T23:59:59") - 600, FinalTime = Utc("2024-05-02T23:59:59"), FinalDeliveredVolume = 200 },
                new Deliveries { TankNumber = ReportTank, InitialTime = Utc("2024-05-03T00:00:00") - 600, FinalTime = Utc("2024-05-03T00:00:00"), FinalDeliveredVolume = 300 },
                new Deliveries { TankNumber = OtherTank, InitialTime = Utc("2024-05-01T12:00:00") - 600, FinalTime = Utc("2024-05-01T12:00:00"), FinalDeliveredVolume = 400 });
            db.HourlyReconciliations.AddRange(
                new HourlyReconciliations { TankNumber = ReportTank, Time = Utc("2024-05-01T10:00:00"), Sale = 11 },
                new HourlyReconciliations { TankNumber = OtherTank, Time = Utc("2024-05-01T11:00:00"), Sale = 12 });
            await db.SaveChangesAsync();
            // Set only after the save succeeds, so a failed seed is attempted again by the next
            // report test.
            _reportsSeeded = true;
        }
        finally
        {
            SeedLock.Release();
        }
    }

    // Site and system settings are read, written and applied through api/v1 and gui/v1.
    [Fact]
    public async Task Settings_ReadWriteApply()
    {
        var site = await Send(HttpMethod.Get, "api/v1/Settings/SiteInfo");
        Assert.Equal(HttpStatusCode.OK, site.Status);
        // Only the presence of maxTanks is checked, since its value depends on the site.
        Assert.True(site.Json.TryGetProperty("maxTanks", out _));

        Assert.Equal(HttpStatusCode.OK, (await Send(HttpMethod.Get, "gui/v1/settings/SystemSettings")).Status);
        foreach (var path in new[] { "api/v1/options", "api/v1/countries", "api/v1/producttypes", "api/v1/relays_settings" })
            Assert.Equal(HttpStatusCode.OK, (await Send(HttpMethod.Get, path)).Status);

        // Saves an empty password together with a timeout of 17; the read back proves the timeout
        // was stored.
        var saved = await Send(HttpMethod.Post, "api/v1/Settings/ConsoleSettings", new { password = "", passwordTimeout = 17 });
        Assert.Equal(HttpStatusCode.OK, saved.Status);
        Assert.Equal(17, (await Send(HttpMethod.Get, "api/v1/Settings/ConsoleSettings")).Json.GetProperty("passwordTimeout").GetInt32());

        // No console process here: killall fails and the settings are still marked applied.
        Assert.Equal(HttpStatusCode.OK, (await Send(HttpMethod.Post, "api/v1/apply_settings")).Status);
        Assert.False((await Send(HttpMethod.Get, "api/v1/Settings/apply_needed")).Json.GetBoolean());
    }

    // Rule: the Shifts group is clamped on the way in (-1..1440, end of day 1441 when unset) and read back as stored.
    [Fact]
    public async Task Settings_ShiftsRoundTripClamps()
    {
        // 360 is in range and kept; 2000 comes back as 1440 and -30 as -1. shift4 is not sent and
        // reads -1, and an endOfDay of 1500 reads back as 1441.
        var saved = await Send(HttpMethod.Post, "api/v1/Settings/Shifts", new { shift1 = 360, shift2 = 2000, shift3 = -30, endOfDay = 1500 });
        Assert.Equal(HttpStatusCode.OK, saved.Status);

        var shifts = (await Send(HttpMethod.Get, "gui/v1/settings/Shifts")).Json;
        Assert.Equal(360, shifts.GetProperty("shift1").GetInt32());
        Assert.Equal(1440, shifts.GetProperty("shift2").GetInt32());
        Assert.Equal(-1, shifts.GetProperty("shift3").GetInt32());
        Assert.Equal(-1, shifts.GetProperty("shift4").GetInt32());
        Assert.Equal(1441, shifts.GetProperty("endOfDay").GetInt32());

        // A group name the program does not know is answered with 400, not with an empty group.
        Assert.Equal(HttpStatusCode.BadRequest, (await Send(HttpMethod.Get, "api/v1/Settings/NoSuchGroup")).Status);
    }

    // Rule: relay settings are kept per location within that location's limit (4 cabinet relays,
    // external cabinet relays up to the site's count, here 0).
    [Fact]
    public async Task Settings_RelaysKeptWithinLocationLimit()
    {
        // Relay 2 fits the four cabinet relays and relay 5 does not. Location 5 has no relays at
        // all on this site, so relay 1 there is dropped.
        var saved = await Send(HttpMethod.Post, "api/v1/relays_settings", new
        {
            relaysSettings = new[]
            {
                new { relayNumber = 2, location = 4, offAtEventEnd = true, invertPolarity = false, autoResetTime = 30 },
                new { relayNumber = 5, location = 4, offAtEventEnd = false, invertPolarity = false, autoResetTime = 0 },
                new { relayNumber = 1, location = 5, offAtEventEnd = false, invertPolarity = false, autoResetTime = 0 }
            }
        });
        Assert.Equal(HttpStatusCode.OK, saved.Status);

        var relays = (await Send(HttpMethod.Get, "api/v1/relays_settings")).Json.GetProperty("relaysSettings").EnumerateArray().ToList();
        // Single also proves the cabinet relay was not stored twice.
        var cabinet = Assert.Single(relays, r => r.GetProperty("location").GetInt32() == 4 && r.GetProperty("relayNumber").GetInt64() == 2);
        Assert.Equal(30, cabinet.GetProperty("autoResetTime").GetInt64());
        Assert.DoesNotContain(relays, r => r.GetProperty("relayNumber").GetInt64() == 5 || r.GetProperty("location").GetInt32() == 5);
    }

    // History reports come back as JSON from the database (gui/v1 and api/v1).
    [Fact]
    public async Task Reports_DeliveriesAndHourlyReconciliation()
    {
        await SeedReports();
        // Tank 41 over May 1 to 2 matches two of its three deliveries, returned newest first: 200
        // (May 2) then 100 (May 1).
        var deliveries = await Send(HttpMethod.Post, "gui/v1/report_deliveries", new { all = false, number = ReportTank, fromDay = "2024-05-01", toDay = "2024-05-02", timeZoneOffset = 0 });
        Assert.Equal(HttpStatusCode.OK, deliveries.Status);
        Assert.Equal(new[] { 200.0, 100.0 }, deliveries.Json.EnumerateArray().Select(d => d.GetProperty("finalDeliveredVolume").GetDouble()));

        // With all set and no ToDay, the report covers May 1 alone and returns one hourly row for
        // each tank.
        var hourly = await Send(HttpMethod.Post, "api/v1/report_reconciliation_hourly", new { all = true, fromDay = "2024-05-01", timeZoneOffset = 0 });
        Assert.Equal(HttpStatusCode.OK, hourly.Status);
        Assert.Equal(2, hourly.Json.GetArrayLength());

        // The route form of the hourly report reads its filter from the route.
        var routed = await Send(HttpMethod.Get, $"api/v1/reports/histreconc/false/{ReportTank}/2024-05-01/2024-05-01");
        Assert.Equal(HttpStatusCode.OK, routed.Status);
        Assert.Single(routed.Json.EnumerateArray());
    }

    // Rules of the report filter: the whole-day inclusive range, the client offset, an empty ToDay
    // (one day), an empty FromDay (no range), All against Number.
    [Theory]
    [InlineData(false, ReportTank, "2024-05-01", "2024-05-02", 0, 2)]
    [InlineData(true, 0, "2024-05-01", "2024-05-02", 0, 3)]
    [InlineData(false, ReportTank, "2024-05-01", "2024-05-02", 2, 1)]
    [InlineData(false, OtherTank, "2024-05-01", "", 0, 1)]
    [InlineData(false, ReportTank, "2024-05-03", null, 0, 1)]
    [InlineData(true, 0, "", "2024-05-02", 0, 0)]
    public async Task Reports_FilterDateAndNumberBranches(bool all, long number, string fromDay, string toDay, double offset, int expected)
    {
        // The counts show the day range is applied to FinalTime. The "2024-05-03" case finds the
        // midnight delivery although every InitialTime lies on May 2 or earlier. With offset 2 the
        // days are read two hours east of UTC. 23:59:59 on May 2 UTC then falls on May 3 and drops
        // out, leaving only the May 1 row. All with the range counts tank 42 as well, giving 3. An
        // empty FromDay returns nothing.
        await SeedReports();
        var result = await Send(HttpMethod.Post, "gui/v1/report_deliveries", new { all, number, fromDay, toDay, timeZoneOffset = offset });
        Assert.Equal(HttpStatusCode.OK, result.Status);
        Assert.Equal(expected, result.Json.GetArrayLength());
    }

    // Rules of the reconciliation report: the report type picks the shape; the petroleum summary is for one tank only.
    [Theory]
    [InlineData(0, false, HttpStatusCode.OK)]
    [InlineData(1, false, HttpStatusCode.OK)]
    [InlineData(2, false, HttpStatusCode.OK)]
    [InlineData(2, true, HttpStatusCode.NotFound)]
    [InlineData(3, false, HttpStatusCode.NotFound)]
    public async Task Reports_ReconciliationTypes(int reportType, bool all, HttpStatusCode expected)
    {
        // Type 0 answers with a "reports" array holding tank 41's one hourly row of May 1. Type 2
        // with all set, and the unknown type 3, are answered with 404.
        await SeedReports();
        var result = await Send(HttpMethod.Post, "api/v1/report_reconciliation", new { all, tankId = ReportTank, initialDate = "2024-05-01", finalDate = "2024-05-01", reportType, timeZoneOffset = 0 });
        Assert.Equal(expected, result.Status);
        if (reportType == 0)
            Assert.Single(result.Json.GetProperty("reports").EnumerateArray());
    }

    // Backups are listed, downloaded, uploaded and restored (restore asks the supervisor by request file).
    [Fact]
    public async Task Backup_ListDownloadRestore()
    {
        // The files are written straight into the program's backup folder so the list reflects
        // them without any upload.
        var backup = Path.Combine(RunDir("db"), "backup");
        Directory.CreateDirectory(backup);
        File.WriteAllText(Path.Combine(backup, "data_1.zip"), "first");
        File.WriteAllText(Path.Combine(backup, "data_2.zip"), "second");
        File.WriteAllText(Path.Combine(backup, "notes.txt"), "not a backup");

        var list = await Send(HttpMethod.Get, "api/v1/backupdb/list");
        Assert.Equal(HttpStatusCode.OK, list.Status);
        // Only .zip files are listed, so notes.txt is left out, and data_2.zip comes before
        // data_1.zip.
        Assert.Equal(new[] { "data_2.zip", "data_1.zip" }, list.Json.GetProperty("fileInfo").EnumerateArray().Select(f => f.GetProperty("name").GetString()));

        _token ??= await _host.LoginAsync();
        // Sent outside Send so the raw file body can be read as text.
        using (var download = await _host.Http.SendAsync(_host.Request(HttpMethod.Get, "api/v1/backupdb/download/data_1.zip", _token)))
            Assert.Equal("first", await download.Content.ReadAsStringAsync());
        // An encoded "../" path is refused with 400 instead of serving a file outside the backup
        // folder.
        Assert.Equal(HttpStatusCode.BadRequest, (await Send(HttpMethod.Get, "api/v1/backupdb/download/..%2F..%2Fappsettings.json")).Status);

        // Restore is asked for by request files in run/cmd, one to restore and one to reboot.
        var restore = await Send(HttpMethod.Post, "api/v1/backupdb/restorelocale/data_2.zip");
        Assert.Equal(HttpStatusCode.OK, restore.Status);
        Assert.True(File.Exists(Path.Combine(RunDir("cmd"), "lx4.RESTORE_REQ")));
        Assert.True(File.Exists(Path.Combine(RunDir("cmd"), "lx4.REBOOT_REQ")));

        var deleted = await Send(HttpMethod.Post, "api/v1/backupdb/delete/data_1.zip");
        Assert.Equal(HttpStatusCode.OK, deleted.Status);
        Assert.False(File.Exists(Path.Combine(backup, "data_1.zip")));
    }

    // Rule: an upload comes in numbered chunks of one file id; the chunks are appended in order.
    [Fact]
    public async Task Backup_UploadChunksAppend()
    {
        // Chunk 1 of 2 for file id up-1 is accepted and answered "In progress".
        var first = await Send(HttpMethod.Post, "api/v1/backupdb/upload/db", content: Chunk("up-1", "1", "2", Encoding.ASCII.GetBytes("abc"), "data.zip"));
        Assert.Equal("In progress", first.Json.GetProperty("message").GetString());

        // A last chunk for an id that has no earlier chunk is refused.
        var stranger = await Send(HttpMethod.Post, "api/v1/backupdb/upload/db", content: Chunk("up-2", "2", "2", Encoding.ASCII.GetBytes("zzz"), "data.zip"));
        Assert.Equal(HttpStatusCode.BadRequest, stranger.Status);

        // The second chunk completes up-1. "abc" plus "def" is stored as db_data.zip in
        // run/db/restore: the route's "db" plus an underscore is put in front of the sent file
        // name.
        var last = await Send(HttpMethod.Post, "api/v1/backupdb/upload/db", content: Chunk("up-1", "2", "2", Encoding.ASCII.GetBytes("def"), "data.zip"));
        Assert.Equal(HttpStatusCode.OK, last.Status);
        Assert.Equal("Finished", last.Json.GetProperty("message").GetString());
        Assert.Equal("abcdef", File.ReadAllText(Path.Combine(RunDir("db"), "restore", "db_data.zip")));
    }

    // Rule: the chunk fields must be there and in range; each fault has its own code.
    [Theory]
    [InlineData(null, "1", "1", "2", "Param [0] not found")]
    [InlineData("x", null, "1", "2", "Param [1] not found")]
    [InlineData("x", "-1", "1", "2", "Wrong value of param [1] ")]
    [InlineData("x", "1", null, "2", "Param [1] not found")]
    [InlineData("x", "1", "0", "2", "Wrong value of param [2]")]
    public async Task Backup_UploadChunkChecks(string id, string chunk, string chunks, string code, string message)
    {
        // Code and message are compared exactly, including the trailing space in the message for a
        // negative chunk number.
        var result = await Send(HttpMethod.Post, "api/v1/backupdb/upload/config", content: Chunk(id, chunk, chunks, new byte[] { 1 }, "data.zip"));
        Assert.Equal(HttpStatusCode.BadRequest, result.Status);
        Assert.Equal(code, result.Json.GetProperty("code").GetString());
        Assert.Equal(message, result.Json.GetProperty("message").GetString());
    }

    // Software update upload and request, reboot, configuration and licence upload, logs, network, time zone.
    [Fact]
    public async Task Utility_UpdateRebootConfigurationLogs()
    {
        // A real zip with one empty entry; raw bytes with a .bin name are answered "Wrong file
        // format".
        var zip = new MemoryStream();
        using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            archive.CreateEntry("app.bin");
        var update = await Send(HttpMethod.Post, "api/v1/utility/console_update", content: Chunk("u1", "1", "1", zip.ToArray(), "update.zip"));
        Assert.Equal("Finished", update.Json.GetProperty("message").GetString());
        Assert.True(File.Exists(Path.Combine(RunDir("update"), "update.zip")));
        var notZip = await Send(HttpMethod.Post, "api/v1/utility/console_update", content: Chunk("u2", "1", "1", new byte[] { 1 }, "update.bin"));
        Assert.Equal("Wrong file format", notZip.Json.GetProperty("message").GetString());

        // Update and soft reset are both asked for by request files in run/cmd.
        Assert.Equal(HttpStatusCode.OK, (await Send(HttpMethod.Post, "api/v1/utility/console_update_request")).Status);
        Assert.True(File.Exists(Path.Combine(RunDir("cmd"), "lx4.UPDATE_REQ")));
        Assert.Equal(HttpStatusCode.OK, (await Send(HttpMethod.Post, "api/v1/utility/console_reset/soft")).Status);
        Assert.True(File.Exists(Path.Combine(RunDir("cmd"), "lx4.SOFT_RESET_REQ")));

        // The uploaded configuration's customerId comes back as the string "4711" from
        // get_customer_info.
        var config = JsonSerializer.Serialize(new { customerId = 4711, useDailyPasswords = true });
        var uploaded = await Send(HttpMethod.Post, "api/v1/utility/configuration_upload", content: Chunk("c", "1", "1", Encoding.UTF8.GetBytes(config), "config.json"));
        Assert.Equal("0", uploaded.Json.GetProperty("code").GetString());
        var customer = await Send(HttpMethod.Get, "api/v1/get_customer_info");
        Assert.Equal("4711", customer.Json.GetProperty("customerId").GetString());

        // The licence bytes 0xAB, 0x01 are shown in the system settings as dash-separated hex
        // pairs, "AB-01".
        await Send(HttpMethod.Post, "api/v1/utility/license_update", content: Chunk("l", "1", "1", new byte[] { 0xAB, 0x01 }, "licence.bin"));
        Assert.Equal("AB-01", (await Send(HttpMethod.Get, "api/v1/Settings/SystemSettings")).Json.GetProperty("license").GetString());

        // A file written into run/log shows up in the log list by name.
        File.WriteAllText(Path.Combine(RunDir("log"), "app.log"), "line");
        var logs = await Send(HttpMethod.Get, "api/v1/log/list");
        Assert.Contains("app.log", logs.Json.GetProperty("fileInfo").EnumerateArray().Select(f => f.GetProperty("name").GetString()));

        // No network script on this machine: the program answers with its own error reply.
        var network = await Send(HttpMethod.Get, "api/v1/utility/network");
        Assert.Equal(HttpStatusCode.BadRequest, network.Status);
        Assert.Equal("1", network.Json.GetProperty("code").GetString());

        // Only checks that more than one time zone option is offered.
        var zone = await Send(HttpMethod.Get, "api/v1/utility/timezone");
        Assert.Equal(HttpStatusCode.OK, zone.Status);
        Assert.True(zone.Json.GetProperty("options").GetArrayLength() > 1);
    }

    // Diagnostics count what waits for upload; offline status, boot info and software version answer.
    [Fact]
    public async Task Diagnostics_PushDataAndVersion()
    {
        var db = Db();
        // Counted before the call because other tests also add deliveries; the diagnostic must
        // report the same number still waiting.
        var waitingBefore = await db.Deliveries.CountAsync(d => d.EltanoOn == 0);
        var diag = await Send(HttpMethod.Get, "api/v1/diagnostic/push_data");
        Assert.Equal(HttpStatusCode.OK, diag.Status);
        Assert.Equal(waitingBefore, diag.Json.GetProperty("eltanoDelivery").GetProperty("waiting").GetInt32());

        // Without a token the request is refused with 401; the same path with a token answers 200.
        Assert.True((await _host.Http.GetAsync("gui/v1/offline_status")).StatusCode == HttpStatusCode.Unauthorized);
        Assert.Equal(HttpStatusCode.OK, (await Send(HttpMethod.Get, "gui/v1/offline_status")).Status);
        // Any success or informational status passes, since boot info may answer without a body.
        Assert.True((int)(await Send(HttpMethod.Get, "api/v1/bootinfo")).Status < 300);

        var version = await Send(HttpMethod.Get, "software_version");
        Assert.Equal("test", version.Json.GetProperty("SoftwareVersion").GetString());
    }

    // Texts are stored and read back per language; the translator password is checked.
    [Fact]
    public async Task Languages_TextsAndTranslationPassword()
    {
        var lang = LangDb();
        // The "tt" language is created only when absent, so it survives into later tests in the
        // same database.
        var language = await lang.Languages.FirstOrDefaultAsync(l => l.Code == "tt");
        if (language == null)
        {
            language = new Languages { Id = 23, Language = "Test", Code = "tt", Enabled = 1, Password = SecurityUtil.PasswordEncryptAes("translator-pw") };
            lang.Languages.Add(language);
            await lang.SaveChangesAsync();
        }

        // Posted without a token as plain text; the text lands in the dictionary as Lang0 with
        // type 0.
        using (var post = await _host.Http.PostAsync("Languages?type=0", new StringContent("Tank level", Encoding.UTF8, "text/plain")))
            Assert.Equal(HttpStatusCode.OK, post.StatusCode);
        var stored = await lang.Dictionaries.AsNoTracking().SingleAsync(d => d.Type == 0 && d.Lang0 == "Tank level");

        // langIndex is the language's Id, which picks the column the translation is written to.
        var update = await Send(HttpMethod.Post, "api/v1/update_dictionary", new { id = stored.Id, text = "Niveau", langIndex = language.Id });
        Assert.Equal(HttpStatusCode.OK, update.Status);
        // Texts come back as an object keyed by the source text, with the "tt" translation as the
        // value.
        var texts = await Send(HttpMethod.Get, "Languages?type=0&lang=tt");
        Assert.Equal("Niveau", texts.Json.GetProperty("Tank level").GetString());

        Assert.Contains("tt", (await Send(HttpMethod.Get, "languages_all")).Json.EnumerateArray().Select(l => l.GetProperty("code").GetString()));
    }

    // Rule: the translator password is compared as its AES form; a missing language and a wrong password differ.
    [Theory]
    [InlineData("translator-pw", "0")]
    [InlineData("wrong-pw", "2")]
    public async Task Languages_TranslationPasswordCheck(string password, string expected)
    {
        var lang = LangDb();
        // Language 22 is created once with the AES form of the password the theory sends.
        if (!await lang.Languages.AnyAsync(l => l.Id == 22))
        {
            lang.Languages.Add(new Languages { Id = 22, Language = "Check", Code = "ck", Enabled = 1, Password = SecurityUtil.PasswordEncryptAes("translator-pw") });
            await lang.SaveChangesAsync();
        }

        // "0" means a match and "2" a wrong password; the unknown language 99 answers "1" whatever
        // the password.
        var result = await Send(HttpMethod.Post, "api/v1/authenticate_translation", new { langIndex = 22, text = password });
        Assert.Equal(expected, result.Json.GetProperty("resp").GetString());
        Assert.Equal("1", (await Send(HttpMethod.Post, "api/v1/authenticate_translation", new { langIndex = 99, text = password })).Json.GetProperty("resp").GetString());
    }

    // The calendar lists a day's deliveries from the database.
    [Fact]
    public async Task Calendar_DayListsDeliveries()
    {
        var db = Db();
        // A delivery on May 10 from 10:00 to 10:20 UTC, seen with zone 0 on that day and not on
        // May 11.
        db.Deliveries.Add(new Deliveries { TankNumber = ReportTank, InitialTime = Utc("2024-05-10T10:00:00"), FinalTime = Utc("2024-05-10T10:20:00"), FinalDeliveredVolume = 500 });
        await db.SaveChangesAsync();

        var day = await Send(HttpMethod.Get, "gui/v1/get_calendar_day_data?date=2024-05-10&zone=0&dateFormat=yyyy-MM-dd");
        Assert.Equal(HttpStatusCode.OK, day.Status);
        Assert.Single(day.Json.GetProperty("deliveries").EnumerateArray());
        Assert.Empty((await Send(HttpMethod.Get, "gui/v1/get_calendar_day_data?date=2024-05-11&zone=0&dateFormat=yyyy-MM-dd")).Json.GetProperty("deliveries").EnumerateArray());
        // The request without dateFormat is refused with 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await Send(HttpMethod.Get, "gui/v1/get_calendar_day_data?date=2024-05-10&zone=0")).Status);

        // A delivery a minute ago is on today's page for a caller three hours east of UTC.
        var justNow = DateTimeOffset.UtcNow.AddMinutes(-1);
        db.Deliveries.Add(new Deliveries { TankNumber = ReportTank, InitialTime = justNow.ToUnixTimeSeconds(), FinalTime = justNow.ToUnixTimeSeconds(), FinalDeliveredVolume = 50 });
        await db.SaveChangesAsync();
        // The date is taken in UTC+3 so it names the caller's local day; the delivery must appear
        // under that day with its UTC timestamp.
        var today = await Send(HttpMethod.Get, $"gui/v1/get_calendar_day_data?date={justNow.ToOffset(TimeSpan.FromHours(3)):yyyy-MM-dd}&zone=3&dateFormat=yyyy-MM-dd");
        Assert.Contains(today.Json.GetProperty("deliveries").EnumerateArray(), d => d.GetProperty("timestamp").GetInt64() == justNow.ToUnixTimeSeconds());
    }

    // The history chart buckets readings; a resolution finer than a second per bucket still answers.
    [Fact]
    public async Task HistoryChart_FineResolutionAnswers()
    {
        var db = Db();
        var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        // Tank 48 gets two readings, 40 hours and one minute old, so both fall inside the 48-hour
        // window.
        db.Measurements.Add(new Measurements { TankId = 48, MeasuredOn = now - 40 * 3600, ProductVolume = 1000 });
        db.Measurements.Add(new Measurements { TankId = 48, MeasuredOn = now - 60, ProductVolume = 900 });
        await db.SaveChangesAsync();

        Assert.Equal(HttpStatusCode.OK, (await Send(HttpMethod.Get, "gui/v1/historychart?hours=48&graphResolution=100000")).Status);
    }

    // A line post that fails (no relay list) leaves the line setup open to the next post.
    [Fact]
    public async Task Lld_FailedPostLeavesSetupOpen()
    {
        // Posted with an empty relay list, which succeeds; the second post leaves Relays out and
        // fails with 500.
        var line = new { LldNumber = 35, TankNumber = 1, Enabled = true, Relays = new object[0] };
        Assert.Equal(HttpStatusCode.OK, (await Send(HttpMethod.Post, "api/v1/lld", line)).Status);
        Assert.Equal(HttpStatusCode.InternalServerError, (await Send(HttpMethod.Post, "api/v1/lld", new { LldNumber = 35, TankNumber = 1, Enabled = true })).Status);
        // Repeats the first post, which must succeed again after the failed one.
        Assert.Equal(HttpStatusCode.OK, (await Send(HttpMethod.Post, "api/v1/lld", line)).Status);
    }
}
