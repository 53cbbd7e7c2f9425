using System.Net.Sockets;
using System.Text;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Valdelio.Dbsch;
using Valdelio.Models;
using Valdelio.Reports;
using Valdelio.Repositories;
using Valdelio.Services;
using Valdelio.Tests.Host;
using Valdelio.Tests.Reports;
using Xunit;

namespace Valdelio.Tests.Gauge;

/// <summary>A 4-character POS command through the stand-in's POS port, in the running program.</summary>
[Collection(HostCollection.Name)]
public class PosCommandTests : IClassFixture<GaugeEngineFixture>
{
    private const int Wait = 60;
    private readonly GaugeEngineFixture _engine;

    public PosCommandTests(ProgramHost host, GaugeEngineFixture engine)
    {
        // The constructor waits up to Wait for a "<- " line in the engine output before any POS
        // command is sent.
        _engine = engine;
        // the program is linked to this stand-in once it has sent it a frame
        Assert.True(GaugeEngineFixture.WaitFor(() => engine.Output.Any(l => l.StartsWith("<- ")), Wait), "no frame from the program");
    }

    private static string Answer(NetworkStream stream, string command)
    {
        stream.Write(Encoding.ASCII.GetBytes(command + "\r\n"));
        string answer = "";
        var buffer = new byte[4096];
        // A reply can arrive over several reads, so reading goes on until the echoed command
        // appears.
        while (!answer.Contains(command))
        {
            int n = stream.Read(buffer, 0, buffer.Length);
            // A read of 0 bytes means the peer closed the link before answering.
            Assert.True(n > 0);
            answer += Encoding.ASCII.GetString(buffer, 0, n);
        }
        return answer;
    }

    [Fact]
    public void Pos_four_character_command_is_answered_and_the_program_keeps_running()
    {
        using var client = new TcpClient("127.0.0.1", _engine.PosPort);
        var stream = client.GetStream();
        // 60 × 1000 = 60000 ms, so a missing answer throws instead of hanging.
        stream.ReadTimeout = Wait * 1000;

        Assert.StartsWith("\r\nS003", Answer(stream, "S003"));
        // A second command answered after the first shows that the program is still running.
        Assert.DoesNotContain("9999FF1B", Answer(stream, "IA6100"));
    }
}

/// <summary>The leak-test notification as the event buffer sends it, in the running program.</summary>
[Collection(HostCollection.Name)]
public class LeakNotificationTests
{
    private readonly ProgramHost _host;

    public LeakNotificationTests(ProgramHost host)
    {
        _host = host;
    }

    [Fact]
    public async Task Stored_leak_test_is_mailed_to_its_leak_notification_contact()
    {
        using var smtp = new SmtpServerFixture();
        var repo = _host.Services.GetRequiredService<IConfigurationRepository>();
        // The stored Protocol section is sent back unchanged next to the new Smtp section.
        var protocol = (await repo.GetSettingsAsync()).Protocol;
        await repo.SetSettingsAsync(new SettingsModel
        {
            Smtp = new SmtpSettingsModel { Server = "127.0.0.1", Port = smtp.Port, EmailSender = "console@localhost", User = "", Password = "" },
            Protocol = protocol
        });

        // The scope stays open so the same context can save the flag reset in the finally block.
        var db = _host.Services.CreateScope().ServiceProvider.GetRequiredService<DataContext>();
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        // an id no tank has, as leak test ids soon are
        var leakage = new Leakages { Id = 105, TankNumber = 16, InitialTime = now - 7200, FinalTime = now, Valid = true, Aborted = false, Passed = true, AutoLeakTestType = 0 };
        db.Leakages.Add(leakage);
        var notification = await db.Notifications.FirstAsync(n => n.Key == Report.DbNotificationTypeKey(Report.TypeLeakage));
        notification.Email = true;
        var contact = new Contacts { Name = "Leaks", Email = "ops-leak@localhost" };
        db.Contacts.Add(contact);
        // This first save assigns contact.Id, which the link row needs, so the two saves must
        // happen in this order.
        await db.SaveChangesAsync();
        db.NotificationsContacts.Add(new NotificationsContacts { NotificationsId = notification.Id, ContactsId = contact.Id });
        await db.SaveChangesAsync();

        try
        {
            // as cEventBufferManager sends it when a leak test is stored
            await _host.Services.GetRequiredService<ReportService>().SendNotification(new NotificationFilters
            {
                NotificationType = new List<int> { 4 },
                NotificationMethod = new List<int> { (int)Report.MethodEmail, (int)Report.MethodPrint },
                EventId = leakage.Id
            });

            // Mail is sent off the calling path, so the test polls the SMTP fixture for up to 30.
            Assert.True(GaugeEngineFixture.WaitFor(() => smtp.MailTo(contact.Email) != null, 30));
            string body = smtp.MailTo(contact.Email).HtmlBody;
            Assert.Contains("<h3>Tank leak test</h3>", body);
            Assert.Contains("<tr><td>Tank</td><td>16</td></tr>", body);
        }
        finally
        {
            // later leak tests of other tests mail no one behind this stopped server
            notification.Email = false;
            await db.SaveChangesAsync();
        }
    }
}
