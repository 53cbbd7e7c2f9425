/*
 * Drives the tank setup through the HTTP API on the shared host's database and checks the stored
 * rows directly. Tank1 reads tank 1 with its strapping table and details, and each call sees the
 * database as it is at that moment. The test reads tank 1 once before the API calls to keep the
 * old straptable id, and once after them to compare.
 */
using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Valdelio.Dbsch;
using Valdelio.Tests.Host;
using Xunit;

namespace Valdelio.Tests.Data;

[Collection(HostCollection.Name)]
public class BaseRowsTests
{
    private readonly ProgramHost _host;

    public BaseRowsTests(ProgramHost host)
    {
        _host = host;
    }

    private Tanks Tank1()
    {
        // A new scope gives a new DataContext, and AsNoTracking keeps the loaded tank out of any
        // change tracker, so no earlier read's entities shape the result.
        using var scope = _host.Services.CreateScope();
        return scope.ServiceProvider.GetRequiredService<DataContext>().Tanks
            .Include(t => t.Straptable).ThenInclude(s => s.Details)
            .AsNoTracking().Single(t => t.TankNumber == 1);
    }

    // On the freshly migrated database the tank setup works as the user does it:
    // tank 1 is there to configure, and its strapping table is replaced by a new one.
    [Fact]
    public async Task TankSetup_OnFreshDatabase_ConfiguresTank1AndReplacesItsStraptable()
    {
        string token = await _host.LoginAsync();
        // The migrated database must already link tank 1 to a straptable; Value throws when
        // StraptableId is null.
        long oldStraptable = Tank1().StraptableId!.Value;

        using var list = await _host.Http.SendAsync(_host.Request(HttpMethod.Get, "api/v1/tanks", token));
        Assert.Equal(HttpStatusCode.OK, list.StatusCode);
        var tanks = JsonNode.Parse(await list.Content.ReadAsStringAsync())!.AsArray();
        // The tank object from the list goes back as the config body with only enabled changed, so
        // the body carries the listed values of every other field.
        var tank = tanks.Single(t => (long)t!["tankNumber"]! == 1)!.AsObject();
        tank["enabled"] = true;

        using var config = await _host.Http.SendAsync(_host.Request(HttpMethod.Post, "api/v1/tank", token, tank));
        Assert.Equal(HttpStatusCode.OK, config.StatusCode);

        // Two points, 0 mm to 0 L and 3000 mm to 30000 L; the last assertion reads back the sorted
        // levels 0 and 3000.
        var strap = new { tankNumber = 1, straptable = new { details = new[] { new { levelMm = 0, volumeLt = 0 }, new { levelMm = 3000, volumeLt = 30000 } } } };
        using var strapResponse = await _host.Http.SendAsync(_host.Request(HttpMethod.Post, "api/v1/tank_strap", token, strap));
        Assert.Equal(HttpStatusCode.OK, strapResponse.StatusCode);
        using var json = JsonDocument.Parse(await strapResponse.Content.ReadAsStringAsync());
        Assert.Equal("0", json.RootElement.GetProperty("status").GetString());

        Tanks after = Tank1();
        Assert.True(after.Enabled);
        Assert.NotEqual(oldStraptable, after.StraptableId);
        Assert.Equal(new[] { 0.0, 3000.0 }, after.Straptable.Details.Select(d => (double)d.LevelMm).OrderBy(l => l));
    }
}
