/*
 * Serves three read-only report endpoints built on the shared database context and config
 * repository. Shift reports and compliance reports first turn the query filters into a timestamp
 * window with UnixTimestampFilter. Shift reports are then queried directly, and SLD reports are
 * handed to Sld. Compliance reports are built tank by tank through ComplianceReports and enriched
 * with group data from the configured tank list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Valdelio.Dbsch;
using Valdelio.Helpers;
using Valdelio.Models;
using Microsoft.EntityFrameworkCore;
using SldReportModel = Valdelio.Models.SldLeakageModel;

namespace Valdelio.Controllers
{
    public partial class ReportsController : ControllerBase
    {
        [HttpGet("shift-reports")]
        [ProducesResponseType(200, Type = typeof(ShiftReportModel))]
        [Consumes("application/json")]
        public async Task<ActionResult<IEnumerable<Shifts>>> GetShiftReports([FromQuery]ReportFilters reportFilters)
        {
            var filter = new UnixTimestampFilter();
            filter.Convert(reportFilters);
        
            // When All is true the tank-number test is bypassed; otherwise only shifts whose
            // TankNumber equals Number match. FinalTime must fall inside FromDay..ToDay inclusive,
            // results come newest first, and entities are read without change tracking.
            var allShifts = await _context.Shifts.OrderByDescending(r => r.FinalTime).Where(r => ((reportFilters.All == true || (reportFilters.All == false && r.TankNumber == (long?)reportFilters.Number)) && (r.FinalTime >= (long?)filter.FromDay) && (r.FinalTime <= (long?)filter.ToDay))).AsNoTracking().ToListAsync();
            allShifts ??= [];
            return allShifts;
        }


        [HttpGet("SldReports")]
        [ProducesResponseType(200, Type = typeof(IEnumerable<SldReportModel>))]
        [ProducesResponseType(404)]
        [Consumes("application/json")]
        public async Task<ActionResult<IEnumerable<SldReportModel>>> GetSldReports([FromQuery] ReportFilters reportFilters)
        {
            try
            {
                return await Sld(reportFilters);
            }
            catch (Exception ex)
            {
                // Any exception thrown while building the SLD reports becomes a 400 response
                // carrying only the exception's message.
                return BadRequest(ex.Message);
            }

        }

        [HttpGet("compliance-reports")]
        [ProducesResponseType(200, Type = typeof(IEnumerable<TankComplianceModel>))]
        [ProducesResponseType(404)]
        [Consumes("application/json")]
        public async Task<ActionResult<IEnumerable<TankComplianceModel>>> GetTankComplianceReports([FromQuery] ReportFilters reportFilters)
        {
            var filter = new UnixTimestampFilter();
            filter.ConvertCompliance(reportFilters);
            // A zero FromDay after conversion, or a single-tank request with Number 0, is rejected
            // with 404 before the tank list is loaded.
            if (filter.FromDay == 0 || (reportFilters.All == false && reportFilters.Number == 0))
                return NotFound(new { message = "Invalid tank compliance request" });

            var complianceReports = new List<TankComplianceModel>();
            var complianceReporter = new ComplianceReports();
            var allTanks = await _configRepository.GetTanksAsync();
            if (reportFilters.All)
            {
                if (allTanks.Count == 0)
                    return NotFound(new { message = "Invalid tank compliance request - no tank found" });

                // Tanks for which TankComplianceReport returns null are skipped, so the result may
                // hold fewer entries than configured tanks.
                foreach (var tank in allTanks)
                {
                    var complianceReport = await complianceReporter.TankComplianceReport(_context, tank.TankNumber, filter);
                    if (complianceReport == null)
                        continue;
                    complianceReport.TankGroup = tank.TankGroup;
                    complianceReport.TankGroupName = tank.GroupName;
                    // TankGroupIds lists every configured tank sharing this tank's non-zero group,
                    // the tank itself included; for example tanks 1, 2 and 3 in groups 5, 5 and 0
                    // give tank 1 the ids [1, 2] and tank 3 an empty array.
                    complianceReport.TankGroupIds = tank.TankGroup != 0 ? allTanks.Where(x => x.TankGroup == tank.TankGroup).Select(x => x.TankNumber).ToList().ToArray() : new List<long>().ToArray();
                    complianceReports.Add(complianceReport);
                }
            }
            else
            {
                var complianceReport = await complianceReporter.TankComplianceReport(_context, reportFilters.Number, filter);
                if (complianceReport != null)
                {
                    // If the requested tank is absent from the configuration, its report is still
                    // returned, just without group fields filled in.
                    var tank = allTanks.FirstOrDefault(x => x.TankNumber == reportFilters.Number);
                    if (tank != null)
                    {
                        complianceReport.TankGroup = tank.TankGroup;
                        complianceReport.TankGroupName = tank.GroupName;
                        complianceReport.TankGroupIds = tank.TankGroup != 0 ? allTanks.Where(x => x.TankGroup == tank.TankGroup).Select(x => x.TankNumber).ToList().ToArray() : new List<long>().ToArray();
                    }
                    complianceReports.Add(complianceReport);
                }
            }
            // This can be an empty list, returned with status 200, when no report was produced.
            return complianceReports;
        }

    }
}
