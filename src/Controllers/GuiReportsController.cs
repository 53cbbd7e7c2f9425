/*
 * ASP.NET Core API controller whose POST endpoints under gui/v1 return report data: level
 * measurements, tank, sensor and line alarms, deliveries, leak tests, sales, shifts,
 * reconciliations and compliance summaries. Most handlers follow one path: build a
 * UnixTimestampFilter from the request, query one DataContext table ordered newest first, filter
 * by time, cap the row count, and map the rows to models with AutoMapper. Where a filter uses a
 * conditional on All, All true spans every unit and All false keeps only rows whose unit matches
 * the requested number. Compliance endpoints instead loop over units and delegate each one to
 * ComplianceReports.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Helpers;
using Valdelio.Models;
using Valdelio.Repositories;
using Valdelio.Services;
using Valdelio.Results;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace Valdelio.Controllers
{
    [ApiController]
    [Route("gui/v1")]
    [CustomAuthorizeApi]
    public class GuiReportsController : ControllerBase
    {
        /// <summary>
        /// Each handler issues one query at a time on this context; the compliance loops await each
        /// report before starting the next because an EF Core DbContext does not allow concurrent
        /// operations.
        /// </summary>
        private readonly DataContext _context;
        private readonly IMapper _mapper;
        /// <summary>
        /// Used only by StopShift.
        /// </summary>
        private readonly AtgService _atgService;
        /// <summary>
        /// Used only by the compliance endpoints, to list every line or tank when All is set.
        /// </summary>
        private readonly IConfigurationRepository _configRepository;

        public GuiReportsController(DataContext context, IMapper mapper, AtgService atgService, IConfigurationRepository configRepository)
        {
            _context = context;
            _mapper = mapper;
            _atgService = atgService;
            _configRepository = configRepository;
        }

        [HttpPost("report_history")]
        public async Task<ActionResult<IEnumerable<MeasurementModel>>> ReportHistory(ReportFilters reportFilters)
        {
            // Convert fills FromDay and ToDay from the request; they are compared with the
            // MeasuredOn column as Unix seconds, matching the values assigned in the Type 0
            // branch.
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            int maxData = 1500;
            // Type 0 ignores the requested dates and uses a window of now plus or minus 7200
            // seconds, with a smaller cap. For example, now = 1,000,000 gives FromDay 992,800,
            // ToDay 1,007,200 and at most 600 rows instead of 1500.
            if (reportFilters.Type == 0)
            {
                var unixTimestamp = DateTimeOffset.Now.ToUnixTimeSeconds();
                Filter.FromDay = unixTimestamp - 2 * 60 * 60;
                Filter.ToDay = unixTimestamp + 2 * 60 * 60;
                maxData = 600;
            }
            // The descending sort comes before Take, so when more rows match than maxData, the
            // newest ones are kept. The conditional inside Where is translated by EF Core, so All
            // is evaluated as part of the query and Number is ignored when All is true.
            List<Measurements>? dbMeasurements = await _context.Measurements.OrderByDescending(r => r.MeasuredOn).Where(r => reportFilters.All ? r.MeasuredOn >= Filter.FromDay && r.MeasuredOn <= Filter.ToDay : r.TankNumber == reportFilters.Number && r.MeasuredOn >= Filter.FromDay && r.MeasuredOn <= Filter.ToDay).AsNoTracking().Take(maxData).ToListAsync();

            List<MeasurementModel> measurements = this._mapper.Map<List<MeasurementModel>>(dbMeasurements);

            return measurements;
        }

        [HttpPost("report_alarms")]
        public async Task<ActionResult<IEnumerable<TankAlarmModel>>> ReportAlarms(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            // Tank alarms are served only when Type is 0; any other value gets a 404 with an error
            // body instead of an empty list.
            if (reportFilters.Type == 0)
            {
                // Rows are filtered by MeasuredOn but sorted by UpdatedAt, so the 1000-row cap
                // keeps the most recently updated alarms inside the measured window.
                List<TankAlarms>? dbAlarms = await _context.TankAlarms.OrderByDescending(r => r.UpdatedAt).Where(r => reportFilters.All ? r.MeasuredOn >= Filter.FromDay && r.MeasuredOn <= Filter.ToDay : r.TankNumber == reportFilters.Number && r.MeasuredOn >= Filter.FromDay && r.MeasuredOn <= Filter.ToDay).AsNoTracking().Take(1000).ToListAsync();

                List<TankAlarmModel>? alarms = this._mapper.Map<List<TankAlarmModel>>(dbAlarms ?? new List<TankAlarms>());

                return alarms;
            }

            return NotFound(new ErrorModel<string>("Invalid alarm type"));
        }

        [HttpPost("report_sensor_alarms")]
        public async Task<ActionResult<IEnumerable<SensorAlarmHistoryModel>>> SensorReportAlarms(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            // This endpoint answers only Type 1; other values return 404.
            if (reportFilters.Type == 1)
            {
                List<SensorAlarms>? dbAlarms = await _context.SensorAlarms.OrderByDescending(r => r.UpdatedAt).Where(r => reportFilters.All ? r.MeasuredOn >= Filter.FromDay && r.MeasuredOn <= Filter.ToDay : r.SensorNumber == reportFilters.Number && r.MeasuredOn >= Filter.FromDay && r.MeasuredOn <= Filter.ToDay).AsNoTracking().Take(1000).ToListAsync();

                List<SensorAlarmHistoryModel>? alarms = this._mapper.Map<List<SensorAlarmHistoryModel>>(dbAlarms ?? new List<SensorAlarms>());

                // The whole Sensors table is loaded once and then matched in memory, rather than
                // queried once per alarm.
                List<Sensors> dbSensors = await _context.Sensors.ToListAsync();
                List<SensorModel> sensors = _mapper.Map<List<SensorModel>>(dbSensors);
                foreach (var alarm in alarms)
                {
                    // Copies the first sensor whose SensorNumber equals the alarm's onto the alarm
                    // model in place. Any later sensors with the same number are ignored.
                    _mapper.Map(sensors.Where(s => s.SensorNumber == alarm.SensorNumber).FirstOrDefault(), alarm);
                }

                return alarms;
            }

            return NotFound(new ErrorModel<string>("Invalid alarm type"));
        }

        [HttpPost("report_deliveries")]
        public async Task<ActionResult<IEnumerable<Deliveries>>> ReportDeliveries(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            // Delivery entities are returned as stored, without mapping. Both filtering and
            // ordering use FinalTime.
            List<Deliveries>? deliveries = await _context.Deliveries.OrderByDescending(r => r.FinalTime).Where(r => reportFilters.All ? r.FinalTime >= Filter.FromDay && r.FinalTime <= Filter.ToDay : r.TankNumber == reportFilters.Number && r.FinalTime >= Filter.FromDay && r.FinalTime <= Filter.ToDay).AsNoTracking().Take(1000).ToListAsync();

            return deliveries ?? new List<Deliveries>();
        }

        [HttpPost("report_leakages")]
        public async Task<ActionResult<IEnumerable<Leakages>>> ReportLeakages(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            // Only finished tests marked Valid or Aborted are returned. Null flags count as false:
            // Valid null with Aborted true is kept, but both null is dropped.
            List<Leakages>? leakages = await _context.Leakages.OrderByDescending(r => r.FinalTime).Where(r => reportFilters.All ? r.FinalTime >= Filter.FromDay && r.FinalTime <= Filter.ToDay && ((r.Valid ?? false) == true || (r.Aborted ?? false) == true) : r.TankNumber == reportFilters.Number && r.FinalTime >= Filter.FromDay && r.FinalTime <= Filter.ToDay && ((r.Valid ?? false) == true || (r.Aborted ?? false) == true)).AsNoTracking().Take(1000).ToListAsync();

            return leakages ?? new List<Leakages>();
        }

        [HttpPost("report_sld_leakages")]
        public async Task<ActionResult<IEnumerable<SldLeakageModel>>> SldReportLeakages(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            // Adds AutoLeakTestType == 2 to the leak filter used by ReportLeakages, with null
            // treated as 0 and therefore excluded. Take placed before AsNoTracking yields the same
            // query.
            List<Leakages> dbLeakages = await _context.Leakages.OrderByDescending(r => r.FinalTime).Where(r => reportFilters.All ? r.FinalTime >= Filter.FromDay && r.FinalTime <= Filter.ToDay && (r.AutoLeakTestType ?? 0) == 2 && ((r.Valid ?? false) == true || (r.Aborted ?? false) == true) : r.TankNumber == reportFilters.Number && r.FinalTime >= Filter.FromDay && r.FinalTime <= Filter.ToDay && (r.AutoLeakTestType ?? 0) == 2 && ((r.Valid ?? false) == true || (r.Aborted ?? false) == true)).Take(1000).AsNoTracking().ToListAsync();
            // Ids are widened to long? so the Contains test matches the nullable LeakagesId column
            // it is compared with.
            var leakageIds = dbLeakages.Select(l => (long?)l.Id).ToList();
            // Detail rows are fetched only for the tests just loaded. If one test has several
            // detail rows, the join below yields one entry per detail row, so that test appears
            // more than once in the result.
            var sldLeakages = await _context.SldLeakagesDetails.Where(r => leakageIds.Contains(r.LeakagesId)).OrderByDescending(r => r.Id).AsNoTracking().Take(1000).ToListAsync();
            // Left join: every leak test row is kept even without a detail row, in which case
            // dbSldDetail is null. Only detail rows that belong to the loaded tests are fetched.
            var leakages = (from dbLeakage in dbLeakages
                            join dbSldDetail in sldLeakages
                            on dbLeakage.Id equals dbSldDetail.LeakagesId into grouping
                            from dbSldDetail in grouping.DefaultIfEmpty()
                            select new { dbLeakage, dbSldDetail }).ToList();

            List<SldLeakageModel> sldLeakage = new();
            foreach (var l in leakages)
            {
                var dbLeak = l.dbLeakage as Leakages;
                var dbSldDetail = l.dbSldDetail as SldLeakagesDetails;
                // The leak test is mapped first and the detail row is then mapped onto the same
                // model. Whatever the second mapping writes is therefore applied after, and over,
                // the leak test values.
                var map = _mapper.Map<SldLeakageModel>(dbLeak);
                _mapper.Map(dbSldDetail, map);
                if (map != null)
                    sldLeakage.Add(map);
            }

            return sldLeakage;
        }


        [HttpPost("report_sales")]
        public async Task<ActionResult<IEnumerable<SaleModel>>> ReportSales(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            // Sales ignore All and Number: every sale whose TimeB falls in the window is returned,
            // newest first, up to 1500 rows.
            List<Sales>? dbSales = await _context.Sales.OrderByDescending(r => r.TimeB).Where(r => r.TimeB >= Filter.FromDay && r.TimeB <= Filter.ToDay).AsNoTracking().Take(1500).ToListAsync();

            List<SaleModel>? sales = this._mapper.Map<List<SaleModel>>(dbSales ?? new List<Sales>());

            return sales;
        }

        [HttpPost("shift_stop")]
        public ActionResult StopShift()
        {
            // Runs synchronously; the success reply is sent as soon as StopShift returns, and an
            // exception from it is not caught here.
            this._atgService.StopShift();
            return Ok(new SuccessModel<string>("Shift end requested"));
        }

        [HttpPost("report_shifts")]
        public async Task<ActionResult<IEnumerable<Shifts>>> ReportShifts(ReportFilters reportFilters)
        {
            // The dates are parsed with the current culture. A missing or unparsable string throws
            // here instead of producing a 404.
            DateTime fromDay = DateTime.Parse(reportFilters.FromDay);
            DateTime toDay = DateTime.Parse(reportFilters.ToDay);
            // SpecifyKind only labels the parsed value as UTC and does not shift it, so the date
            // is read as a UTC calendar day.
            fromDay = DateTime.SpecifyKind(fromDay, DateTimeKind.Utc);
            toDay = DateTime.SpecifyKind(toDay, DateTimeKind.Utc);
            var unixTimestampFrom = ((DateTimeOffset)fromDay).ToUnixTimeSeconds();
            // Extends the upper bound to the last second of the ToDay day, making the whole day
            // inclusive. For example, a ToDay at Unix 86,400 gives an upper bound of 86,400 +
            // 86,399 = 172,799.
            var unixTimestampTo = ((DateTimeOffset)toDay).ToUnixTimeSeconds() + 86400 - 1;

            var shifts = await _context.Shifts.OrderByDescending(r => r.FinalTime).Where(r => reportFilters.All ? r.FinalTime >= unixTimestampFrom && r.FinalTime <= unixTimestampTo : r.TankNumber == reportFilters.Number && r.FinalTime >= unixTimestampFrom && r.FinalTime <= unixTimestampTo).AsNoTracking().Take(1000).ToListAsync();


            return shifts ?? new List<Shifts>();
        }

        [HttpPost("report_reconciliation")]
        public async Task<ActionResult<ReconciliationRangeModel>> ReportReconciliation(ReportReconciliationFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);
            // ReportType 0 is hourly, 1 is daily and 2 is monthly. Any other value falls out of
            // the switch to the 404 at the end.
            switch (reportFilters.ReportType)
            {
                //Hourly
                case 0:
                    // Reconciliations select the tank by TankId, not by Number as the other
                    // reports do.
                    List<HourlyReconciliations>? hrdb = await _context.HourlyReconciliations.OrderByDescending(r => r.Time).Where(r => reportFilters.All ? r.Time >= Filter.FromDay && r.Time <= Filter.ToDay : r.TankNumber == reportFilters.TankId && r.Time >= Filter.FromDay && r.Time <= Filter.ToDay).AsNoTracking().Take(1000).ToListAsync();

                    ReconciliationHourlyRangeModel? hourlyRange = new()
                    {
                        TankId = reportFilters.TankId,
                        Reports = _mapper.Map<List<HourlyReconciliationModel>>(hrdb)
                    };
                    // The reports are sorted newest first, so the last entry gives the earliest
                    // Time and the first gives the latest. With an empty list both range times are
                    // left unset.
                    if (hourlyRange.Reports.Count > 0)
                    {
                        hourlyRange.InitialTime = hourlyRange.Reports[^1].Time;
                        hourlyRange.FinalTime = hourlyRange.Reports[0].Time;
                    }
                    return hourlyRange;

                //Daily
                case 1:
                    // A day is kept when its OpenTime is in the window, its CloseTime is in the
                    // window, or it spans the whole window. Example with window 100..200: open 150
                    // close 300 passes the first test, open 50 close 150 the second, open 50 close
                    // 250 the third. && binds tighter than ||, so each pair is one test. This
                    // query has no row cap.
                    List<DailyReconciliations>? dsdb = await _context.DailyReconciliations.OrderByDescending(r => r.CloseTime).Where(r => reportFilters.All ? r.OpenTime >= Filter.FromDay && r.OpenTime <= Filter.ToDay || r.CloseTime >= Filter.FromDay && r.CloseTime <= Filter.ToDay || r.OpenTime < Filter.FromDay && r.CloseTime > Filter.ToDay : r.TankNumber == reportFilters.TankId && (r.OpenTime >= Filter.FromDay && r.OpenTime <= Filter.ToDay || r.CloseTime >= Filter.FromDay && r.CloseTime <= Filter.ToDay || r.OpenTime < Filter.FromDay && r.CloseTime > Filter.ToDay)).AsNoTracking().ToListAsync();

                    ReconciliationDailyRangeModel? dailyRange = new()
                    {
                        TankId = reportFilters.TankId,
                        Reports = _mapper.Map<List<DailyReconciliationModel>>(dsdb)
                    };
                    if (dailyRange.Reports.Count > 0)
                    {
                        // Rows are sorted by CloseTime descending, so InitialDate comes from the
                        // row with the earliest close and FinalDate from the row with the latest
                        // close.
                        dailyRange.InitialDate = dailyRange.Reports[^1].OpenTime;
                        dailyRange.FinalDate = dailyRange.Reports[0].CloseTime;
                    }
                    return dailyRange;

                //Monthly
                case 2:
                    // A monthly summary is built for a single tank only, so an All request or a
                    // TankId of 0 is rejected.
                    if (reportFilters.All || reportFilters.TankId == 0)
                    {
                        return NotFound(new ErrorModel<string>("Invalid tank number"));
                    }
                    List<DailyReconciliations>? dailyReconciliations = await _context.DailyReconciliations.OrderByDescending(r => r.CloseTime).Where(r => r.TankNumber == reportFilters.TankId && (r.OpenTime >= Filter.FromDay && r.OpenTime <= Filter.ToDay || r.CloseTime >= Filter.FromDay && r.CloseTime <= Filter.ToDay || r.OpenTime < Filter.FromDay && r.CloseTime > Filter.ToDay)).AsNoTracking().ToListAsync();
                    List<DailyReconciliationModel> ds = _mapper.Map<List<DailyReconciliationModel>>(dailyReconciliations);
                    // AutoMapper turns the whole list of daily models into a single summary model.
                    // TankId is then set from the request.
                    PetroleumReconciliationModel monthlyRange = _mapper.Map<PetroleumReconciliationModel>(ds);
                    monthlyRange.TankId = reportFilters.TankId;
                    return monthlyRange;
            }
            return NotFound(new ErrorModel<string>("Invalid reconciliation request"));
        }

        [HttpPost("report_lld_leakages")]
        public async Task<ActionResult<IEnumerable<LldLeakages>>> ReportLldLeakages(ReportFilters reportFilters)
        {
            // Uses the same UTC day-boundary parsing as ReportShifts: the upper bound is the last
            // second of the ToDay day.
            DateTime fromDay = DateTime.Parse(reportFilters.FromDay);
            DateTime toDay = DateTime.Parse(reportFilters.ToDay);
            fromDay = DateTime.SpecifyKind(fromDay, DateTimeKind.Utc);
            toDay = DateTime.SpecifyKind(toDay, DateTimeKind.Utc);
            var unixTimestampFrom = ((DateTimeOffset)fromDay).ToUnixTimeSeconds();
            var unixTimestampTo = ((DateTimeOffset)toDay).ToUnixTimeSeconds() + 86400 - 1;

            List<LldLeakages>? leakages = await _context.LldLeakages.OrderByDescending(r => r.FinalTime).Where(r => reportFilters.All ? r.FinalTime >= unixTimestampFrom && r.FinalTime <= unixTimestampTo : r.LldNumber == reportFilters.Number && r.FinalTime >= unixTimestampFrom && r.FinalTime <= unixTimestampTo).Take(1000).AsNoTracking().ToListAsync();

            return leakages ?? new List<LldLeakages>();
        }

        [HttpPost("report_lld_alarms")]
        public async Task<ActionResult<IEnumerable<LldAlarmModel>>> ReportLldAlarms(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            // LLD alarms are served only for Type 4; other values return 404.
            if (reportFilters.Type == 4)
            {
                List<LldAlarms>? dbAlarms = await _context.LldAlarms.OrderByDescending(r => r.UpdatedAt).Where(r => reportFilters.All ? r.MeasuredOn >= Filter.FromDay && r.MeasuredOn <= Filter.ToDay : r.LldNumber == reportFilters.Number && r.MeasuredOn >= Filter.FromDay && r.MeasuredOn <= Filter.ToDay).Take(1000).AsNoTracking().ToListAsync();

                List<LldAlarmModel>? alarms = this._mapper.Map<List<LldAlarmModel>>(dbAlarms ?? new List<LldAlarms>());

                return alarms;
            }

            return NotFound(new ErrorModel<string>("Invalid lld alarm type"));
        }


        [HttpPost("report_lld_compliance")]
        public async Task<ActionResult<IEnumerable<LldComplianceModel>>> ReportLldCompliance(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            // ConvertCompliance sets the window for compliance reports. A FromDay of 0 afterwards,
            // or a single-unit request with Number 0, is rejected before any query runs.
            Filter.ConvertCompliance(reportFilters);
            if (Filter.FromDay == 0 || (!reportFilters.All && reportFilters.Number == 0))
            {
                return NotFound(new ErrorModel<string>("Invalid line compliance request"));
            }

            List<LldComplianceModel> lldCompliances = new();

            ComplianceReports compliance = new();

            if (reportFilters.All)
            {
                // When All is set, the lines come from the configuration repository, not from the
                // database. An empty configuration returns 404.
                List<LldRepositoryModel> lldRepositories = await this._configRepository.GetLldsAsync();
                if (lldRepositories.Count == 0)
                {
                    return NotFound(new ErrorModel<string>("Invalid line compliance request - no line found"));
                }
                foreach (var lldRepository in lldRepositories)
                {
                    // Lines whose report comes back null are skipped, so a request can return 200
                    // with fewer entries than configured lines, or none.
                    var lld = await compliance.LldComplianceReport(_context, lldRepository.LldNumber, Filter);
                    if (lld != null)
                    {
                        lldCompliances.Add(lld);
                    }
                }
            }
            else
            {
                LldComplianceModel? comp = await compliance.LldComplianceReport(_context, reportFilters.Number, Filter);
                if (comp != null)
                {
                    lldCompliances.Add(comp);
                }
            }

            return lldCompliances;
        }


        [HttpPost("report_sensor_compliance")]
        public async Task<ActionResult<IEnumerable<SensorComplianceModel>>> ReportSensorCompliance(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.ConvertCompliance(reportFilters);
            if (Filter.FromDay == 0 || (!reportFilters.All && reportFilters.Number == 0))
            {
                return NotFound(new ErrorModel<string>("Invalid sensor compliance request"));
            }

            List<SensorComplianceModel> sensorCompliances = new();

            ComplianceReports compliance = new();

            if (reportFilters.All)
            {
                // Only sensors flagged Compliance are reported. Each must have a SensorNumber,
                // because the cast of a null value to long throws.
                List<Sensors>? complianceSensors = await _context.Sensors.AsNoTracking().Where(r => r.Compliance == true).ToListAsync();
                if (complianceSensors.Count == 0)
                {
                    return NotFound(new ErrorModel<string>("Invalid ALL sensors compliance request - no compliance sensor found"));
                }
                foreach (var sensor in complianceSensors)
                {
                    var comp = await compliance.SensorComplianceReport(_context, (long)sensor.SensorNumber!, Filter);
                    if (comp != null)
                    {
                        sensorCompliances.Add(comp);
                    }
                }
            }
            else
            {
                // A single-sensor request must name an existing sensor flagged Compliance,
                // otherwise it returns 404 before any report is built.
                var sensorsCount = await _context.Sensors.Where(r => r.SensorNumber == reportFilters.Number && r.Compliance == true).CountAsync();
                if (sensorsCount == 0)
                {
                    return NotFound(new ErrorModel<string>("Invalid sensor compliance request - no compliance sensor found"));
                }
                SensorComplianceModel? comp = await compliance.SensorComplianceReport(_context, reportFilters.Number, Filter);
                if (comp != null)
                {
                    sensorCompliances.Add(comp);
                }
            }

            return sensorCompliances;
        }



        [HttpPost("report_tank_compliance")]
        public async Task<ActionResult<IEnumerable<TankComplianceModel>>> ReportTankCompliance(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.ConvertCompliance(reportFilters);
            if (Filter.FromDay == 0 || (!reportFilters.All && reportFilters.Number == 0))
            {
                return NotFound(new ErrorModel<string>("Invalid tank compliance request"));
            }

            List<TankComplianceModel> tankCompliances = new();

            ComplianceReports compliance = new();

            if (reportFilters.All)
            {
                // Tanks are listed from the configuration repository. Each tank is reported in
                // turn, and null results are skipped as in the line compliance loop.
                List<TankRepositoryModel> tankRepositories = await this._configRepository.GetTanksAsync();
                if (tankRepositories.Count == 0)
                {
                    return NotFound(new ErrorModel<string>("Invalid tank compliance request - no tank found"));
                }
                foreach (var tankRepository in tankRepositories)
                {
                    var tank = await compliance.TankComplianceReport(_context, tankRepository.TankNumber, Filter);
                    if (tank != null)
                    {
                        tankCompliances.Add(tank);
                    }
                }
            }
            else
            {
                TankComplianceModel? tank = await compliance.TankComplianceReport(_context, reportFilters.Number, Filter);
                if (tank != null)
                {
                    tankCompliances.Add(tank);
                }
            }

            return tankCompliances;
        }
    }
}
