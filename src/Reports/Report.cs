/*
 * Builds the text of notification reports (tank, sensor and LLD alarms, deliveries, leak tests,
 * shifts, stock, compliance and sensor status). It reads database rows, or live data from
 * AtgService, maps them with AutoMapper into report models and renders each one through a new
 * ReportTemplate. Create turns the filters into tank, sensor and LLD number lists, then handles
 * the requested notification types in order, appending each rendered text to the shared _printout
 * field through AddPrintout. When every type is done, TearoutPrintout wraps the collected text in
 * a header and footer before it is returned. Settings, options and the template location are
 * loaded once in the constructor and reused by every render, Subject included.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Helpers;
using Valdelio.Models;
using Valdelio.Repositories;
using Valdelio.Services;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Valdelio.Reports;

/// <summary>
/// Holds per-instance render state: cached settings, options and template location, plus the
/// _printout buffer. Create's switch matches each value of NotificationFilters.NotificationType
/// against the Type constants below. TypeSystemAlarm (1) has no case of its own, so it falls to
/// default and adds no text.
/// </summary>
public class Report
{
    // Notification types
    public const long TypeSystemAlarm = 1;
    public const long TypeTankAlarm = 2;
    public const long TypeDelivery = 3;
    public const long TypeLeakage = 4;
    public const long TypeStock = 5;
    public const long TypeShift = 6;
    public const long TypeSuddenLoss = 7;
    public const long TypeSensorAlarm = 8;
    public const long TypeLldAlarm = 9;
    public const long TypeLldLeakage = 10;
    public const long TypeLldCompliance = 11;
    public const long TypeSensorCompliance = 12;
    public const long TypeSensorStatus = 13;
    public const long TypeTankCompliance = 14;
    public const long TypeDeliveryShort = 15;

    // Notification method
    public const long MethodEmail = 1;
    /// <summary>
    /// The method value is passed to every ReportTemplate this class creates. In this class, only
    /// MethodPrint changes behaviour: the header is passed through diacritic removal.
    /// </summary>
    public const long MethodPrint = 2;

    // Level measurement types
    public const long LevelUnitMm = 0;
    /// <summary>
    /// Level units are numbered from 0 (millimetres), unlike the temperature units below, which
    /// start at 1.
    /// </summary>
    public const long LevelUnitCm = 1;
    public const long LevelUnitInch = 2;

    // Volume measurement types
    public const long VolumeUnitLitr = 0;
    /// <summary>
    /// Volume units are also numbered from 0, with litres as 0.
    /// </summary>
    public const long VolumeUnitGallon = 1;

    // Temperature measurement types
    public const long TemperatureUnitCelsius = 1;
    public const long TemperatureUnitFahrenheit = 2;

    /// <summary>
    /// Source of the database rows queried by Create: alarms, deliveries, leak tests, shifts,
    /// sensors and LLD events.
    /// </summary>
    private readonly DataContext _context;
    /// <summary>
    /// Passed to every ReportTemplate together with settings.System.Language, so texts render in
    /// the configured language.
    /// </summary>
    private readonly LanguagesContext _langContext;
    private readonly IMapper _mapper;
    /// <summary>
    /// Read only in RestoreSettings, to take its TemplateLocation.
    /// </summary>
    private readonly ReportService _reportService;
    private readonly IConfigurationRepository _configRepository;
    /// <summary>
    /// Supplies live tank measurements for stock reports and end-of-day sensor data for sensor
    /// status reports, instead of stored rows.
    /// </summary>
    private readonly AtgService _atgService;

    /// <summary>
    /// Collects rendered report texts during one Create call. Create resets it, AddPrintout appends
    /// to it, TearoutPrintout wraps it with header and footer, and Create returns it. It is an
    /// instance field, so the result of a Create call depends on no other Create on the same
    /// instance running at the same time.
    /// </summary>
    private string _printout;

    /// <summary>
    /// Loaded once by RestoreSettings and never reloaded. It supplies the render language and is
    /// attached as Settings to every report model.
    /// </summary>
    private Valdelio.Models.SettingsModel settings;

    /// <summary>
    /// Folder or path handed to every ReportTemplate. It is taken from
    /// ReportService.TemplateLocation at construction, which requires that value to be non-null.
    /// </summary>
    private string templateLocation;

    /// <summary>
    /// Configuration options loaded at construction and passed unchanged to every ReportTemplate.
    /// </summary>
    private Valdelio.Models.OptionsModel options;

    /// <summary>
    ///      return 0 - when reportType = 1
    /// </summary>
    public static long DbNotificationTypeKey(long reportType)
    {
        // Shifts the 1-based report type down by one. For example, TypeStock (5) gives 4 and
        // TypeDeliveryShort (15) gives 14.
        return reportType - 1;
    }

    /// <summary>
    /// Stores the injected services and loads the cached configuration right away. Create and
    /// Subject both read settings, templateLocation and options without loading them themselves.
    /// </summary>
    public Report(DataContext context, LanguagesContext langContext, IConfigurationRepository configRepository, IMapper mapper, AtgService atgService, ReportService reportService)
    {
        _context = context;
        _mapper = mapper;
        _reportService = reportService;
        _configRepository = configRepository;
        _atgService = atgService;
        // Starts with an empty buffer, so AddPrintout and TearoutPrintout can read its Length
        // before the first Create.
        _printout = new string("");
        _langContext = langContext;

        // Must run here. Every later render dereferences settings.System and uses templateLocation
        // and options, and no other member loads them.
        RestoreSettings();
    }

    /// <summary>
    /// Returns the configured tank count used to cap the tank list when filters.All is set. It asks
    /// the repository again instead of reading the cached settings field, and it blocks on the
    /// async call through Result.
    /// </summary>
    private int NumberOfTanks()
    {
        SettingsModel settings = _configRepository.GetSettingsAsync().Result!;
        // Narrows the stored count to int for use in the LINQ Take call.
        return (int)settings.Site.NumberOfTanks;
    }

    /// <summary>
    /// Fills the three cached fields by blocking on the async repository calls. The ! operators
    /// assume the repository returns non-null settings, options and template location.
    /// </summary>
    private void RestoreSettings()
    {
        settings = _configRepository.GetSettingsAsync().Result!;

        templateLocation = new string(_reportService.TemplateLocation!);

        options = _configRepository.GetOptionsAsync().Result!;
    }

    /// <summary>
    /// Renders every report selected by filters and joins them into one string. The string gets a
    /// header and footer when at least one report text is produced, and is empty otherwise. The
    /// method argument chooses the template variant (MethodEmail or MethodPrint);
    /// filters.NotificationMethod is only checked for being non-empty. The function awaits many
    /// database queries in turn, one per listed tank, sensor or LLD, for each requested type.
    /// </summary>
    public async Task<string> Create(NotificationFilters filters, int method)
    {
        // With no notification method selected, returns an empty string before touching _printout,
        // so no header or footer is built.
        if (filters.NotificationMethod == null || filters.NotificationMethod.Count < 1)
            return "";

        // Clears text left from an earlier Create call on this instance, so reports never carry
        // over between calls.
        _printout = new string("");

        // Tank numbers to report on. With filters.All set, these are the first NumberOfTanks()
        // tanks in ascending TankNumber order. Otherwise they are NumberList, NumberList2 and
        // Number combined in that order.
        List<long> TankList = new List<long>();

        if (filters.All)
            TankList = await _context.Tanks.OrderBy(r => r.TankNumber).Take(NumberOfTanks()).Select(t => (long)t.TankNumber).ToListAsync();
        else
        {
            // NumberList2 is dereferenced with !, so callers must provide a list, even an empty
            // one, whenever All is false.
            TankList.AddRange(filters.NumberList);
            TankList.AddRange(filters.NumberList2!);
            TankList.Add(filters.Number);
        }
        // Zero marks "no number", for example an unset filters.Number. Given NumberList [1,3],
        // NumberList2 [] and Number 0, the list [1,3,0] becomes [1,3]. Duplicates are kept, so a
        // tank given twice gets its report twice.
        TankList.RemoveAll((long t) => t == 0);

        // The same filter numbers are read as sensor numbers here. With All set, every sensor in
        // the table is taken, with no count cap or ordering.
        List<long> SensorList = new List<long>();

        if (filters.All)
            SensorList = await _context.Sensors.Select(t => (long)t.SensorNumber).ToListAsync();
        else
        {
            SensorList.AddRange(filters.NumberList);
            SensorList.AddRange(filters.NumberList2!);
            SensorList.Add(filters.Number);
        }
        SensorList.RemoveAll((long t) => t == 0);

        List<long> LldList = new List<long>();

        // The filter numbers are read a third time, now as LLD numbers. With All set, every LLD
        // row is taken.
        if (filters.All)
            LldList = await _context.Llds.Select(t => (long)t.LldNumber).ToListAsync();
        else
        {
            LldList.AddRange(filters.NumberList);
            LldList.AddRange(filters.NumberList2!);
            LldList.Add(filters.Number);
        }
        LldList.RemoveAll((long t) => t == 0);

        // The trick below works out because the last 6 digits are the number of the event
        filters.EventId = filters.EventId % 1000000;

        // Types are handled in the order the caller lists them, so the output follows that order.
        // A type listed twice is rendered twice. EventId has already been reduced to its last six
        // digits, so for example 7000123 is treated as 123.
        foreach (long notificationType in filters.NotificationType)
        {

            switch (notificationType)
            {
                // Both types read tank alarm rows. A non-zero EventId picks that single row and
                // ignores TankList. Otherwise, each listed tank contributes only its most recently
                // updated alarm, and tanks with none are skipped.
                case TypeTankAlarm: case TypeSuddenLoss:
                    {
                        List<Valdelio.Dbsch.TankAlarms> dbAlarms = new List<Valdelio.Dbsch.TankAlarms>();
                        List<Valdelio.Models.TankAlarmModel> Alarms = new List<Valdelio.Models.TankAlarmModel>();

                        if (filters.EventId != 0)
                        {
                            var dbAlarm = await _context.TankAlarms.Where(r => r.Id == filters.EventId).FirstOrDefaultAsync();
                            if (dbAlarm != null)
                                dbAlarms.Add(dbAlarm);
                        }
                        else
                        {
                            foreach (var tank in TankList)
                            {
                                var dbAlarm = await _context.TankAlarms.Where(r => r.TankNumber == tank).OrderByDescending(r => r.UpdatedAt).FirstOrDefaultAsync();
                                if (dbAlarm != null)
                                    dbAlarms.Add(dbAlarm);
                            }
                        }

                        // First mapping stage, from database entity to TankAlarmModel. The loop
                        // below maps again into the report model the template expects.
                        foreach (var alarm in dbAlarms)
                        {
                            TankAlarmModel mapped = _mapper.Map<TankAlarmModel>(alarm);
                            Alarms.Add(mapped);
                        }

                        foreach (var alarm in Alarms)
                        {
                            // A new template is built for every report. All of them share the same
                            // location, method, language and options.
                            ReportTemplate template = new ReportTemplate(templateLocation, method, _langContext, settings.System.Language, options);
                            TankAlarmReportModel mapped = _mapper.Map<TankAlarmReportModel>(alarm);

                            // Attaches the tank's configuration and the cached settings, which the
                            // template renders alongside the alarm fields.
                            TankRepositoryModel tank = await _configRepository.GetTankAsync(mapped.TankNumber);
                            TankModel tankModel = _mapper.Map<TankModel>(tank);
                            mapped.Tank = tankModel;
                            mapped.Settings = settings;

                            // The notification type decides the template: sudden loss reports use
                            // CreateSuddenLoss, while plain tank alarms use CreateAlarm.
                            string? reportText = notificationType == Report.TypeSuddenLoss ? template.CreateSuddenLoss(mapped) : template.CreateAlarm(mapped);
                            AddPrintout(reportText, method);
                        }
                    }
                    break;

                // Both types read the same delivery rows, chosen the same way as tank alarms: by
                // EventId, or else the latest delivery per listed tank.
                case TypeDelivery: case TypeDeliveryShort:
                    {
                        List<Valdelio.Dbsch.Deliveries> dbDeliveries = new List<Valdelio.Dbsch.Deliveries>();
                        List<Valdelio.Models.DeliveryModel> Deliveries = new List<Valdelio.Models.DeliveryModel>();

                        if (filters.EventId != 0)
                        {
                            var dbDelivery = await _context.Deliveries.Where(r => r.Id == filters.EventId).FirstOrDefaultAsync();
                            if (dbDelivery != null)
                                dbDeliveries.Add(dbDelivery);
                        }
                        else
                        {
                            foreach (var tank in TankList)
                            {
                                var dbDelivery = await _context.Deliveries.Where(r => r.TankNumber == tank).OrderByDescending(r => r.UpdatedAt).FirstOrDefaultAsync();
                                if (dbDelivery != null)
                                    dbDeliveries.Add(dbDelivery);
                            }
                        }

                        foreach (var delivery in dbDeliveries)
                        {
                            DeliveryModel mapped = _mapper.Map<DeliveryModel>(delivery);
                            Deliveries.Add(mapped);
                        }

                        foreach (var delivery in Deliveries)
                        {
                            ReportTemplate template = new ReportTemplate(templateLocation, method, _langContext, settings.System.Language, options);
                            DeliveryReportModel mapped = _mapper.Map<DeliveryReportModel>(delivery);

                            TankRepositoryModel tank = await _configRepository.GetTankAsync(mapped.TankNumber);
                            TankModel tankModel = _mapper.Map<TankModel>(tank);
                            mapped.Tank = tankModel;
                            mapped.Settings = settings;

                            // TypeDelivery renders the full delivery template. TypeDeliveryShort
                            // renders the short one from the same model.
                            string? reportText = notificationType == Report.TypeDelivery ? template.CreateDelivery(mapped) : template.CreateDeliveryShort(mapped);
                            AddPrintout(reportText, method);
                        }
                    }
                    break;

                // Leak tests can belong to tank groups, so the full tank configuration is loaded
                // once. It is used to resolve group membership and later to attach tank models.
                case TypeLeakage:
                    {
                        List<TankRepositoryModel> tanks = await _configRepository.GetTanksAsync();
                        List<(Valdelio.Dbsch.Leakages, Valdelio.Dbsch.SldLeakagesDetails?)> dbLeakages = new List<(Valdelio.Dbsch.Leakages, Valdelio.Dbsch.SldLeakagesDetails?)>();

                        if (filters.EventId != 0)
                        {
                            var dbLeakage = await _context.Leakages.Where(r => r.Id == filters.EventId).FirstOrDefaultAsync();
                            // If no row has the given Id, dbLeakage is null, the ?. comparison
                            // finds no tank, and firstTank becomes 0 below. Nothing is then added.
                            TankRepositoryModel? eventTank = tanks.FirstOrDefault(r => r.TankNumber == dbLeakage?.TankNumber);
                            // For a grouped tank, FirstTankInGroup gives the tank under which the
                            // group's test is searched. For a tank with no match, firstTank is 0.
                            long firstTank = eventTank == null ? 0 : TankGroupUtil.FirstTankInGroup(eventTank.TankNumber, eventTank.TankGroup, tanks);
                            if (eventTank != null && firstTank != eventTank.TankNumber)
                            {
                                // A leak test on a tank group is stored under the group's first
                                // tank, so a member's test is redirected to that tank's test of
                                // the same start before it is reported.
                                long? initialTime = dbLeakage!.InitialTime;
                                // This search can return null if the group's first tank has no
                                // test with the same InitialTime. In that case no leak report is
                                // produced for this event.
                                dbLeakage = await _context.Leakages.Where(r => r.TankNumber == firstTank && r.InitialTime == initialTime).FirstOrDefaultAsync();
                            }

                            if (dbLeakage != null)
                            {
                                // A test with AutoLeakTestType 2 is reported only together with
                                // its SldLeakagesDetails row. If that row is missing, the test is
                                // dropped. Other types are paired with null.
                                if (dbLeakage.AutoLeakTestType == 2)
                                {
                                    var dbSldLeakage = await _context.SldLeakagesDetails.Where(r => r.LeakagesId == dbLeakage.Id).FirstOrDefaultAsync();

                                    if (dbSldLeakage != null)
                                        dbLeakages.Add((dbLeakage, dbSldLeakage));
                                }
                                else
                                    dbLeakages.Add((dbLeakage, null));
                            }
                        }
                        else
                        {
                            // Without an EventId, each listed tank is resolved to the tank its
                            // group's test is stored under. Tanks missing from the configuration
                            // are skipped.
                            foreach (var tank in TankList)
                            {
                                long id = tank;
                                TankRepositoryModel? checkTank = tanks.FirstOrDefault(r => r.TankNumber == id);
                                if (checkTank == null)
                                    continue;

                                if (checkTank.TankGroup != 0)
                                {
                                    // Example: tanks 2 and 3 share a group whose first tank is 2.
                                    // For TankList [2,3], tank 2 reports itself and tank 3 is
                                    // skipped because 2 is listed. For TankList [3], tank 3 is
                                    // redirected and reports tank 2's test.
                                    id = TankGroupUtil.FirstTankInGroup(checkTank.TankNumber, checkTank.TankGroup, tanks);
                                    if (checkTank.TankNumber != id)
                                    {
                                        // we're observing a group and we're gonna skip this tank
                                        if (TankList.Contains(id))
                                            continue;
                                        checkTank = tanks.FirstOrDefault(r => r.TankNumber == id);
                                    }
                                }
                                // Only valid, non-aborted tests qualify, and the most recently
                                // updated one is taken. The EventId path above does not apply the
                                // Valid and Aborted conditions.
                                var dbLeakage = await _context.Leakages.Where(r => r.TankNumber == id && r.Valid == true && r.Aborted == false).OrderByDescending(r => r.UpdatedAt).FirstOrDefaultAsync();

                                if (dbLeakage != null)
                                {
                                    if (dbLeakage.AutoLeakTestType == 2)
                                    {
                                        var dbSldLeakage = await _context.SldLeakagesDetails.Where(r => r.LeakagesId == dbLeakage.Id).FirstOrDefaultAsync();

                                        if (dbSldLeakage != null)
                                            dbLeakages.Add((dbLeakage, dbSldLeakage));
                                    }
                                    else
                                        dbLeakages.Add((dbLeakage, null));
                                }
                            }
                        }

                        // A null Item2 marks a regular leak test, rendered with CreateLeakage. A
                        // details row marks the other kind, rendered with CreateSldLeakage from a
                        // model that merges both rows.
                        foreach (var leakage in dbLeakages)
                        {
                            if (leakage.Item2 == null)
                            {
                                LeakageModelGroups leakModelGroup = _mapper.Map<LeakageModelGroups>(leakage.Item1);
                                // Maps the tank configuration onto the same group model, after
                                // which its TankGroupIds is read below to list the group's
                                // members.
                                _mapper.Map(tanks, leakModelGroup);

                                ReportTemplate template = new ReportTemplate(templateLocation, method, _langContext, settings.System.Language, options);
                                LeakageReportModel mapped = _mapper.Map<LeakageReportModel>(leakModelGroup);

                                var currentTank = tanks.FirstOrDefault(r => r.TankNumber == leakModelGroup.TankNumber);
                                TankModel tankModel = _mapper.Map<TankModel>(currentTank);
                                // The tested tank is added first. The loop then appends the other
                                // members in TankGroupIds order and skips the tested tank, so it
                                // appears only once.
                                mapped.Tanks.Add(tankModel);

                                foreach(var tank in leakModelGroup.TankGroupIds)
                                {
                                    if(tank != leakModelGroup.TankNumber)
                                    {
                                        currentTank = tanks.FirstOrDefault(r => r.TankNumber == tank);
                                        tankModel = _mapper.Map<TankModel>(currentTank);
                                        mapped.Tanks.Add(tankModel);
                                    }
                                }

                                mapped.Settings = settings;

                                string? reportText = template.CreateLeakage(mapped);
                                AddPrintout(reportText, method);
                            }
                            else
                            {
                                // Three mappings write into one object in turn: the test row, then
                                // its details row, then the tank configuration.
                                SldLeakageModelGroups sldLeakage = _mapper.Map<SldLeakageModelGroups>(leakage.Item1);
                                _mapper.Map(leakage.Item2, sldLeakage);
                                _mapper.Map(tanks, sldLeakage);

                                ReportTemplate template = new ReportTemplate(templateLocation, method, _langContext, settings.System.Language, options);
                                SldLeakageReportModel mapped = _mapper.Map<SldLeakageReportModel>(sldLeakage);

                                var currentTank = tanks.FirstOrDefault(r => r.TankNumber == sldLeakage.TankNumber);
                                TankModel tankModel = _mapper.Map<TankModel>(currentTank);
                                // Tanks are ordered as in the regular branch: the tested tank
                                // first, then the remaining group members.
                                mapped.Tanks.Add(tankModel);

                                foreach(var tank in sldLeakage.TankGroupIds)
                                {
                                    if(tank != sldLeakage.TankNumber)
                                    {
                                        currentTank = tanks.FirstOrDefault(r => r.TankNumber == tank);
                                        tankModel = _mapper.Map<TankModel>(currentTank);
                                        mapped.Tanks.Add(tankModel);
                                    }
                                }

                                mapped.Settings = settings;

                                string? reportText = template.CreateSldLeakage(mapped);
                                AddPrintout(reportText, method);
                            }
                        }
                    }
                    break;

                // Shifts can be selected three ways, tried in order. A non-empty NumberList is
                // read as shift Ids, not tank numbers. Otherwise a non-zero EventId picks one
                // shift. Otherwise each listed tank contributes its latest shift.
                case TypeShift:
                    {
                        List<Valdelio.Dbsch.Shifts> dbShifts = new List<Valdelio.Dbsch.Shifts>();
                        List<Valdelio.Models.ShiftModel> Shifts = new List<Valdelio.Models.ShiftModel>();

                        if (filters.NumberList.Count > 0)
                        {
                            // Note that NumberList also fed TankList, SensorList and LldList
                            // above, so in a request with several types the same numbers mean
                            // shift Ids here and tank or device numbers elsewhere.
                            var list = await _context.Shifts.Where(r => filters.NumberList.Contains(r.Id)).ToListAsync();
                            if (list != null)
                                dbShifts.AddRange(list);
                        }
                        else if (filters.EventId != 0)
                        {
                            var dbShift = await _context.Shifts.Where(r => r.Id == filters.EventId).FirstOrDefaultAsync();
                            if (dbShift != null)
                                dbShifts.Add(dbShift);
                        }
                        else
                        {
                            foreach (var tank in TankList)
                            {
                                var dbShift = await _context.Shifts.Where(r => r.TankNumber == tank).OrderByDescending(r => r.UpdatedAt).FirstOrDefaultAsync();
                                if (dbShift != null)
                                    dbShifts.Add(dbShift);
                            }
                        }

                        foreach (var tank in dbShifts)
                        {
                            ShiftModel mapped = _mapper.Map<ShiftModel>(tank);
                            Shifts.Add(mapped);
                        }

                        // Each shift is rendered with its own tank's configuration, fetched by the
                        // shift's TankNumber.
                        foreach (var shift in Shifts)
                        {
                            ReportTemplate template = new ReportTemplate(templateLocation, method, _langContext, settings.System.Language, options);
                            ShiftReportModel mapped = _mapper.Map<ShiftReportModel>(shift);

                            TankRepositoryModel tank = await _configRepository.GetTankAsync(mapped.TankNumber);
                            TankModel tankModel = _mapper.Map<TankModel>(tank);
                            mapped.Tank = tankModel;
                            mapped.Settings = settings;

                            string? reportText = template.CreateShift(mapped);
                            AddPrintout(reportText, method);
                        }
                    }
                    break;

                // Stock comes from live tank data through AtgService, not from stored rows, so
                // every listed tank produces a report, even with no history.
                case TypeStock:
                    {
                        List<Valdelio.Models.MeasurementModel> dbStock = new List<Valdelio.Models.MeasurementModel>();

                        foreach (var tank in TankList.ToArray())
                        {
                            dbStock.Add(_atgService.GetTankData(tank));
                        }

                        foreach (var stock in dbStock)
                        {
                            ReportTemplate template = new ReportTemplate(templateLocation, method, _langContext, settings.System.Language, options);
                            StockReportModel mapped = _mapper.Map<StockReportModel>(stock);

                            TankRepositoryModel tank = await _configRepository.GetTankAsync(mapped.TankNumber);
                            TankModel tankModel = _mapper.Map<TankModel>(tank);
                            mapped.Tank = tankModel;
                            mapped.Settings = settings;

                            string? reportText = template.CreateStock(mapped);
                            AddPrintout(reportText, method);

                            // The full tank list is fetched again for every stock report, to find
                            // the members of the current tank's group.
                            var tanks = await _configRepository.GetTanksAsync();
                            // The group summary is added only after the tank whose GroupOrderIdx
                            // is 1. A group therefore gets one summary, and only when that tank is
                            // in TankList.
                            if (tank.GroupOrderIdx == 1)
                            {
                                TankGroupInventoryModel group = new TankGroupInventoryModel();
                                group.GroupNumber = (long)tankModel.TankGroup!;
                                // Members are every configured tank with the same TankGroup
                                // number, the current tank included.
                                group.ConnectedTanks = new List<long>(tanks.Where(t => t.TankGroup == group.GroupNumber).Select(t => t.TankNumber));
                                group.GroupDescription = tank.GroupName;

                                foreach (var tankGroup in group.ConnectedTanks)
                                {
                                    // Live data for each member is mapped in turn onto the same
                                    // group model, in ConnectedTanks order.
                                    _mapper.Map<Valdelio.Models.MeasurementModel, TankGroupInventoryModel>(_atgService.GetTankData(tankGroup), group);
                                }

                                // The group report starts from the current tank's measurement. It
                                // then receives the member tanks, the settings and the filled
                                // group model.
                                GroupStockReportModel groupStock = _mapper.Map<GroupStockReportModel>(stock);
                                groupStock.Tanks = new List<TankModel>(tanks.Where(t => t.TankGroup == group.GroupNumber).ToList());
                                groupStock.Settings = settings;
                                groupStock.Group = group;

                                string? groupReportText = template.CreateGroupStock(groupStock);
                                AddPrintout(groupReportText, method);
                            }
                        }

                    }
                    break;

                // Reads sensor alarm rows selected by EventId, or else the latest alarm per number
                // in SensorList.
                case TypeSensorAlarm:
                    {
                        List<Valdelio.Dbsch.SensorAlarms> dbAlarms = new List<Valdelio.Dbsch.SensorAlarms>();
                        List<Valdelio.Models.SensorAlarmModel> Alarms = new List<Valdelio.Models.SensorAlarmModel>();

                        if (filters.EventId != 0)
                        {
                            var dbAlarm = await _context.SensorAlarms.Where(r => r.Id == filters.EventId).FirstOrDefaultAsync();
                            if (dbAlarm != null)
                                dbAlarms.Add(dbAlarm);
                        }
                        else
                        {
                            foreach (var sensor in SensorList)
                            {
                                var dbAlarm = await _context.SensorAlarms.Where(r => r.SensorNumber == sensor).OrderByDescending(r => r.UpdatedAt).FirstOrDefaultAsync();
                                if (dbAlarm != null)
                                    dbAlarms.Add(dbAlarm);
                            }
                        }

                        foreach (var alarm in dbAlarms)
                        {
                            SensorAlarmModel mapped = _mapper.Map<SensorAlarmModel>(alarm);
                            Alarms.Add(mapped);
                        }

                        foreach (var alarm in Alarms)
                        {
                            ReportTemplate template = new ReportTemplate(templateLocation, method, _langContext, settings.System.Language, options);
                            SensorAlarmReportModel mapped = _mapper.Map<SensorAlarmReportModel>(alarm);

                            // The sensor's current configuration is looked up by SensorNumber. An
                            // alarm whose sensor is no longer in the table is skipped, with no
                            // output.
                            var sensor = await _context.Sensors.Where(t => t.SensorNumber == mapped.SensorNumber).FirstOrDefaultAsync();
                            if (sensor != null)
                            {
                                SensorModel sensorModel = _mapper.Map<SensorModel>(sensor);
                                mapped.Sensor = sensorModel;
                                mapped.Settings = settings;

                                string? reportText = template.CreateSensorAlarm(mapped);
                                AddPrintout(reportText, method);
                            }
                        }
                    }
                    break;

                // Reads LLD alarm rows: one by EventId, or else the latest per LLD in LldList.
                // Each gets the LLD configuration from the repository.
                case TypeLldAlarm:
                    {
                        List<Valdelio.Dbsch.LldAlarms> dbAlarms = new List<Valdelio.Dbsch.LldAlarms>();
                        List<Valdelio.Models.LldAlarmModel> Alarms = new List<Valdelio.Models.LldAlarmModel>();

                        if (filters.EventId != 0)
                        {
                            var dbAlarm = await _context.LldAlarms.Where(r => r.Id == filters.EventId).FirstOrDefaultAsync();
                            if (dbAlarm != null)
                                dbAlarms.Add(dbAlarm);
                        }
                        else
                        {
                            foreach (var lld in LldList)
                            {
                                var dbAlarm = await _context.LldAlarms.Where(r => r.LldNumber == lld).OrderByDescending(r => r.UpdatedAt).FirstOrDefaultAsync();
                                if (dbAlarm != null)
                                    dbAlarms.Add(dbAlarm);
                            }
                        }

                        foreach (var alarm in dbAlarms)
                        {
                            LldAlarmModel mapped = _mapper.Map<LldAlarmModel>(alarm);
                            Alarms.Add(mapped);
                        }

                        foreach (var alarm in Alarms)
                        {
                            ReportTemplate template = new ReportTemplate(templateLocation, method, _langContext, settings.System.Language, options);
                            LldAlarmReportModel mapped = _mapper.Map<LldAlarmReportModel>(alarm);

                            LldRepositoryModel lld = await _configRepository.GetLldAsync(mapped.LldNumber);
                            LldModel lldModel = _mapper.Map<LldModel>(lld);
                            mapped.Lld = lldModel;
                            mapped.Settings = settings;

                            string? reportText = template.CreateLldAlarm(mapped);
                            AddPrintout(reportText, method);
                        }
                    }
                    break;

                case TypeLldLeakage:
                    {
                        List<Valdelio.Dbsch.LldLeakages> dbLeakages = new List<Valdelio.Dbsch.LldLeakages>();
                        List<Valdelio.Models.LldLeakageModel> Leakages = new List<Valdelio.Models.LldLeakageModel>();

                        if (filters.EventId != 0)
                        {
                            var dbLeakage = await _context.LldLeakages.Where(r => r.Id == filters.EventId).FirstOrDefaultAsync();
                            if (dbLeakage != null)
                                dbLeakages.Add(dbLeakage);
                        }
                        else
                        {
                            foreach (var lld in LldList)
                            {
                                // In the per-LLD search, rows with Result 4 are passed over and
                                // the latest other result is taken. The EventId path above has no
                                // such condition.
                                var dbLeakage = await _context.LldLeakages.Where(r => r.LldNumber == lld && r.Result != 4).OrderByDescending(r => r.UpdatedAt).FirstOrDefaultAsync();
                                if (dbLeakage != null)
                                    dbLeakages.Add(dbLeakage);
                            }
                        }

                        foreach (var leakage in dbLeakages)
                        {
                            LldLeakageModel mapped = _mapper.Map<LldLeakageModel>(leakage);
                            Leakages.Add(mapped);
                        }

                        foreach (var leakage in Leakages)
                        {
                            ReportTemplate template = new ReportTemplate(templateLocation, method, _langContext, settings.System.Language, options);
                            LldLeakageReportModel mapped = _mapper.Map<LldLeakageReportModel>(leakage);

                            // LldNumber is nullable on this model and is dereferenced with Value,
                            // so each mapped leak row must carry an LLD number.
                            LldRepositoryModel lld = await _configRepository.GetLldAsync(mapped.LldNumber!.Value);
                            LldModel lldModel = _mapper.Map<LldModel>(lld);
                            mapped.Lld = lldModel;
                            mapped.Settings = settings;

                            string? reportText = template.CreateLldLeakage(mapped);
                            AddPrintout(reportText, method);
                        }
                    }
                    break;

                // Compliance is computed, not read, by ComplianceReports for each listed LLD.
                // Devices for which it returns null are skipped.
                case TypeLldCompliance:
                    {
                        List<Valdelio.Models.LldComplianceModel> compliances = new List<Valdelio.Models.LldComplianceModel>();

                        UnixTimestampFilter filter = new UnixTimestampFilter();
                        // The window starts at local midnight at the start of the day 600 days
                        // back, and ends at the current instant. Both ends are Unix seconds.
                        filter.FromDay = new DateTimeOffset(new DateTimeOffset(DateTime.Now).AddDays(-600).Date).ToUnixTimeSeconds();
                        filter.ToDay = new DateTimeOffset(DateTime.Now).ToUnixTimeSeconds();
                        // Passed unchanged into the compliance query, as in the other two
                        // compliance cases below.
                        filter.TimeZoneOffset = 25;

                        ComplianceReports reports = new ComplianceReports();

                        foreach (var lld in LldList)
                        {
                            LldComplianceModel? compliance = await reports.LldComplianceReport(_context, lld, filter);

                            if (compliance != null)
                            {
                                compliances.Add(compliance);
                            }
                        }

                        foreach (var compliance in compliances)
                        {
                            ReportTemplate template = new ReportTemplate(templateLocation, method, _langContext, settings.System.Language, options);
                            LldComplianceReportModel mapped = _mapper.Map<LldComplianceReportModel>(compliance);

                            LldRepositoryModel lld = await _configRepository.GetLldAsync(mapped.LldNumber);
                            LldModel lldModel = _mapper.Map<LldModel>(lld);
                            mapped.Lld = lldModel;
                            mapped.Settings = settings;

                            string? reportText = template.CreateLldCompliance(mapped);
                            AddPrintout(reportText, method);
                        }
                    }
                    break;

                // Uses the same 600-day window as LLD compliance, computed for each number in
                // SensorList.
                case TypeSensorCompliance:
                    {
                        List<Valdelio.Models.SensorComplianceModel> compliances = new List<Valdelio.Models.SensorComplianceModel>();

                        UnixTimestampFilter filter = new UnixTimestampFilter();
                        filter.FromDay = new DateTimeOffset(new DateTimeOffset(DateTime.Now).AddDays(-600).Date).ToUnixTimeSeconds();
                        filter.ToDay = new DateTimeOffset(DateTime.Now).ToUnixTimeSeconds();
                        filter.TimeZoneOffset = 25;

                        ComplianceReports reports = new ComplianceReports();

                        foreach (var sensor in SensorList)
                        {
                            SensorComplianceModel? compliance = await reports.SensorComplianceReport(_context, sensor, filter);

                            if (compliance != null)
                            {
                                compliances.Add(compliance);
                            }
                        }

                        foreach (var compliance in compliances)
                        {
                            ReportTemplate template = new ReportTemplate(templateLocation, method, _langContext, settings.System.Language, options);
                            SensorComplianceReportModel mapped = _mapper.Map<SensorComplianceReportModel>(compliance);

                            // As with sensor alarms, a compliance result whose sensor row no
                            // longer exists produces no report.
                            var sensor = await _context.Sensors.Where(t => t.SensorNumber == mapped.SensorNumber).FirstOrDefaultAsync();
                            if (sensor != null)
                            {
                                SensorModel sensorModel = _mapper.Map<SensorModel>(sensor);
                                mapped.Sensor = sensorModel;
                                mapped.Settings = settings;

                                string? reportText = template.CreateSensorCompliance(mapped);
                                AddPrintout(reportText, method);
                            }
                        }
                    }
                    break;

                // Tank compliance is computed for each listed tank. Group members are collapsed
                // onto their group's first tank the same way as for leak tests, so one group
                // produces one report.
                case TypeTankCompliance:
                    {
                        var tanks = await _configRepository.GetTanksAsync();

                        UnixTimestampFilter filter = new UnixTimestampFilter();
                        filter.FromDay = new DateTimeOffset(new DateTimeOffset(DateTime.Now).AddDays(-600).Date).ToUnixTimeSeconds();
                        filter.ToDay = new DateTimeOffset(DateTime.Now).ToUnixTimeSeconds();
                        filter.TimeZoneOffset = 25;

                        ComplianceReports reports = new ComplianceReports();

                        foreach (var tank in TankList)
                        {
                            long id = tank;
                            var giTank = tanks.FirstOrDefault(r => r.TankNumber == id);
                            if (giTank == null)
                                continue;

                            if (giTank.TankGroup != 0)
                            {
                                id = TankGroupUtil.FirstTankInGroup(giTank.TankNumber, giTank.TankGroup, tanks);
                                // When the tank is not its group's first, it is skipped if the
                                // first tank is also listed. Otherwise the report is built for the
                                // first tank, and giTank now refers to that tank.
                                if (id != tank)
                                {
                                    // we're observing a group and we're gonna skip this tank
                                    if (TankList.Contains(id))
                                        continue;
                                    giTank = tanks.FirstOrDefault(r => r.TankNumber == id);
                                }
                            }

                            // The compliance query runs for the group's first tank, or for the
                            // tank itself when it is ungrouped.
                            TankComplianceModel? compliance = await reports.TankComplianceReport(_context, id, filter);

                            if (compliance != null)
                            {
                                compliance.TankGroup = giTank.TankGroup;
                                compliance.TankGroupName = giTank.GroupName;
                                // Ungrouped tanks get an empty id array. Grouped tanks get every
                                // configured member with the same group number, the first tank
                                // included.
                                compliance.TankGroupIds = giTank.TankGroup == 0 ? new List<long>().ToArray() : tanks.Where(t => t.TankGroup == giTank.TankGroup).Select(t => t.TankNumber).ToArray();

                                ReportTemplate template = new ReportTemplate(templateLocation, method, _langContext, settings.System.Language, options);
                                TankComplianceReportModel mapped = _mapper.Map<TankComplianceReportModel>(compliance);

                                TankModel tankModel = _mapper.Map<TankModel>(giTank);
                                // The reported tank is added first. The loop below appends the
                                // other members and skips the reported tank's number.
                                mapped.Tanks.Add(tankModel);

                                foreach(var idInGroup in compliance.TankGroupIds)
                                {
                                    if(idInGroup != compliance.TankNumber)
                                    {
                                        var currentTank = tanks.FirstOrDefault(r => r.TankNumber == idInGroup);
                                        tankModel = _mapper.Map<TankModel>(currentTank);
                                        mapped.Tanks.Add(tankModel);
                                    }
                                }

                                mapped.Settings = settings;

                                string? reportText = template.CreateTankCompliance(mapped);
                                AddPrintout(reportText, method);
                            }
                        }
                    }
                    break;

                // Builds a single combined report for all sensors in SensorList, not one report
                // per sensor. If no listed sensor exists, the template is still rendered with an
                // empty Sensors list.
                case TypeSensorStatus:
                    {
                        List<Valdelio.Dbsch.Sensors>  dbSensors = new List<Valdelio.Dbsch.Sensors>();
                        SensorEodReportModel reportModel = new SensorEodReportModel();

                        foreach (var sensor in SensorList)
                        {
                            var dbSensor = await _context.Sensors.Where(r => r.SensorNumber == sensor).FirstOrDefaultAsync();
                            if (dbSensor != null)
                                dbSensors.Add(dbSensor);
                        }

                        foreach (var sensor in dbSensors)
                        {
                            // Live end-of-day data is requested by the sensor's database Id, not
                            // by its SensorNumber.
                            SensorEodReportDetailModel model = _atgService.GetSensorEodData(sensor.Id);
                            // The database row is mapped to a config model, then to a status
                            // model. The status fields are then copied onto the end-of-day detail
                            // before it joins the list.
                            SensorStatusModel sensorModel = _mapper.Map<SensorStatusModel>(_mapper.Map<SensorConfigModel>(sensor));
                            _mapper.Map(sensorModel, model);
                            reportModel.Sensors.Add(model);
                        }

                        ReportTemplate template = new ReportTemplate(templateLocation, method, _langContext, settings.System.Language, options);
                        SensorsStatusReportModel mapped = _mapper.Map<SensorsStatusReportModel>(reportModel);
                        mapped.Settings = settings;

                        string? reportText = template.CreateSensorStatus(mapped);
                        AddPrintout(reportText, method);
                    }
                    break;

                // TypeSystemAlarm and any value without a case add no text.
                default:
                    break;
            }
        }

        // Header and footer are added once around all collected reports, and only if at least one
        // report text was produced.
        TearoutPrintout(method);

        return _printout;
    }

    /// <summary>
    /// Renders the email subject from the cached settings and the full list of requested types. It
    /// always uses the email template variant, whatever method Create was called with.
    /// </summary>
    public string Subject(NotificationFilters filters)
    {
        ReportTemplate template = new ReportTemplate(templateLocation, (int)MethodEmail, _langContext, settings.System.Language, options);
        CommonReportModel mapped = _mapper.Map<CommonReportModel>(settings);

        return template.CreateSubject(mapped, filters.NotificationType);
    }

    /// <summary>
    /// Appends one rendered report. Null or empty texts are ignored, so a template that returns
    /// nothing leaves no blank line. Texts after the first are preceded by a newline: adding "A"
    /// and then "B" gives "A\nB".
    /// </summary>
    private void AddPrintout(string reportText, int method)
    {
        if (reportText == null || reportText.Length < 1)
            return;

        if (_printout.Length > 0)
            _printout += "\n";
        _printout += reportText;
    }

    /// <summary>
    /// Wraps the collected reports with the header and footer rendered from the cached settings. It
    /// does nothing when no report text was added, so Create then returns an empty string.
    /// </summary>
    private void TearoutPrintout(int method)
    {
        if (_printout.Length > 0)
        {
            ReportTemplate template = new ReportTemplate(templateLocation, method, _langContext, settings.System.Language, options);
            CommonReportModel mapped = _mapper.Map<CommonReportModel>(settings);
            string header = template.CreateHeader(mapped);
            string footer = template.CreateFooter(mapped);

            // For printed output, only the header is passed through RemoveDiacritics. The report
            // texts and the footer are left as rendered.
            if (method == MethodPrint)
            {
                UnicodeToLatin converter = new UnicodeToLatin();
                header = converter.RemoveDiacritics(header);
            }

            // Header, body and footer are joined with no separator, so any line breaks between
            // them must come from the templates.
            _printout = header + _printout + footer;
        }
    }
}
