/*
 * Calls AtgService methods directly, as the running program does, and checks the frames the engine
 * process received and the rows the program stored. The constructor waits until this class's
 * engine has had a frame and tank 1 has a product level, so each test sees a live link. Db runs
 * one query in a new scope, so each poll sees fresh rows. EnsureTank adds a configured tank with a
 * two-point strapping table only when it is missing, then reloads the repository's tank cache.
 * Waits on stored rows or received frames each get 60 seconds.
 */
using System.Net.Sockets;
using System.Text;
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Valdelio.Dbsch;
using Valdelio.Models;
using Valdelio.Repositories;
using Valdelio.Services;
using Valdelio.Tests.Host;
using Xunit;

namespace Valdelio.Tests.Gauge;

/// <summary>
/// The gauge link's features, each through AtgService as the running program joins it, against the
/// stand-in gauge engine started for this class.
/// </summary>
[Collection(HostCollection.Name)]
public class GaugeLinkTests : IClassFixture<GaugeEngineFixture>
{
    private const int Wait = 60;
    private readonly ProgramHost _host;
    private readonly GaugeEngineFixture _engine;
    private readonly AtgService _atg;

    public GaugeLinkTests(ProgramHost host, GaugeEngineFixture engine)
    {
        _host = host;
        _engine = engine;
        _atg = host.Services.GetRequiredService<AtgService>();
        // tank data pushed by the engine shows the program is linked (to this stand-in: it has had a frame from the
        // program, as tank data may be left from another test class's stand-in)
        Assert.True(GaugeEngineFixture.WaitFor(() => engine.Output.Any(l => l.StartsWith("<- ")) && _atg.GetTankData(1).ProductLevel > 0, Wait), "no tank data from the engine");
    }

    private T Db<T>(Func<DataContext, T> query)
    {
        using var scope = _host.Services.CreateScope();
        // The context lives only while query runs, so callers return counts, booleans or loaded
        // values rather than deferred queries.
        return query(scope.ServiceProvider.GetRequiredService<DataContext>());
    }

    private void EnsureTank(long number)
    {
        using var scope = _host.Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<DataContext>();
        if (!db.Tanks.Any(t => t.TankNumber == number))
        {
            // a tank row as the tank setup call writes it (TankModel mapped onto Tanks)
            var tank = new Tanks { Id = number };
            // Mapping a TankModel onto the row fills its columns the way the setup call does; Id
            // is set to the tank number first.
            scope.ServiceProvider.GetRequiredService<IMapper>().Map(new TankModel
            {
                TankNumber = number, TankDescription = "Tank " + number, Serial = "", Enabled = true, AutoCalibrationEnabled = true
            }, tank);
            // with a strapping table, as every configured tank has
            tank.Straptable = new Straptables
            {
                Filename = "tank " + number, UploadedOn = 0,
                Details = new List<StraptableDetails>
                {
                    new StraptableDetails { LevelMm = 0, VolumeLt = 0 },
                    new StraptableDetails { LevelMm = 3000, VolumeLt = 30000 }
                }
            };
            db.Tanks.Add(tank);
            db.SaveChanges();
            // The cache is reloaded only when a row was added.
            scope.ServiceProvider.GetRequiredService<IConfigurationRepository>().ReloadTanks();
        }
    }

