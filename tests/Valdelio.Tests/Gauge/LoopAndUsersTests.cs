using System.Diagnostics;
using System.Net;
using Microsoft.Extensions.DependencyInjection;
using Valdelio.Models;
using Valdelio.Repositories;
using Valdelio.Services;
using Valdelio.Tests.Host;
using Xunit;

namespace Valdelio.Tests.Gauge;

/// <summary>
/// The gauge loop through a start, and the base users of a fresh database, against the stand-in
/// gauge engine started for this class.
/// </summary>
[Collection(HostCollection.Name)]
public class LoopAndUsersTests : IClassFixture<GaugeEngineFixture>
{
    private const int Wait = 60;
    private readonly ProgramHost _host;
    private readonly GaugeEngineFixture _engine;

    public LoopAndUsersTests(ProgramHost host, GaugeEngineFixture engine)
    {
        _host = host;
        _engine = engine;
    }

    [Fact]
    public async Task Seeded_admin_sets_up_tank_1_and_the_engine_gets_its_setup()
    {
        // the base Admin of the migrations, its placeholder password encrypted by the start
        string token = await _host.LoginAsync("Admin", "ADMIN-PASSWORD-PLACEHOLDER");
        Assert.NotNull(token);

        var repository = _host.Services.GetRequiredService<IConfigurationRepository>();
        var settings = await repository.GetSettingsAsync();
        if (settings.Site.NumberOfTanks < 1)
        {
            settings.Site.NumberOfTanks = 1;
            await repository.SetSettingsAsync(new SettingsModel { Site = settings.Site });
        }

        var response = await _host.Http.SendAsync(_host.Request(HttpMethod.Post, "api/v1/tank", token,
            new { tankNumber = 1, tankDescription = "Tank 1", serial = "", enabled = true, autoCalibrationEnabled = true }));
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);

        Assert.True(GaugeEngineFixture.WaitFor(() => _engine.Received(37).Any(l => l.Contains("\"Id\":1,") && l.Contains("\"TankEnabled\":true")), Wait),
            _engine.Summary());
    }

    [Fact]
    public void Tanks_met_from_other_threads_while_the_loop_walks_its_tanks_leave_the_loop_running()
    {
        var atg = _host.Services.GetRequiredService<AtgService>();
        Assert.True(GaugeEngineFixture.WaitFor(() => _engine.Output.Any(l => l.StartsWith("<- ")), Wait), _engine.Summary());

        // an API call or an event record for a tank the manager has not met yet adds it from its
        // own thread, while the loop sends the tank setup again
        var watch = Stopwatch.StartNew();
        for (uint id = 100; id < 2100 && watch.Elapsed.TotalSeconds < 10; id++)
        {
            if (id % 20 == 0)
                atg.UpdateTankConfig();
            atg.GetTankData(id);
            Thread.Sleep(2);
        }

        // the loop still runs: a CSLD reset of all tanks reaches the engine
        Assert.True(atg.CsldDataReset(0));
        Assert.True(GaugeEngineFixture.WaitFor(() => _engine.Received(317).Any(), Wait), _engine.Summary());
    }
}
