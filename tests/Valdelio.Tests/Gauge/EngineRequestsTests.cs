/*
 * Checks API calls whose answers depend on data the program gets from the gauge engine process,
 * polling each call until the expected values appear. The constructor waits for tank data, and for
 * the controller serial from the engine state to be stored in the settings, so every test starts
 * linked. Tank edits go straight to the database and then reload the repository's tank cache. Call
 * logs in afresh for each request, fails on any status other than 200, and returns the parsed
 * JSON, or a default element for an empty body.
 */
using System.Net;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Valdelio.Dbsch;
using Valdelio.Models;
using Valdelio.Repositories;
using Valdelio.Services;
using Valdelio.Tests.Host;
using Xunit;

namespace Valdelio.Tests.Gauge;

/// <summary>
/// Requests that wait for the engine's answers (controller data, line, calibration, SLD and offline
/// status), through the program's HTTP API against the stand-in gauge engine started for this class.
/// </summary>
[Collection(HostCollection.Name)]
public class EngineRequestsTests : IClassFixture<GaugeEngineFixture>
{
    private const int Wait = 60;
    private readonly ProgramHost _host;
    private readonly GaugeEngineFixture _engine;
    private readonly IConfigurationRepository _repository;

    public EngineRequestsTests(ProgramHost host, GaugeEngineFixture engine)
    {
        _host = host;
        _engine = engine;
        _repository = host.Services.GetRequiredService<IConfigurationRepository>();
        var atg = host.Services.GetRequiredService<AtgService>();
        Assert.True(GaugeEngineFixture.WaitFor(() => atg.GetTankData(1).ProductLevel > 0, Wait), "no tank data from the engine");
        // the engine's controller data (278) is stored with the serial number of its state
        Assert.True(GaugeEngineFixture.WaitFor(() => _repository.GetSettingsAsync().Result.Feature.SerialNumber == "0000004711", Wait), _engine.Summary());
    }

    private void Tank(long number, Action<Tanks> change)
    {
        using var scope = _host.Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<DataContext>();
        change(db.Tanks.Single(t => t.TankNumber == number));
        db.SaveChanges();
        // Without this reload, the repository keeps serving the tank as it was before the edit.
        _repository.ReloadTanks();
    }

    private async Task<JsonElement> Call(HttpMethod method, string path, object body = null)
    {
        var response = await _host.Http.SendAsync(_host.Request(method, path, await _host.LoginAsync(), body));
        string text = await response.Content.ReadAsStringAsync();
        Assert.True(response.StatusCode == HttpStatusCode.OK, path + ": " + (int)response.StatusCode + " " + text);
        // default is an undefined JsonElement, and reading a property from it throws, so only
        // calls answering with a body are inspected.
        return text.Length > 0 ? JsonDocument.Parse(text).RootElement : default;
    }

    private static bool Until(Func<Task<bool>> condition)
    {
        // .Result blocks the polling thread on each HTTP call; WaitFor retries every 200 ms until
        // the condition is true or Wait seconds pass.
        return GaugeEngineFixture.WaitFor(() => condition().Result, Wait);
    }

    [Fact]
    public async Task Line_set_up_by_the_api_is_created_and_reports_its_pressure_and_calibration()
    {
        await Call(HttpMethod.Post, "api/v1/lld", new { LldNumber = 1, TankNumber = 1, Enabled = true, Relays = new object[0] });
        // A frame of id 286 carrying "Id":1 shows that the line setup reached the engine.
        Assert.True(GaugeEngineFixture.WaitFor(() => _engine.Received(286).Any(l => l.Contains("\"Id\":1,")), Wait), _engine.Summary());

        Assert.True(Until(async () =>
        {
            var line = (await Call(HttpMethod.Get, "api/v1/llds")).EnumerateArray().Single(l => l.GetProperty("lldNumber").GetInt64() == 1);
            return line.GetProperty("lastMeasurement").GetProperty("pressure").GetDouble() == 25.0 && line.GetProperty("lastSequence").GetArrayLength() > 0;
        }));

        await Call(HttpMethod.Post, "api/v1/lld_calibration_start", new { LldNumber = 1, LeakGenerator = 1.0, Cycles = 6, StartImmediately = true });
        Assert.True(Until(async () => (await Call(HttpMethod.Get, "api/v1/lld_calibration_status")).EnumerateArray()
            .Any(s => s.GetProperty("lldNumber").GetInt64() == 1 && s.GetProperty("state").GetInt32() == 14 && s.GetProperty("cycles").GetInt32() == 6)));
    }

    [Fact]
    public async Task Tank_calibration_shows_in_progress_after_its_start()
    {
        Tank(1, t => t.AutoCalibrationEnabled = true);

        await Call(HttpMethod.Post, "api/v1/calibration_start/1?type=1");

        Assert.True(Until(async () => (await Call(HttpMethod.Get, "api/v1/calibration/1")).GetProperty("state").GetString() == "IN PROGRESS"));
    }

    [Fact]
    public async Task Sld_state_of_the_engine_shows_in_sld_status()
    {
        var site = _repository.GetSettingsAsync().Result.Site;
        // The site count is raised to 2 only when it is lower, so that tank 2 falls within the
        // configured tanks.
        if (site.NumberOfTanks < 2)
        {
            site.NumberOfTanks = 2;
            await _repository.SetSettingsAsync(new SettingsModel { Site = site });
        }
        Tank(2, t => { t.Enabled = true; t.AutoLeakTestType = 2; });
        // Pushes the edited tank setup to the engine, which then reports the SLD data of tank 2.
        _host.Services.GetRequiredService<AtgService>().UpdateTankConfig();

        Assert.True(Until(async () =>
        {
            var counters = (await Call(HttpMethod.Get, "gui/v1/sld_status?from=2"))[0].GetProperty("sldCounters");
            // 12 and 3 are tank 2's SLD counter values in the engine state, given there as types 0
            // and 29.
            return counters.GetProperty("passedTests").GetInt64() == 12 && counters.GetProperty("inconclusive").GetInt64() == 3;
        }), _engine.Summary());
    }

    [Fact]
    public async Task Offline_status_of_the_engine_shows_in_offline_status()
    {
        var atg = _host.Services.GetRequiredService<AtgService>();
        var system = _repository.GetSettingsAsync().Result.System;
        system.SldOfflineMode = true;
        await _repository.SetSettingsAsync(new SettingsModel { System = system });
        // The finally block turns offline mode off again and pushes the controller config, so
        // later tests on the shared host do not run with offline mode on.
        try
        {
            atg.UpdateControllerConfig();

            Assert.True(Until(async () =>
            {
                var offline = await Call(HttpMethod.Get, "gui/v1/offline_status");
                // 250 and 40 are the offline record count and the current index from the engine
                // state.
                return offline.GetProperty("recordsCount").GetInt32() == 250 && offline.GetProperty("currentRecordIdx").GetInt32() == 40;
            }), _engine.Summary());
        }
        finally
        {
            system.SldOfflineMode = false;
            await _repository.SetSettingsAsync(new SettingsModel { System = system });
            atg.UpdateControllerConfig();
        }
    }
}