    [Fact]
    public async Task Live_inventory_comes_from_the_engine_tank_data()
    {
        var data = _atg.GetTankData(1);

        Assert.Equal(12500.0, data.ProductLevel);        // cm from the engine, mm in the program
        Assert.Equal(21000.0, data.ProductVolume);
        Assert.Equal(14.5, data.Temperature);
        Assert.True(data.MeasuredOn > 0);

        // and the GUI tank list shows it for a configured tank
        EnsureTank(1);
        string token = await _host.LoginAsync();
        var response = await _host.Http.SendAsync(_host.Request(HttpMethod.Get, "gui/v1/tanks", token));
        Assert.Equal(System.Net.HttpStatusCode.OK, response.StatusCode);
        // The GUI list must carry tank 1's level of 12500.
        Assert.Contains("12500", await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public void Tank_setup_is_pushed_to_the_engine()
    {
        EnsureTank(1);
        var repository = _host.Services.GetRequiredService<IConfigurationRepository>();
        var settings = repository.GetSettingsAsync().Result;
        // The site count is raised to 2 when lower before the tank config is pushed.
        if (settings.Site.NumberOfTanks < 2)
        {
            settings.Site.NumberOfTanks = 2;
            repository.SetSettingsAsync(new SettingsModel { Site = settings.Site }).Wait();
        }
        _atg.UpdateTankConfig();

        // Frames of id 37 and of id 40 must both name tank 1.
        Assert.True(GaugeEngineFixture.WaitFor(() => _engine.Received(37).Any(l => l.Contains("\"Id\":1,")), Wait), _engine.Summary());
        Assert.True(GaugeEngineFixture.WaitFor(() => _engine.Received(40).Any(l => l.Contains("\"TankId\":1")), Wait));
    }

    [Fact]
    public void Leak_test_start_ends_in_a_leakage_row_and_an_unknown_tank_is_refused()
    {
        // Tank 99 is not configured and is refused at once, while tank 1 is accepted.
        Assert.False(_atg.StartLeakTest(99, 0));
        Assert.True(_atg.StartLeakTest(1, 0));

        Assert.True(GaugeEngineFixture.WaitFor(() => Db(db => db.Leakages.Any(l => l.TankNumber == 1)), Wait));
        // The start with argument 0 must reach the engine as a frame of id 69 with Address 1 and
        // TestType 1.
        Assert.Contains(_engine.Received(69), l => l.Contains("\"Address\":1") && l.Contains("\"TestType\":1"));
    }

    [Fact]
    public void Csld_reset_of_all_tanks_is_sent_as_tank_0()
    {
        // 0 stands for all tanks and is accepted; 99 is refused.
        Assert.True(_atg.CsldDataReset(0));
        Assert.False(_atg.CsldDataReset(99));

        // The reset frame of id 317 ends in the tank number, 0 here.
        Assert.True(GaugeEngineFixture.WaitFor(() => _engine.Received(317).Any(l => l.EndsWith(" 0")), Wait));
    }

    [Fact]
    public void Event_history_stores_the_delivery_and_the_alarm_once_per_sequence_id()
    {
        Assert.True(GaugeEngineFixture.WaitFor(() => Db(db => db.Deliveries.Any(d => d.TankNumber == 1)), Wait));
        Assert.True(GaugeEngineFixture.WaitFor(() => Db(db => db.TankAlarms.Any(a => a.TankNumber == 2)), Wait));

        // Two records of file type 1 must end marked Updated, and the count must still be 2 after
        // more listings.
        Assert.True(GaugeEngineFixture.WaitFor(() => Db(db => db.FileRecords.Count(r => r.FileType == 1 && r.Updated)) == 2, Wait));

        // the minute frames make the program list every buffer again; a record marked read is not read again
        int reads = _engine.Received(70).Count(l => l.Contains("\"Type\":1,"));
        int lists = _engine.Received(74).Count(l => l.Contains("\"Type\":1,"));
        Assert.True(GaugeEngineFixture.WaitFor(() => _engine.Received(74).Count(l => l.Contains("\"Type\":1,")) > lists + 1, Wait));
        Assert.Equal(reads, _engine.Received(70).Count(l => l.Contains("\"Type\":1,")));
        // The engine state has one delivery for tank 1, and listing the buffer again must not
        // store it twice.
        Assert.Equal(1, Db(db => db.Deliveries.Count(d => d.TankNumber == 1)));
        Assert.Equal(2, Db(db => db.FileRecords.Count(r => r.FileType == 1)));
    }

    [Fact]
    public void Calibration_start_stores_the_engine_strapping_table_status()
    {
        EnsureTank(1);
        // Calibration type 1 must appear as RequestType 1 in a frame of id 39, followed by a
        // stored calibration row for tank 1.
        Assert.True(_atg.StartCalibration(1, 1));

        Assert.True(GaugeEngineFixture.WaitFor(() => _engine.Received(39).Any(l => l.Contains("\"RequestType\":1")), Wait));
        Assert.True(GaugeEngineFixture.WaitFor(() => Db(db => db.Calibrations.Any(c => c.TankNumber == 1)), Wait));
    }

    [Fact]
    public void Probe_special_command_is_posted_and_its_answer_read_by_token()
    {
        // The answer is looked up by probe serial and the returned token until ExecutedOn is set;
        // the failure message shows the id 248 frames and the current command.
        ProbeCommand sent = _atg.SendProbeCommand("00001", "VER");

        Assert.True(GaugeEngineFixture.WaitFor(() => _atg.GetProbeCommand("00001", sent.Token)?.ExecutedOn > 0, Wait),
            string.Join("\n", _engine.Output.Where(l => l.StartsWith("<- 248"))) + " " + System.Text.Json.JsonSerializer.Serialize(_atg.GetProbeCommand("00001", sent.Token)));
        var answer = _atg.GetProbeCommand("00001", sent.Token);
        Assert.True(answer.Completed);
        Assert.Contains("VER", answer.Response);
    }

    [Fact]
    public void Autodetection_of_a_module_is_requested_and_sensor_data_arrives()
    {
        Assert.True(_atg.StartAutodetection(new DetectionAddressModel { DeviceServer = 0, Module = 1, ModuleAddress = 2 }));
        Assert.False(_atg.StartAutodetection(new DetectionAddressModel()));   // no device server

        // ModuleAddress 2 must be sent as ModAddr 2 in a frame of id 260.
        Assert.True(GaugeEngineFixture.WaitFor(() => _engine.Received(260).Any(l => l.Contains("\"ModAddr\":2")), Wait));
        Assert.True(GaugeEngineFixture.WaitFor(() => _atg.GetSensorData(1).MeasuredOn > 0, Wait));
    }

    [Fact]
    public void Line_leak_test_start_ends_in_an_lld_leakage_row_and_line_data_arrives()
    {
        Assert.True(_atg.LldStartLeakTest(1, 0));

        // The line leak test start must reach the engine as a frame of id 69 with Type 81.
        Assert.True(GaugeEngineFixture.WaitFor(() => _engine.Received(69).Any(l => l.Contains("\"Type\":81")), Wait), _engine.Summary());
        Assert.True(GaugeEngineFixture.WaitFor(() => Db(db => db.LldLeakages.Any(l => l.LldNumber == 1)), Wait), _engine.Summary());
        Assert.True(GaugeEngineFixture.WaitFor(() => _atg.GetLineData(1).MeasuredOn > 0, Wait));
    }

    [Fact]
    public void Pos_inventory_command_gets_the_program_answer()
    {
        // the program has linked to this engine (an earlier class's engine may have left tank data)
        Assert.True(GaugeEngineFixture.WaitFor(() => _engine.Received(33).Any(l => l.EndsWith(" 333")), Wait), _engine.Summary());
        // IA6100 followed by CR LF is sent as the POS inventory command, and the reply is read in
        // chunks until it echoes IA6100.
        using var client = new TcpClient("127.0.0.1", _engine.PosPort);
        var stream = client.GetStream();
        stream.ReadTimeout = Wait * 1000;
        stream.Write(Encoding.ASCII.GetBytes("IA6100\r\n"));

        string answer = "";
        var buffer = new byte[4096];
        while (!answer.Contains("IA6100"))
        {
            int n = stream.Read(buffer, 0, buffer.Length);
            Assert.True(n > 0);
            answer += Encoding.ASCII.GetString(buffer, 0, n);
        }
        Assert.DoesNotContain("9999FF1B", answer);
    }
}
