/*
 * Runs the program's report paths against a real SMTP server on loopback and checks what arrives.
 * SmtpServerFixture starts the server and parses each accepted message into a list guarded by a
 * lock. ReportsTests seeds rows through fresh DataContext scopes, points the SMTP settings at that
 * server, calls ReportService, then polls the mailbox, the database or the printer file with
 * WaitFor. The host and its databases live for the whole collection, so rows from earlier tests
 * remain: tank 17 is added only once, and ClearPending settles spooler rows still pending.
 */
using System.Buffers;
using System.Net;
using System.Net.Sockets;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MimeKit;
using Quartz.Impl;
using SmtpServer;
using SmtpServer.Protocol;
using SmtpServer.Storage;
using Valdelio.Dbsch;
using Valdelio.Models;
using Valdelio.Reports;
using Valdelio.Repositories;
using Valdelio.Services;
using Valdelio.Tests.Host;
using Xunit;

namespace Valdelio.Tests.Reports;

/// <summary>A real SMTP server (SmtpServer package) on a free loopback port; keeps what it gets.</summary>
public class SmtpServerFixture : MessageStore, IDisposable
{
    public int Port { get; }
    /// <summary>
    /// SaveAsync adds to this list on server threads while MailTo reads it from the test thread, so
    /// both lock the list itself.
    /// </summary>
    public List<MimeMessage> Received { get; } = new List<MimeMessage>();
    /// <summary>
    /// Dispose only cancels this token; it does not wait for _running to finish.
    /// </summary>
    private readonly CancellationTokenSource _stop = new CancellationTokenSource();
    private readonly SmtpServer.SmtpServer _server;
    private readonly Task _running;

    public SmtpServerFixture()
    {
        Port = FreePort();
        var options = new SmtpServerOptionsBuilder().ServerName("localhost")
            .Endpoint(b => b.Endpoint(new IPEndPoint(IPAddress.Loopback, Port))).Build();
        var services = new SmtpServer.ComponentModel.ServiceProvider();
        // Registering this object as the server's message store means each accepted message is
        // handed to SaveAsync.
        services.Add(this);
        _server = new SmtpServer.SmtpServer(options, services);
        // off the test framework's synchronization context, so the server outlives the test that started it
        _running = Task.Run(() => _server.StartAsync(_stop.Token));
        // listening once a connection is taken (bounded wait)
        for (var end = DateTime.UtcNow.AddSeconds(10); DateTime.UtcNow < end; Thread.Sleep(50))
        {
            try
            {
                using var probe = new TcpClient();
                probe.Connect(IPAddress.Loopback, Port);
                break;
            }
            catch (SocketException)
            {
            }
        }
    }

    /// <summary>
    /// Binding port 0 lets the OS pick an unused loopback port, which is read and released. The
    /// SMTP test also uses it to get a port with nothing listening.
    /// </summary>
    public static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// Returns the first message with any To address equal (case-sensitive) to the given one, or
    /// null when none has arrived yet.
    /// </summary>
    public MimeMessage MailTo(string address)
    {
        lock (Received)
            return Received.FirstOrDefault(m => m.To.Mailboxes.Any(a => a.Address == address));
    }

    /// <summary>
    /// The buffer is copied to an array and parsed by MimeKit. Returning Ok tells the server the
    /// message was accepted.
    /// </summary>
    public override Task<SmtpResponse> SaveAsync(ISessionContext context, IMessageTransaction transaction, ReadOnlySequence<byte> buffer, CancellationToken cancellationToken)
    {
        var message = MimeMessage.Load(new MemoryStream(buffer.ToArray()));
        lock (Received)
            Received.Add(message);
        return Task.FromResult(SmtpResponse.Ok);
    }

    public void Dispose() => _stop.Cancel();
}

/// <summary>
/// Reports, spooler and scheduled actions in the running program: a real SMTP server on loopback
/// (SmtpServer package), the printer port a file in the host's run folder.
/// </summary>
[Collection(HostCollection.Name)]
public class ReportsTests : IDisposable
{
    /// <summary>
    /// Used both as the tank's Id and its TankNumber, so deliveries and leak tests seeded under
    /// this number find the tank.
    /// </summary>
    private const long TankNo = 17;
    private readonly ProgramHost _host;
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own server on its own port;
    /// Dispose stops it.
    /// </summary>
    private readonly SmtpServerFixture _smtp;

