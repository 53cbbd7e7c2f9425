/*
 * Serves tank reconciliation and leak-test (SLD) reports under api/v1 to authenticated callers.
 * Each date-ranged endpoint first turns the request filters into a FromDay/ToDay window with
 * UnixTimestampFilter. It then queries DataContext for rows in that window, orders them newest
 * first and maps them to response models with AutoMapper. ReportReconciliation picks the hourly,
 * daily or petroleum shape by ReportType, using the same queries as the separate endpoints but
 * keyed by TankId instead of Number. The two counter endpoints read from AtgService rather than
 * the database, and only ReportSldCounters checks the caller's role.
 */
namespace Valdelio.Controllers
{
    using AutoMapper;
    using Valdelio.Dbsch;
    using Valdelio.Helpers;
    using Valdelio.Models;
    using Valdelio.Repositories;
    using Valdelio.Services;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.EntityFrameworkCore;
    using Scriban;
    using System.Collections;
    using System.Data;
    using System.Dynamic;

    [Authorize]
    [CustomAuthorizeApi]
    [ApiController]
    [Route("api/v1")]
    public partial class ReportsController : ControllerBase
    {
        private readonly DataContext _context;
        private readonly IMapper _mapper;
        /// <summary>
        /// Source of the SLD counters for both counter endpoints; neither of them queries
        /// DataContext.
        /// </summary>
        private readonly AtgService _atgService;
        private readonly IConfigurationRepository _configRepository;

        public ReportsController(DataContext context, IMapper mapper, AtgService atgService, IConfigurationRepository configRepository)
        {
            _context = context;
            _mapper = mapper;
            _atgService = atgService;
            _configRepository = configRepository;
        }

        [HttpPost("report_reconciliation_hourly")]
        public async Task<ActionResult<IEnumerable<HourlyReconciliationModel>>> ReportHourly(ReportFilters reportFilters)
        {
            // Convert has to run before the query executes, because the lambdas below read
            // Filter.FromDay and Filter.ToDay when ToListAsync runs.
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            // Both window bounds are inclusive. The rows are only read and mapped, so change
            // tracking is turned off.
            IQueryable<HourlyReconciliations> hourlyReconciliationsQuery = _context.HourlyReconciliations.AsNoTracking().Where(a => a.Time >= Filter.FromDay && a.Time <= Filter.ToDay);

            // When All is set, Number is ignored and rows for every tank are returned.
            if (!reportFilters.All)
            {
                hourlyReconciliationsQuery = hourlyReconciliationsQuery.Where(a => a.TankNumber == (long)reportFilters.Number);
            }

            // Newest Time first, and the mapped list keeps that order.
            List<HourlyReconciliations> hourlyReconciliationsList = await hourlyReconciliationsQuery.OrderByDescending(r => r.Time).ToListAsync();

            return _mapper.Map<List<HourlyReconciliations>, List<HourlyReconciliationModel>>(hourlyReconciliationsList);
        }

        [HttpPost("report_reconciliation_daily")]
        public async Task<ActionResult<IEnumerable<DailyReconciliationModel>>> ReportDaily(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            // A daily row matches if it opens inside the window, closes inside it, or spans it
            // entirely. For a window of 100–200, open 50/close 150 and open 50/close 250 both
            // match, but open 50/close 90 does not. With All false, the same test is also
            // restricted to the requested tank.
            IQueryable<DailyReconciliations> dailyReconciliationsQuery = _context.DailyReconciliations.AsNoTracking().Where(r => reportFilters.All ? r.OpenTime >= Filter.FromDay && r.OpenTime <= Filter.ToDay || r.CloseTime >= Filter.FromDay && r.CloseTime <= Filter.ToDay || (r.OpenTime < Filter.FromDay && r.CloseTime > Filter.ToDay) : r.TankNumber == (long)reportFilters.Number && (r.OpenTime >= Filter.FromDay && r.OpenTime <= Filter.ToDay || r.CloseTime >= Filter.FromDay && r.CloseTime <= Filter.ToDay || (r.OpenTime < Filter.FromDay && r.CloseTime > Filter.ToDay)));

            // Ordered by CloseTime, not OpenTime, with the latest close first.
            List<DailyReconciliations> dailyReconciliationsList = await dailyReconciliationsQuery.OrderByDescending(r => r.CloseTime).ToListAsync();

            return _mapper.Map<List<DailyReconciliations>, List<DailyReconciliationModel>>(dailyReconciliationsList);
        }

