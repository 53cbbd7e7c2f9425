/*
 * Seeds stock readings and daily reconciliations at chosen ages in months, stores retention
 * settings, runs the service's private time check by reflection and then one Work pass. Each row's
 * tank number is its age, so the sorted tank numbers left in a table list the ages kept.
 */
using System.Reflection;
using Valdelio.Dbsch;
using Valdelio.DataRetention;
using Valdelio.Models;
using Valdelio.Services;
using Xunit;

namespace Valdelio.Tests.Cloud;

/// <summary>
/// Data retention: DataRetentionTask as DataRetentionService joins it. The service reads the months
/// from the settings in its time check (private, run every 45 s once the service is 20 minutes up):
/// called here directly, then the task's Work.
/// </summary>
public abstract class DataRetentionTestsBase : IDisposable
{
    protected readonly CloudServices _services = new();

    public void Dispose() => _services.Dispose();

    /// <summary>
    /// The extra day puts a row just past the whole-month mark. With Months 12, a row seeded at 13
    /// is 13 months and a day old and is removed, while one seeded at 1 stays.
    /// </summary>
    protected static long MonthsAgo(int months) => CloudServices.Epoch(DateTime.Now.AddMonths(-months).AddDays(-1));

    /// <summary>Seeds a stock reading (normal group) and a daily reconciliation (compliance group) of each age.</summary>
    protected void SeedAges(params int[] monthsAgo)
    {
        foreach (int months in monthsAgo)
            _services.Seed(
                new Measurements { TankNumber = months, MeasuredOn = MonthsAgo(months), EltanoOn = 0 },
                new DailyReconciliations { TankNumber = months, CloseTime = MonthsAgo(months) });
    }

    protected async Task Purge(long months, long monthsCompliance)
    {
        await _services.Settings(new SettingsModel { DataRetention = new DataRetentionSettingsModel { Time = "3:10", Months = months, MonthsCompliance = monthsCompliance } });
        var service = new DataRetentionService(_services.ScopeFactory, _services.Repository);
        // GetMethod returns null if the private method is renamed, so Invoke would throw before
        // Work runs.
        typeof(DataRetentionService).GetMethod("CheckStartingTime", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, null);
        await new DataRetentionTask(service).Work(service, CancellationToken.None);
    }

    protected long?[] Kept(Func<DataContext, IEnumerable<long?>> tankNumbers)
    {
        using var db = _services.Db();
        return tankNumbers(db).OrderBy(n => n).ToArray();
    }
}

public class DataRetentionTests : DataRetentionTestsBase
{
    [Fact]
    public async Task Purge_DeletesOldRowsAndKeepsRecentOnes_ComplianceDataByItsOwnCutoff()
    {
        // Ages 1, 13 and 25 with cutoffs of 12 and 24 months: readings keep only 1, while
        // reconciliations keep 1 and 13, since 13 is inside the 24-month compliance cutoff.
        SeedAges(1, 13, 25);

        await Purge(12, 24);

        Assert.Equal(new long?[] { 1 }, Kept(db => db.Measurements.Select(r => r.TankNumber)));
        Assert.Equal(new long?[] { 1, 13 }, Kept(db => db.DailyReconciliations.Select(r => r.TankNumber)));
    }
}

public class DataRetentionMonthsZeroTests : DataRetentionTestsBase
{
    [Theory]
    [InlineData(0, 12, new long[] { 1, 13 }, new long[] { 1 })]
    [InlineData(12, 0, new long[] { 1 }, new long[] { 1, 13 })]
    public async Task Purge_MonthsZero_TurnsItsGroupOff(long months, long monthsCompliance, long[] keptNormal, long[] keptCompliance)
    {
        // Each InlineData row sets one group to 0 and the other to 12. The group at 0 keeps both
        // ages, and the other group loses its 13-month row.
        SeedAges(1, 13);

        await Purge(months, monthsCompliance);

        Assert.Equal(keptNormal.Select(n => (long?)n), Kept(db => db.Measurements.Select(r => r.TankNumber)));
        Assert.Equal(keptCompliance.Select(n => (long?)n), Kept(db => db.DailyReconciliations.Select(r => r.TankNumber)));
    }
}