    public ReportsTests(ProgramHost host)
    {
        _host = host;
        _smtp = new SmtpServerFixture();
    }

    public void Dispose() => _smtp.Dispose();

    private ReportService Reports => _host.Services.GetRequiredService<ReportService>();
    private IConfigurationRepository Repo => _host.Services.GetRequiredService<IConfigurationRepository>();

    /// <summary>
    /// Each call opens a new scope, so a read after a write gets a new context and sees the stored
    /// values rather than tracked copies.
    /// </summary>
    private DataContext Db() => _host.Services.CreateScope().ServiceProvider.GetRequiredService<DataContext>();

    private static long Now() => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

    /// <summary>
    /// Keeps the current protocol settings but sets Printer to 0 and turns the cut off, and points
    /// SMTP at this test's server with no credentials. It re-reads the settings so callers format
    /// expected values with the stored volume unit.
    /// </summary>
    private async Task<SettingsModel> UseSmtpAndPrinter()
    {
        var current = await Repo.GetSettingsAsync();
        var protocol = current.Protocol;
        protocol.Printer = 0;
        protocol.PrinterCut = false;
        await Repo.SetSettingsAsync(new SettingsModel
        {
            Smtp = new SmtpSettingsModel { Server = "127.0.0.1", Port = _smtp.Port, EmailSender = "console@localhost", User = "", Password = "" },
            Protocol = protocol
        });
        return await Repo.GetSettingsAsync();
    }

    private static async Task EnsureTank(DataContext db)
    {
        // The tank is only added, not saved; the caller's next SaveChangesAsync stores it together
        // with the caller's own rows.
        if (!await db.Tanks.AnyAsync(t => t.Id == TankNo))
            db.Tanks.Add(new Tanks { Id = TankNo, TankNumber = TankNo, TankDescription = "Diesel seven", Enabled = true, ProbeSerialLabel = "", ProbeModelLabel = "", ProbeVelocity = 0 });
    }

    /// <summary>A tank and a finished delivery into it; returns the delivery id.</summary>
    private async Task<long> SeedDelivery(double volume)
    {
        var db = Db();
        await EnsureTank(db);
        // The delivery spans the last ten minutes and is finished, with both times set.
        var delivery = new Deliveries { TankNumber = TankNo, InitialTime = Now() - 600, FinalTime = Now(), FinalDeliveredVolume = volume };
        db.Deliveries.Add(delivery);
        await db.SaveChangesAsync();
        // Called after the save, so the repository rereads the tanks once tank 17 may have just
        // been added.
        Repo.ReloadTanks();
        return delivery.Id;
    }

    /// <summary>Rows left pending by earlier tests go to SMTP servers already stopped; marks them
    /// done so a test's own rows are not queued behind their time-outs.</summary>
    private async Task ClearPending()
    {
        var db = Db();
        // A pending row holds a timestamp in Valid (greater than 1); setting it to 1 marks the row
        // as sent, the value the spooler test expects after a send.
        foreach (var row in await db.Spoolers.Where(s => s.Valid > 1).ToListAsync())
            row.Valid = 1;
        await db.SaveChangesAsync();
    }

    /// <summary>
    /// A single report type and method; EventId picks out the one delivery seeded by the test.
    /// </summary>
    private static NotificationFilters DeliveryFilter(long deliveryId, int method) => new NotificationFilters
    {
        NotificationType = new List<int> { (int)Report.TypeDelivery },
        NotificationMethod = new List<int> { method },
        EventId = deliveryId
    };

    private static async Task<bool> WaitFor(Func<Task<bool>> condition, int seconds = 30)
    {
        // Checks the condition before each 250 ms delay. It returns false on time-out instead of
        // throwing, so callers wrap it in Assert.True.
        for (var end = DateTime.UtcNow.AddSeconds(seconds); DateTime.UtcNow < end; await Task.Delay(250))
        {
            if (await condition())
                return true;
        }
        return false;
    }

