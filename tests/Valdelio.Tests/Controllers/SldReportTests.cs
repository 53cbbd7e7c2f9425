/*
 * Checks that the sld report lists a type-2 leak test together with the detail row linked to it by
 * LeakagesId. An earlier type-0 test without a detail row is saved first, so the two tables' ids
 * differ.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Valdelio.Dbsch;
using Valdelio.Tests.Host;
using Xunit;

namespace Valdelio.Tests.Controllers;

[Collection(HostCollection.Name)]
public class SldReportTests
{
    /// <summary>
    /// Tank number used only by this test's leak rows.
    /// </summary>
    private const long SldTank = 43;

    private readonly ProgramHost _host;

    public SldReportTests(ProgramHost host)
    {
        _host = host;
    }

    // The sld report lists a type-2 leak test with the detail row linked to it by LeakagesId
    // (an earlier static test without details puts the two tables' ids apart).
    [Fact]
    public async Task Sld_ListsLeakTestWithItsDetail()
    {
        var db = _host.Services.CreateScope().ServiceProvider.GetRequiredService<DataContext>();
        var finalTime = DateTimeOffset.Parse("2024-06-01T12:00:00Z").ToUnixTimeSeconds();
        db.Leakages.Add(new Leakages { TankNumber = SldTank, InitialTime = finalTime - 7200, FinalTime = finalTime - 3600, Valid = true, Aborted = false, Passed = true, AutoLeakTestType = 0 });
        await db.SaveChangesAsync();
        // This test ends at 12:00 on June 1; the type-0 test saved before it ended an hour
        // earlier.
        var leakage = new Leakages { TankNumber = SldTank, InitialTime = finalTime - 3600, FinalTime = finalTime, Valid = true, Aborted = false, Passed = true, AutoLeakTestType = 2 };
        db.Leakages.Add(leakage);
        await db.SaveChangesAsync();
        // leakage.Id is read after the previous save, when the database has assigned it.
        db.SldLeakagesDetails.Add(new SldLeakagesDetails { LeakagesId = leakage.Id, TankNumber = SldTank, ValidSegments = 7, AvrTemp = 15.5 });
        await db.SaveChangesAsync();

        // With only fromDay the report covers June 1. A single row is expected, so the type-0 test
        // is not listed.
        using var request = _host.Request(HttpMethod.Post, "api/v1/sld", await _host.LoginAsync(), new { all = false, number = SldTank, fromDay = "2024-06-01", timeZoneOffset = 0 });
        using var response = await _host.Http.SendAsync(request);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        var test = Assert.Single((await response.Content.ReadFromJsonAsync<JsonElement>()).EnumerateArray());
        Assert.Equal(finalTime, test.GetProperty("finalTime").GetInt64());
        Assert.Equal(7, test.GetProperty("validSegments").GetInt64());
        Assert.Equal(15.5, test.GetProperty("avrTemp").GetDouble());
    }
}