        [HttpPost("report_reconciliation_petroleum")]
        public async Task<ActionResult<PetroleumReconciliationModel>> ReportPetroleum(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            // A petroleum report covers exactly one tank, so All or tank 0 returns 404 before any
            // query runs.
            if (reportFilters.All || reportFilters.Number == 0)
            {
                return NotFound(new { message = "Invalid tank number" });
            }

            // Uses the same overlap rule as ReportDaily, always limited to one tank.
            List<DailyReconciliations> twoReconciliationsList = await _context.DailyReconciliations.AsNoTracking().Where(r => r.TankNumber == (long)reportFilters.Number && (r.OpenTime >= Filter.FromDay && r.OpenTime <= Filter.ToDay || r.CloseTime >= Filter.FromDay && r.CloseTime <= Filter.ToDay || (r.OpenTime < Filter.FromDay && r.CloseTime > Filter.ToDay))).OrderByDescending(r => r.CloseTime).ToListAsync();

            List<DailyReconciliationModel> reconciliationModelList = _mapper.Map<List<DailyReconciliations>, List<DailyReconciliationModel>>(twoReconciliationsList);

            // The rows are mapped twice: first each entity to a daily model, then the whole model
            // list into a single PetroleumReconciliationModel.
            PetroleumReconciliationModel twoReconciliationPetroleumModel = _mapper.Map<List<DailyReconciliationModel>, PetroleumReconciliationModel>(reconciliationModelList);

            // TankId comes from the request rather than from the rows.
            twoReconciliationPetroleumModel.TankId = reportFilters.Number;

            return twoReconciliationPetroleumModel;
        }

        [HttpPost("report_reconciliation")]
        public async Task<ActionResult<ReconciliationRangeModel>> ReportReconciliation(ReportReconciliationFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            // ReportType 0 gives hourly rows, 1 daily rows and 2 the single-tank petroleum
            // summary. Any other value returns 404.
            switch (reportFilters.ReportType)
            {
                case 0:
                    // Same inclusive window as ReportHourly, but the tank comes from TankId and
                    // the All test is folded into one Where.
                    IQueryable<HourlyReconciliations> hourlyReconciliationsQuery = _context.HourlyReconciliations.AsNoTracking().Where(r => reportFilters.All ? r.Time >= Filter.FromDay && r.Time <= Filter.ToDay : r.TankNumber == (long)reportFilters.TankId && r.Time >= Filter.FromDay && r.Time <= Filter.ToDay);

                    List<HourlyReconciliations> hourlyReconciliationsList = await hourlyReconciliationsQuery.OrderByDescending(r => r.Time).ToListAsync();

                    ReconciliationHourlyRangeModel daiailyReconciliationRangeModel = new()
                    {
                        TankId = reportFilters.TankId,
                        Reports = _mapper.Map<List<HourlyReconciliations>, List<HourlyReconciliationModel>>(hourlyReconciliationsList)
                    };

                    // Reports are newest first, so the last element has the earliest Time and the
                    // first the latest. For example, times [300, 200, 100] give InitialTime 100
                    // and FinalTime 300. With no rows, both stay unset.
                    if (daiailyReconciliationRangeModel.Reports.Count > 0)
                    {
                        daiailyReconciliationRangeModel.InitialTime = daiailyReconciliationRangeModel.Reports[daiailyReconciliationRangeModel.Reports.Count - 1].Time;
                        daiailyReconciliationRangeModel.FinalTime = daiailyReconciliationRangeModel.Reports[0].Time;
                    }

                    return daiailyReconciliationRangeModel;
                case 1:
                    IQueryable<DailyReconciliations> dailyReconciliationsQuery = _context.DailyReconciliations.AsNoTracking().Where(r => reportFilters.All ? r.OpenTime >= Filter.FromDay && r.OpenTime <= Filter.ToDay || r.CloseTime >= Filter.FromDay && r.CloseTime <= Filter.ToDay || (r.OpenTime < Filter.FromDay && r.CloseTime > Filter.ToDay) : r.TankNumber == (long)reportFilters.TankId && (r.OpenTime >= Filter.FromDay && r.OpenTime <= Filter.ToDay || r.CloseTime >= Filter.FromDay && r.CloseTime <= Filter.ToDay || (r.OpenTime < Filter.FromDay && r.CloseTime > Filter.ToDay)));

                    List<DailyReconciliations> dailyReconciliationsList = await dailyReconciliationsQuery.OrderByDescending(r => r.CloseTime).ToListAsync();

                    ReconciliationDailyRangeModel reconciliationDailyRangeModel = new()
                    {
                        TankId = reportFilters.TankId,
                        Reports = _mapper.Map<List<DailyReconciliations>, List<DailyReconciliationModel>>(dailyReconciliationsList)
                    };

                    if (reconciliationDailyRangeModel.Reports.Count > 0)
                    {
                        // Rows are sorted by CloseTime, so InitialDate is the OpenTime of the row
                        // that closes earliest. For example, rows closing at 300 and 200 that
                        // opened at 250 and 150 give InitialDate 150 and FinalDate 300.
                        reconciliationDailyRangeModel.InitialDate = reconciliationDailyRangeModel.Reports[reconciliationDailyRangeModel.Reports.Count - 1].OpenTime;
                        reconciliationDailyRangeModel.FinalDate = reconciliationDailyRangeModel.Reports[0].CloseTime;
                    }

                    return reconciliationDailyRangeModel;
                case 2:
                    // Same single-tank guard as ReportPetroleum, checked against TankId.
                    if (reportFilters.All || reportFilters.TankId == 0)
                    {
                        return NotFound(new { message = "Invalid tank number" });
                    }

                    List<DailyReconciliations> twoReconciliationsList = await _context.DailyReconciliations.AsNoTracking().Where(r => r.TankNumber == (long)reportFilters.TankId && (r.OpenTime >= Filter.FromDay && r.OpenTime <= Filter.ToDay || r.CloseTime >= Filter.FromDay && r.CloseTime <= Filter.ToDay || (r.OpenTime < Filter.FromDay && r.CloseTime > Filter.ToDay))).OrderByDescending(r => r.CloseTime).ToListAsync();

                    List<DailyReconciliationModel> reconciliationModelList = _mapper.Map<List<DailyReconciliations>, List<DailyReconciliationModel>>(twoReconciliationsList);

                    PetroleumReconciliationModel twoReconciliationPetroleumModel = _mapper.Map<List<DailyReconciliationModel>, PetroleumReconciliationModel>(reconciliationModelList);

                    twoReconciliationPetroleumModel.TankId = reportFilters.TankId;

                    return twoReconciliationPetroleumModel;
                default:
                    // Reached for any ReportType other than 0, 1 or 2.
                    return NotFound(new { message = "Invalid reconciliation request" });
            }
        }