    private MimeMessage MailTo(string address) => _smtp.MailTo(address);

    [Fact]
    public async Task Notification_on_demand_reaches_the_smtp_server_with_the_rendered_body()
    {
        var settings = await UseSmtpAndPrinter();
        long id = await SeedDelivery(1234.5);
        var contact = new ContactModel { Name = "Ops", Email = "ops-demand@localhost" };

        // The second argument true makes this an on-demand send, with the contact given directly
        // instead of read from the notification's contacts.
        await Reports.SendNotification(DeliveryFilter(id, (int)Report.MethodEmail), true, new List<ContactModel> { contact });

        Assert.True(await WaitFor(() => Task.FromResult(MailTo(contact.Email) != null)));
        var mail = MailTo(contact.Email);
        string body = mail.HtmlBody;
        Assert.Contains("<h3>Delivery</h3>", body);
        Assert.Contains("Diesel seven", body);
        // The expected volume text comes from the same formatter and the stored volume unit, so
        // the test does not depend on the unit setting.
        Assert.Contains(ReportTemplate.FormatVolume(1234.5, settings.System.VolumeUnit), body);
        // Both sides are trimmed, so an empty site name still matches " - Delivery" against the
        // subject.
        Assert.Equal((settings.Site.SiteName + " - Delivery").Trim(), mail.Subject.Trim());
    }

    [Fact]
    public async Task Leak_test_report_passes_over_a_number_with_no_tank()
    {
        await UseSmtpAndPrinter();
        var db = Db();
        await EnsureTank(db);
        db.Leakages.Add(new Leakages { TankNumber = TankNo, InitialTime = Now() - 7200, FinalTime = Now(), Valid = true, Aborted = false, Passed = true, AutoLeakTestType = 0 });
        await db.SaveChangesAsync();
        Repo.ReloadTanks();
        var contact = new ContactModel { Name = "Ops", Email = "ops-leak@localhost" };
        // The same filter numbers select tanks and sensors alike; 98 is no tank.
        var filter = new NotificationFilters
        {
            NotificationType = new List<int> { (int)Report.TypeLeakage },
            NotificationMethod = new List<int> { (int)Report.MethodEmail },
            NumberList = new List<long> { TankNo, 98 }
        };

        await Reports.SendNotification(filter, true, new List<ContactModel> { contact });

        Assert.True(await WaitFor(() => Task.FromResult(MailTo(contact.Email) != null)));
        // The mail still arrives with the tank's section even though number 98 matches no tank.
        Assert.Contains("<h3>Tank leak test</h3>", MailTo(contact.Email).HtmlBody);
    }

    [Fact]
    public async Task Print_lands_in_the_printer_file()
    {
        var settings = await UseSmtpAndPrinter();
        long id = await SeedDelivery(4321.25);
        // Pending rows from earlier tests would otherwise be sent first and hold this print behind
        // their SMTP time-outs.
        await ClearPending();
        // The printer port is the usb.prn file that ProgramHost put under the run folder of the
        // content root.
        string port = _host.Services.GetRequiredService<IConfiguration>()["TemplateStrings:PortUsb"];

        await Reports.SendNotification(DeliveryFilter(id, (int)Report.MethodPrint), true);

        string expected = ReportTemplate.FormatVolume(4321.25, settings.System.VolumeUnit);
        Assert.True(await WaitFor(() => Task.FromResult(File.Exists(port) && File.ReadAllText(port).Contains(expected))));
        string printed = File.ReadAllText(port);
        Assert.Contains("DELIVERY", printed);
        // A printed report ends with the printer's feed command followed by a newline.
        Assert.EndsWith(new PrinterCommands().Feed() + Environment.NewLine, printed);
    }

