/*
 * Two test classes run against the shared ProgramHost. One checks configuration read back through
 * the HTTP API: lines posted and then listed by the GUI call, and the seeded language password.
 * The other also needs the gauge engine process from GaugeEngineFixture and checks alarm records,
 * the POS alarm reset and the POS serial settings. That class waits in its constructor until the
 * engine has received the program's subscription frame, so each of its tests starts with the link
 * up. Database reads use a fresh scope each time, and after direct row writes the repository's
 * tank cache is reloaded before the API is asked.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Valdelio.Dbsch;
using Valdelio.Repositories;
using Valdelio.Services;
using Valdelio.Tests.Gauge;
using Valdelio.Tests.Host;
using Xunit;

namespace Valdelio.Tests.Data;

/// <summary>
/// The configuration repository as the program's HTTP calls read it: the configured lines and
/// the languages seed.
/// </summary>
[Collection(HostCollection.Name)]
public class RepositoryTests
{
    private readonly ProgramHost _host;

    public RepositoryTests(ProgramHost host)
    {
        _host = host;
    }

    [Fact]
    public async Task Two_configured_lines_answer_the_gui_line_data()
    {
        string token = await _host.LoginAsync();
        foreach (long line in new[] { 21L, 22L })
        {
            var posted = await _host.Http.SendAsync(_host.Request(HttpMethod.Post, "api/v1/lld", token,
                new { lldNumber = line, tankNumber = 1, lldDescription = "Line " + line, relays = Array.Empty<object>(), lldShutdowns = Array.Empty<object>() }));
            Assert.Equal(HttpStatusCode.OK, posted.StatusCode);
        }

        // The assertion expects exactly 21 and then 22 for from=1&to=2, so the range selects
        // entries in order rather than line numbers.
        var response = await _host.Http.SendAsync(_host.Request(HttpMethod.Get, "gui/v1/lld_data?from=1&to=2", token));
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        using var json = JsonDocument.Parse(await response.Content.ReadAsStringAsync());
        Assert.Equal(new long[] { 21, 22 }, json.RootElement.EnumerateArray().Select(l => l.GetProperty("lldNumber").GetInt64()).ToArray());
    }

    [Fact]
    public async Task Seeded_language_password_is_accepted_after_the_start()
    {
        string token = await _host.LoginAsync();
        // langIndex 0 is the English row seeded in the languages database, and a "resp" of "0" is
        // the expected answer for this text.
        var response = await _host.Http.SendAsync(_host.Request(HttpMethod.Post, "api/v1/authenticate_translation", token,
            new { langIndex = 0, text = "LANG-PWD" }));

        using var json = JsonDocument.Parse(await response.Content.ReadAsStringAsync());
        Assert.Equal("0", json.RootElement.GetProperty("resp").GetString());
    }
}

/// <summary>
/// The repository's newest records and POS settings as the code that reaches the gauge engine
/// reads them, against the stand-in engine started for this class.
/// </summary>
[Collection(HostCollection.Name)]
public class RepositoryEngineTests : IClassFixture<GaugeEngineFixture>
{
    /// <summary>
    /// Seconds allowed for every WaitFor in this class, and also, times 1000, for the POS socket
    /// read timeout.
    /// </summary>
    private const int Wait = 60;
    private readonly ProgramHost _host;
    private readonly GaugeEngineFixture _engine;
    private readonly AtgService _atg;

    public RepositoryEngineTests(ProgramHost host, GaugeEngineFixture engine)
    {
        _host = host;
        _engine = engine;
        _atg = host.Services.GetRequiredService<AtgService>();
        // the program has linked to this engine: it subscribed to the POS commands (33 with 333)
        Assert.True(GaugeEngineFixture.WaitFor(() => _engine.Received(33).Any(l => l.EndsWith(" 333")), Wait), _engine.Summary());
    }

    /// <summary>
    /// Returns the tank's newest alarm by UpdatedAt, with the larger Id breaking ties. It returns
    /// null when the tank has none, which the first wait in the test tolerates through ?.
    /// </summary>
    private TankAlarms NewestAlarm(long tankNumber)
    {
        using var scope = _host.Services.CreateScope();
        return scope.ServiceProvider.GetRequiredService<DataContext>().TankAlarms.Where(a => a.TankNumber == tankNumber)
            .OrderByDescending(a => a.UpdatedAt).ThenByDescending(a => a.Id).FirstOrDefault();
    }

    [Fact]
    public async Task Stored_alarm_shows_in_the_tank_list_and_the_pos_reset_acknowledges_the_alarms()
    {
        // the engine's active alarm on tank 2, stored by the program unacknowledged
        Assert.True(GaugeEngineFixture.WaitFor(() => NewestAlarm(2)?.AckStatus == 1, Wait), _engine.Summary());

        // an unacknowledged alarm stored on tank 1, then the tanks reloaded (as SaveTankAlarmToDb does)
        using (var scope = _host.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<DataContext>();
            // AckStatus 1 is the unacknowledged value the later assertions read back, and
            // ProbeStatus 4 comes back as the tank list's tankStatus.
            db.TankAlarms.Add(new TankAlarms { TankNumber = 1, MeasuredOn = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), ProbeStatus = 4, ProbeStatusSet = 4, AckStatus = 1 });
            db.SaveChanges();
        }
        // The row was written past the repository, so its tank cache is reloaded for the API to
        // show the new alarm.
        _host.Services.GetRequiredService<IConfigurationRepository>().ReloadTanks();

        string token = await _host.LoginAsync();
        var response = await _host.Http.SendAsync(_host.Request(HttpMethod.Get, "api/v1/tanks", token));
        using (var json = JsonDocument.Parse(await response.Content.ReadAsStringAsync()))
        {
            var lastAlarm = json.RootElement.EnumerateArray().Single(t => t.GetProperty("tankNumber").GetInt64() == 1).GetProperty("lastAlarm");
            Assert.Equal(4, lastAlarm.GetProperty("tankStatus").GetInt64());
            Assert.Equal(1, lastAlarm.GetProperty("ackStatus").GetInt64());
        }

        // POS 003 alarm reset
        using (var client = new TcpClient("127.0.0.1", _engine.PosPort))
        {
            var stream = client.GetStream();
            stream.ReadTimeout = Wait * 1000;
            // S00300 followed by CR LF is sent as the POS alarm reset, and the reply is read until
            // it echoes S00300.
            stream.Write(Encoding.ASCII.GetBytes("S00300\r\n"));
            string answer = "";
            var buffer = new byte[4096];
            // A reply may come in several chunks, so reads keep appending until the echo appears.
            // A zero-byte read means the connection closed and fails the test, and ReadTimeout
            // bounds each single read.
            while (!answer.Contains("S00300"))
            {
                int n = stream.Read(buffer, 0, buffer.Length);
                Assert.True(n > 0);
                answer += Encoding.ASCII.GetString(buffer, 0, n);
            }
        }

        // After the reset, both tank 1's live data and tank 2's newest stored alarm must move from
        // AckStatus 1 to 2.
        Assert.True(GaugeEngineFixture.WaitFor(() => _atg.GetTankData(1).AckStatus == 2, Wait));
        Assert.True(GaugeEngineFixture.WaitFor(() => NewestAlarm(2).AckStatus == 2, Wait));
    }

    [Fact]
    public async Task Posted_pos_serial_settings_come_back_in_the_get_and_go_to_the_engine()
    {
        string token = await _host.LoginAsync();
        // Only the first POS entry carries serial settings; the other two give just port, protocol
        // and unit set.
        var posted = await _host.Http.SendAsync(_host.Request(HttpMethod.Post, "api/v1/Settings/SystemProtocols", token, new
        {
            posProtocols = new object[]
            {
                new { pos = 1, port = 1, protocol = 3, unitSet = 4, baudRate = 4800, parity = "O", dataBit = 7, stopBit = 2 },
                new { pos = 2, port = 2, protocol = 3, unitSet = 4 },
                new { pos = 3, port = 3, protocol = 3, unitSet = 4 }
            }
        }));
        Assert.Equal(HttpStatusCode.OK, posted.StatusCode);

        var response = await _host.Http.SendAsync(_host.Request(HttpMethod.Get, "api/v1/Settings/SystemProtocols", token));
        using var json = JsonDocument.Parse(await response.Content.ReadAsStringAsync());
        var pos1 = json.RootElement.GetProperty("posProtocols")[0];
        Assert.Equal((4800, "O", 7, 2), (pos1.GetProperty("baudRate").GetInt32(), pos1.GetProperty("parity").GetString(),
            pos1.GetProperty("dataBit").GetInt32(), pos1.GetProperty("stopBit").GetInt32()));
        // The same settings must reach the engine in a frame of id 253 as the comma string
        // baud,parity,data bits,stop bits, here 4800,O,7,2.
        Assert.True(GaugeEngineFixture.WaitFor(() => _engine.Received(253).Any(l => l.Contains("\"Configuration\":\"4800,O,7,2\"")), Wait), _engine.Summary());
    }
}
