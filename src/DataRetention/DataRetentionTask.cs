/*
 * Deletes old rows from several tables in small batches, using two cutoffs: one for the callbacks
 * listed in _complianceData and one for the rest of _getDataCallbacks. Work derives both cutoffs
 * from the service's month counts and caches them in fields. It then takes each fetch callback in
 * order and calls PurgeGeneric until a batch comes back empty, an exception occurs or cancellation
 * is requested. Each callback is a static query that returns up to a fixed number of rows older
 * than the cutoff it receives. PurgeGeneric removes those rows through one shared context and logs
 * read and delete timings, so it relies on Work having set the cutoff fields first.
 */
using System.Diagnostics;
using System.Linq.Expressions;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;
using Valdelio.Models;
using Valdelio.Repositories;
using Valdelio.Services;
using Quartz;

namespace Valdelio.DataRetention;

public class DataRetentionTask
{
    /// <summary>
    /// The context and repository come from the service; Work reads each once per run and hands the
    /// same instances to every callback.
    /// </summary>
    public DataContext DbContext() => _dataRetentionService.DbContext();
    public IConfigurationRepository ConfigurationRepository() => _dataRetentionService.ConfigurationRepository();

    /// <summary>
    /// A count of 0 switches a group off: Work returns at once when both counts are 0, and skips
    /// the callbacks of a group whose count is 0.
    /// </summary>
    public int RetentionMonths() => _dataRetentionService.RetentionMonths();
    public int RetentionMonthsCompliance() => _dataRetentionService.RetentionMonthsCompliance();

    /// <summary>
    /// These return the cutoffs cached by the latest Work call; before the first run they hold
    /// default values.
    /// </summary>
    private DateTime RetentionComplianceDate() => _retentionComplianceDate;
    private long RetentionComplianceDateEpoch() => _retentionComplianceDateEpoch;

    private DateTime RetentionDate() => _retentionDate;
    private long RetentionDateEpoch() => _retentionDateEpoch;

    //perfomance only
    private Stopwatch stopwatch = new Stopwatch();

    /// <summary>
    /// Every callback takes the same arguments so they can share arrays; most compare a numeric
    /// time column with retentionDateEpoch, while the CreatedAt queries compare with retentionDate.
    /// </summary>
    public delegate List<dynamic> GetDataCallback(CancellationToken stoppingToken,DataContext context,IConfigurationRepository configRepository, long retentionDateEpoch, DateTime retentionDate);

    
    /// <summary>
    /// Work drains these tables one after another in this order. Delegates made from the same
    /// static method compare equal, which is how Work finds an entry in _complianceData.
    /// </summary>
    private GetDataCallback[] _getDataCallbacks = new GetDataCallback[]
    {
        GetDataDailyReconciliations,
        GetDataHourlyReconciliations,
        GetDataLeakages,
        GetDataLldLeakages,
        GetDataSldLeakagesDiagnostics,
        GetDataSpoolers,
        GetDataShifts,
        GetDataSales,
        GetDataMeasurements
    };

    /// <summary>
    /// Unix seconds of _retentionDate, set together with it in Work.
    /// </summary>
    private long _retentionDateEpoch;
    DateTime _retentionDate;

    private long _retentionComplianceDateEpoch;
    DateTime _retentionComplianceDate;

    /// <summary>
    /// Callbacks found here use the compliance cutoff, and RetentionMonthsCompliance decides
    /// whether they run at all.
    /// </summary>
    private GetDataCallback[] _complianceData = new GetDataCallback[]
    {
        GetDataDailyReconciliations,
        GetDataHourlyReconciliations,
        GetDataLeakages,
        GetDataLldLeakages
    };

    private DataRetentionService _dataRetentionService;

    public DataRetentionTask(DataRetentionService dataRetentionService)
    {
        _dataRetentionService = dataRetentionService;
    }

    public void Initialize()
    {
    }

    public void Deinitialize()
    {
    }