    [Fact]
    public async Task Scheduled_action_fires_and_queues_its_report()
    {
        var db = Db();
        await EnsureTank(db);
        db.Leakages.Add(new Leakages { TankNumber = TankNo, InitialTime = Now() - 7200, FinalTime = Now(), Valid = true, Aborted = false, Passed = true, AutoLeakTestType = 0 });
        var contact = new Contacts { Name = "Scheduled", Email = "ops-scheduled@localhost" };
        db.Contacts.Add(contact);
        await db.SaveChangesAsync();
        Repo.ReloadTanks();

        // once, today at this minute (local), as SiteController stores it: leak test report by e-mail
        var now = DateTime.Now;
        var action = new ScheduledActions
        {
            Occurrence = (long)SimpleSchedulerConstants.eOccurrenceType.EONCE,
            StartTimestamp = new DateTimeOffset(new DateTime(now.Year, now.Month, now.Day, 0, 0, 0, DateTimeKind.Utc)).ToUnixTimeSeconds(),
            TimeOfDay = now.Hour * 60 + now.Minute,
            ActionType = (long)SimpleSchedulerConstants.eActionType.ELEAK_TEST_STATUS_REPORT,
            ReportType = (long)SimpleSchedulerConstants.eLeakTestReportType.ESTATIC_TANK_LEAK_TEST,
            DeviceNumbers = TankNo.ToString(),
            Email = true,
            MisfireInstruction = (long)SimpleSchedulerConstants.eMisfireInstructionType.EEXECUTE_ONCE,
            Contacts = new List<ScheduledActionsContacts> { new ScheduledActionsContacts { ContactsId = contact.Id } }
        };
        db.ScheduledActions.Add(action);
        await db.SaveChangesAsync();

        // As SiteController does after a change: the program's SimpleSchedulerService reloads (its
        // scheduler starts 90 s after start; a change before that waits for it). Before that, the
        // same scheduler class is started here and stopped after.
        bool programScheduler = (await new StdSchedulerFactory().GetAllSchedulers()).Any(s => s.IsStarted && !s.IsShutdown);
        await _host.Services.GetRequiredService<SimpleSchedulerService>().updateEventConfiguration();
        QuartzSchedulerService own = null;
        if (!programScheduler)
        {
            own = new QuartzSchedulerService(_host.Services.GetRequiredService<IServiceScopeFactory>(), _host.Services.GetRequiredService<AutoMapper.IMapper>());
            await own.StartAsync();
        }
        try
        {
            // ExecutedOn is set above 0 once the action has fired; each check reads it through a
            // new context.
            Assert.True(await WaitFor(async () => (await Db().ScheduledActions.FindAsync(action.Id)).ExecutedOn > 0));
        }
        finally
        {
            if (own != null)
                await own.StopAsync();
        }
        // The fired action queues its e-mail in the spooler; the test checks the queued row, not a
        // delivered mail.
        var queued = await Db().Spoolers.FirstAsync(s => s.Email == contact.Email);
        Assert.Equal(Report.MethodEmail, queued.Method);
        Assert.Contains("<h3>Tank leak test</h3>", queued.Body);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public async Task Smtp_test_sends_to_the_sender_or_reports_failure(bool serverUp)
    {
        // With the server down, the port is one just freed with nothing listening, so the
        // connection fails.
        int port = serverUp ? _smtp.Port : SmtpServerFixture.FreePort();
        var smtp = new SmtpSettingsModel { Server = "127.0.0.1", Port = port, EmailSender = "smtp-test@localhost", User = "", Password = "" };

        Assert.Equal(serverUp, Reports.SmtpTest(smtp));
        // Checked at once, with no polling, so a successful SmtpTest has already delivered the
        // mail to the sender's own address before it returns.
        Assert.Equal(serverUp, MailTo("smtp-test@localhost") != null);
    }

    [Fact]
    public async Task Spooler_rows_older_than_30_minutes_are_abandoned()
    {
        await UseSmtpAndPrinter();
        await ClearPending();
        var db = Db();
        // Valid holds the time the row was queued: the old row is 31 minutes old, the fresh one
        // 25, on either side of the 30-minute limit.
        var old = new Spoolers { Method = Report.MethodEmail, Email = "old@localhost", Subject = "old", Body = "old", Valid = Now() - 31 * 60 };
        var fresh = new Spoolers { Method = Report.MethodEmail, Email = "fresh@localhost", Subject = "fresh", Body = "fresh", Valid = Now() - 25 * 60 };
        db.Spoolers.AddRange(old, fresh);
        await db.SaveChangesAsync();

        Reports.NewReport();

        // The fresh row ends with Valid 1 once sent; the old row is set to 0 and sends no mail.
        Assert.True(await WaitFor(async () => (await Db().Spoolers.FindAsync(fresh.Id)).Valid == 1));
        Assert.Equal(0, (await Db().Spoolers.FindAsync(old.Id)).Valid);
        Assert.Null(MailTo("old@localhost"));
        Assert.NotNull(MailTo("fresh@localhost"));
    }

    [Theory]
    [InlineData(false, false, 0)]
    [InlineData(false, true, 1)]
    [InlineData(true, false, 1)]
    public async Task Email_flag_off_queues_nothing_unless_on_demand(bool onDemand, bool emailFlag, int expectedRows)
    {
        await UseSmtpAndPrinter();
        long id = await SeedDelivery(10);
        // The address carries both flags, so each theory case counts only its own rows even though
        // the database is shared.
        string email = $"flag-{onDemand}-{emailFlag}@localhost";
        var db = Db();
        long key = Report.DbNotificationTypeKey(Report.TypeDelivery);
        var notification = await db.Notifications.FirstOrDefaultAsync(n => n.Key == key);
        // The Delivery notification row is created only when the database has none under its key.
        if (notification == null)
        {
            notification = new Notifications { Key = key, Name = "Delivery" };
            db.Notifications.Add(notification);
        }
        notification.Email = emailFlag;
        var contact = new Contacts { Name = "Flag", Email = email };
        db.Contacts.Add(contact);
        // This first save gives the notification and the contact their ids, which the link row
        // below needs.
        await db.SaveChangesAsync();
        db.NotificationsContacts.Add(new NotificationsContacts { NotificationsId = notification.Id, ContactsId = contact.Id });
        await db.SaveChangesAsync();

        await Reports.SendNotification(DeliveryFilter(id, (int)Report.MethodEmail), onDemand);

        // Sending from the stored contacts happens only when the notification's Email flag is on;
        // an on-demand send queues a row even with the flag off.
        Assert.Equal(expectedRows, await Db().Spoolers.CountAsync(s => s.Email == email));
    }

    [Theory]
    [InlineData(9001, "xx", "XX")]    // a language with its own folder
    [InlineData(9002, "yy", "EN")]    // a language without a folder
    [InlineData(9003, null, "EN")]    // a language id that is not in the languages table
    public async Task Template_language_falls_back_to_english(long langId, string code, string expected)
    {
        // A temporary template root with only en and xx folders, each holding a subject.txt with a
        // marker text that CreateSubject returns.
        string location = Directory.CreateTempSubdirectory("valdelio-templates-").FullName;
        try
        {
            Directory.CreateDirectory(Path.Combine(location, "en"));
            Directory.CreateDirectory(Path.Combine(location, "xx"));
            File.WriteAllText(Path.Combine(location, "en", "subject.txt"), "EN");
            File.WriteAllText(Path.Combine(location, "xx", "subject.txt"), "XX");
            var lang = _host.Services.CreateScope().ServiceProvider.GetRequiredService<LanguagesContext>();
            // The language row is added only when a code is given and the id is not there yet; for
            // 9003 the id stays absent.
            if (code != null && await lang.Languages.FindAsync(langId) == null)
            {
                lang.Languages.Add(new Languages { Id = langId, Language = code, Code = code, Enabled = 1 });
                await lang.SaveChangesAsync();
            }

            var template = new ReportTemplate(location, (int)Report.MethodEmail, lang, langId, await Repo.GetOptionsAsync());

            Assert.Equal(expected, template.CreateSubject(new CommonReportModel(), new List<int> { 1 }));
        }
        finally
        {
            // Removes the temporary templates even when an assertion fails.
            Directory.Delete(location, true);
        }
    }
}