        [HttpGet("report_sld_counters_header/{id}")]
        public ActionResult<SldCountersHeaderModel> ReportSldCountersHeader(long id)
        {
            // The header copies six summary fields out of the full counters and applies no role
            // check.
            SldCountersModel sldCounterts = _atgService.GetTankSldCounters(id);

            return new SldCountersHeaderModel { PassedTests = sldCounterts.PassedTests, LastPassed = sldCounterts.LastPassed, LeakDetected = sldCounterts.LeakDetected, LastLeak = sldCounterts.LastLeak, Inconclusive = sldCounterts.Inconclusive, LastInconclusive = sldCounterts.LastInconclusive };
        }

        [HttpGet("report_sld_counters/{id}")]
        public ActionResult<SldCountersModel> ReportSldCounters(long id)
        {
            // The role claim must parse as an integer; if it is missing or not numeric, the caller
            // gets 400.
            string? userRole = User.FindFirst("http://schemas.microsoft.com/ws/2008/06/identity/claims/role")?.Value;

            if (!int.TryParse(userRole, out int userPermissions))
            {
                return BadRequest(new { message = "Invalid parameter" });
            }

            SldCountersModel sldCounts = _atgService.GetTankSldCounters(id);

            // Only role 2 receives the counters; any other integer role gets 401.
            if (userPermissions == 2)
            {
                return sldCounts;
            }
            else
            {
                return Unauthorized();
            }
        }

        [HttpPost("report_sld_daily_diagnostics")]
        public async Task<ActionResult<List<SldLeakagesDiag>>> ReportSldDailyDiagnostics(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            // There is no All option here, so the tank filter always applies. EndTime must fall
            // inside the inclusive window, and results are ordered by most recent UpdatedAt.
            List<SldLeakagesDiag> sldDiags = await _context.SldLeakagesDiag.Where(r => r.TankNumber == (long)reportFilters.Number && r.EndTime >= Filter.FromDay && r.EndTime <= Filter.ToDay).OrderByDescending(r => r.UpdatedAt).ToListAsync();

            if (sldDiags == null)
            {
                sldDiags = new List<SldLeakagesDiag>();
            }

            return sldDiags;
        }

    }
}