    /// <summary>
    /// Runs one full purge pass over all callbacks.
    /// </summary>
    public async Task Work(DataRetentionService service, CancellationToken stoppingToken)
    {
        // With both counts at 0, no context is fetched and nothing is purged.
        if (RetentionMonths() == 0 && RetentionMonthsCompliance() == 0)
        {
            return;
        }

        var context = DbContext();
        var configurationRepository = ConfigurationRepository();
        // Cutoffs count back from local now: with RetentionMonths 6, a run at 10:00 on the 15th
        // cuts at 10:00 on the 15th six months earlier. From the 31st, AddMonths clamps to the
        // last day of a shorter target month.
        _retentionComplianceDate = DateTime.Now.AddMonths(-RetentionMonthsCompliance());
        _retentionDate = DateTime.Now.AddMonths(-RetentionMonths());
        // DateTime.Now has Kind Local, so the DateTimeOffset cast applies the local offset and the
        // epoch is the matching UTC instant in seconds.
        _retentionComplianceDateEpoch = ((DateTimeOffset)_retentionComplianceDate).ToUnixTimeSeconds();
        _retentionDateEpoch = ((DateTimeOffset)_retentionDate).ToUnixTimeSeconds();
        // With automatic change detection off, EF Core does not rescan tracked entities during
        // each RemoveRange and SaveChanges.
        context.ChangeTracker.AutoDetectChangesEnabled = false;//performace optimization
        foreach (GetDataCallback getDataCallback in _getDataCallbacks)
        {
            
            // Starting at -1 forces at least one batch for every callback.
            int removedCount = -1;
            while(removedCount != 0 && !stoppingToken.IsCancellationRequested)
            {
                try
                {
                    bool isOkToGo = true;
                    // A disabled group gets removedCount 0, which ends this callback's loop
                    // without touching the database.
                    if (_complianceData.Contains(getDataCallback)  && RetentionMonthsCompliance() == 0)//compliance data
                    {
                        isOkToGo = false;
                    }
                    if (!_complianceData.Contains(getDataCallback) && RetentionMonths() == 0)
                    {
                        isOkToGo = false;
                    }

                    if (isOkToGo)
                    {
                        removedCount = PurgeGeneric(stoppingToken,  _complianceData.Contains(getDataCallback), context, configurationRepository, getDataCallback);
                        // There is a 5 second pause between batches. Cancellation during the delay
                        // throws, so the catch sets removedCount to 0 and logs it, and the check
                        // after the loop then ends the pass.
                        await Task.Delay(5000, stoppingToken);
                    }
                    else
                    {
                        removedCount = 0;
                    }
                }
                catch (Exception e)
                {
                    // A failure ends only this table's loop; the next callback still runs.
                    removedCount = 0;
                    Logger.Log(Logger.MIdDataRet,Logger.Level.Info,"Error in " + getDataCallback.Method.Name + ": " + e.Message);
                }
            }
            // Stops before the next table once cancellation is seen.
            if (stoppingToken.IsCancellationRequested)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Fetches one batch with the group's cutoff, deletes it and returns its size so that Work
    /// knows whether to repeat. The count returned is the fetched size, even when cancellation
    /// skips the delete.
    /// </summary>
    private int PurgeGeneric(CancellationToken stoppingToken, bool isCompliance, DataContext context, IConfigurationRepository configRepository,
        GetDataCallback getDataCallback)
    {
        // Get Data depending od type.

        stopwatch.Restart();
        
        // isCompliance selects both the epoch and the DateTime form of the same cutoff.
        var data = getDataCallback.Invoke(stoppingToken,context, configRepository, isCompliance ? RetentionComplianceDateEpoch() : RetentionDateEpoch(), isCompliance ? RetentionComplianceDate() : RetentionDate());

        // The read time is captured before deletion, so the log can split the two phases.
        var endReadingTime = stopwatch.ElapsedMilliseconds;
        var count = data.Count;

        if (count > 0 && !stoppingToken.IsCancellationRequested)
        {
            // The batch was loaded without tracking, so RemoveRange marks these rows as Deleted
            // and one SaveChanges issues every delete of the batch.
            context.RemoveRange(data);
            context.SaveChanges();
        }



        stopwatch.Stop();
        // Delete time is total minus read time; for example, 1200 ms total with 300 ms reading
        // logs deletionTime 900.
        Logger.Log(Logger.MIdDataRet,Logger.Level.Info, $"DataRetention Purge-{getDataCallback.Method.Name}, removed {count} rows; readingTime: {endReadingTime}, deletionTime: {stopwatch.ElapsedMilliseconds - endReadingTime} totalTime: {stopwatch.ElapsedMilliseconds} => isCompliance:{isCompliance} ce:{RetentionComplianceDateEpoch()} cd:{RetentionComplianceDate()} nce:{RetentionDateEpoch()} ncd:{RetentionDate()}");
        return count;
     
    }


    #region Getting the data

    /**
     * DailyReconciliations
     */
    private static List<dynamic> GetDataDailyReconciliations(CancellationToken stoppingToken,DataContext context, IConfigurationRepository configRepository, long retentionDateEpoch, DateTime retentionDate){

        // Takes the 50 oldest rows whose CloseTime is strictly below the epoch cutoff.
        var data = context.DailyReconciliations.Where(r => r.CloseTime < retentionDateEpoch ).OrderBy(r => r.CloseTime).AsNoTracking().Take(50).ToList<dynamic>();
        return data;

    }
    
    
    /**
     * deliveries
     */
    private static List<dynamic> GetDataDeliveries(CancellationToken stoppingToken,DataContext context, IConfigurationRepository configRepository, long retentionDateEpoch, DateTime retentionDate){

        // Same 50-row, oldest-first batch on FinalTime.
        var data = context.Deliveries.Where(r => r.FinalTime < retentionDateEpoch).OrderBy(r => r.FinalTime).AsNoTracking().Take(50)
            .ToList<dynamic>();
        return data;

    }
    /**
     * HourlyReconciliations
     */
    private static List<dynamic> GetDataHourlyReconciliations(CancellationToken stoppingToken,DataContext context, IConfigurationRepository configRepository, long retentionDateEpoch, DateTime retentionDate){

        // Same batch pattern on Time against the epoch cutoff.
        var data = context.HourlyReconciliations.Where(r => r.Time < retentionDateEpoch).OrderBy(r => r.Time).AsNoTracking().Take(50).ToList<dynamic>();
        return data;

    }
    
    /**
     * Leakages
     */
    private static List<dynamic> GetDataLeakages(CancellationToken stoppingToken, DataContext context,
        IConfigurationRepository configRepository, long retentionDateEpoch, DateTime retentionDate)
    {
        List<dynamic> data = new List<dynamic>();
        List<dynamic> detailRows = new List<dynamic>();
        // Takes only 10 parents per batch because each also brings its SldLeakagesDetails rows.
        // These go into the same list, so the returned count includes them: 10 leakages with 3
        // details each gives 40.
        var leakages = context.Leakages.Where(r => r.FinalTime < retentionDateEpoch).OrderBy(r => r.FinalTime ).AsNoTracking().Take(10).ToList<object>();

        if (leakages.Count() > 0)
        {
            data.AddRange(leakages);
            foreach (var leakage in leakages)
            {
                // The cast holds because the list contains Leakages entities; this runs one detail
                // query per parent.
                var details = context.SldLeakagesDetails.Where(x => x.LeakagesId == (leakage as Leakages).Id).ToList();
                detailRows.AddRange(details);
            }
            data.AddRange(detailRows);
        }
        
        return data;
    }

    /**
     * LldAlarms
     */
    private static List<dynamic> GetDataLldAlarms(CancellationToken stoppingToken, DataContext context, IConfigurationRepository configRepository, long retentionDateEpoch, DateTime retentionDate)
    {

        // 50-row batch on MeasuredOn against the epoch cutoff.
        var data = context.LldAlarms.Where(r => r.MeasuredOn < retentionDateEpoch).OrderBy(r => r.MeasuredOn).AsNoTracking().Take(50).ToList<dynamic>();
        return data;         
    }
    
    /**
     * LldLeakages
     */
    private static List<dynamic> GetDataLldLeakages(CancellationToken stoppingToken, DataContext context, IConfigurationRepository configRepository, long retentionDateEpoch, DateTime retentionDate)
    {

        // 50-row batch on FinalTime against the epoch cutoff.
        var data = context.LldLeakages.Where(r => r.FinalTime < retentionDateEpoch).OrderBy(r => r.FinalTime).AsNoTracking().Take(50).ToList<dynamic>();
        return data;   
    }

    /**
     * Measurements
     */
    private static List<dynamic> GetDataMeasurements(CancellationToken stoppingToken, DataContext context, IConfigurationRepository configRepository, long retentionDateEpoch,
        DateTime retentionDate)
    {

        // 50-row batch on MeasuredOn against the epoch cutoff.
        var data = context.Measurements.Where(r => r.MeasuredOn < retentionDateEpoch).OrderBy(r => r.MeasuredOn).AsNoTracking().Take(50).ToList<dynamic>();
        return data;   
    }
    
    /**
     * Sales
     */
    private static List<dynamic> GetDataSales(CancellationToken stoppingToken, DataContext context, IConfigurationRepository configRepository, long retentionDateEpoch, DateTime retentionDate)
    {

        // 50-row batch on TimeB against the epoch cutoff.
        var data = context.Sales.Where(r => r.TimeB < retentionDateEpoch).OrderBy(r => r.TimeB).AsNoTracking().Take(50).ToList<dynamic>();
        return data;  

    }
    /**
     * SensorAlarms
     */
    private static List<dynamic> GetDataSensorAlarms(CancellationToken stoppingToken, DataContext context, IConfigurationRepository configRepository, long retentionDateEpoch, DateTime retentionDate)
    {

        // 50-row batch on MeasuredOn against the epoch cutoff.
        var data = context.SensorAlarms.Where(r => r.MeasuredOn < retentionDateEpoch).OrderBy(r => r.MeasuredOn).AsNoTracking().Take(50).ToList<dynamic>();
        return data;   
    }
    
    /**
     * SldLeakagesDiagnostics
     */
    private static List<dynamic> GetDataSldLeakagesDiagnostics(CancellationToken stoppingToken, DataContext context, IConfigurationRepository configRepository, long retentionDateEpoch, DateTime retentionDate)
    {

        // 50-row batch on EndTime against the epoch cutoff.
        var data = context.SldLeakagesDiag.Where(r => r.EndTime < retentionDateEpoch).OrderBy(r => r.EndTime).AsNoTracking().Take(50).ToList<dynamic>();
        return data;   
    }
    
    /**
     * Spoolers
     */
    private static List<dynamic> GetDataSpoolers(CancellationToken stoppingToken, DataContext context, IConfigurationRepository configRepository, long retentionDateEpoch, DateTime retentionDate)
    {

        // CreatedAt is compared with the DateTime cutoff rather than the epoch.
        var data = context.Spoolers.Where(r => r.CreatedAt < retentionDate).OrderBy(r => r.CreatedAt).AsNoTracking().Take(50).ToList<dynamic>();
        return data;   
    }

    /**
     * Straptables
     */
    private static List<dynamic> GetDataStraptables(CancellationToken stoppingToken, DataContext context, IConfigurationRepository configRepository, long retentionDateEpoch, DateTime retentionDate)
    {
        List<dynamic>? data = new  List<dynamic>();
        List<dynamic>? detailRows = new List<dynamic>();
        // Ids of straptables referenced by tanks are collected first so that they are never
        // deleted; .Result blocks until the repository task finishes.
        List<long>? straptablesInUse = configRepository.GetTanksAsync().Result.Select(x => x.Straptable.Id).ToList();
        // Takes two unused straptables per batch, oldest CreatedAt first, because each one adds
        // all of its detail rows.
        var  straptables = context.Straptables.Where(r => r.CreatedAt < retentionDate && !straptablesInUse.Contains(r.Id)).OrderBy(r => r.CreatedAt).AsNoTracking().Take(2).ToList();

        if (straptables.Count() > 0)
        {
            data.AddRange(straptables);
            foreach (var straptable in straptables)
            {
                var id = (straptable as Straptables)?.Id ?? 0;
                // One query per straptable collects its detail rows, which are appended after the
                // parents.
                var details = context.StraptableDetails.Where(r => r.StraptablesId == id).ToList();
                detailRows.AddRange(details);
            }
            data.AddRange(detailRows);
        }
        
        return data;   
    }
    
    /**
     * TankAlarms
     */
    private static List<dynamic> GetDataTankAlarms(CancellationToken stoppingToken, DataContext context, IConfigurationRepository configRepository, long retentionDateEpoch, DateTime retentionDate )
    {

        // 50-row batch on MeasuredOn against the epoch cutoff.
        var data = context.TankAlarms.Where(r => r.MeasuredOn < retentionDateEpoch).OrderBy(r => r.MeasuredOn).AsNoTracking().Take(50).ToList<dynamic>();
        return data;   

    }
    
    /**
     * Shifts
     */
    private static List<dynamic> GetDataShifts(CancellationToken stoppingToken, DataContext context, IConfigurationRepository configRepository, long retentionDateEpoch, DateTime retentionDate)
    {

        // 50-row batch on FinalTime against the epoch cutoff.
        var data = context.Shifts.Where(r => r.FinalTime < retentionDateEpoch).OrderBy(r => r.FinalTime).AsNoTracking().Take(50).ToList<dynamic>();
        return data;

    }
    
    
    #endregion
}
