// Members of ReportsController.ActiveAlarmsAndDailyReconciliation.cs that read tables, columns or types of another program; moved here unchanged
// and left out of the build (see Valdelio.csproj).
using System.Text;
using Microsoft.AspNetCore.Authorization;
using Valdelio.Helpers;
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Valdelio.Controllers
{
    public partial class ReportsController : ControllerBase
    {
        /// <summary>
        /// Answers only Type 0; any other type is turned away with 404 before the database is read.
        /// Deliveries come back newest dispatch completion first: every delivery when All is set,
        /// otherwise those whose DispatchCompletionTime lies in the FromDay to ToDay range of the
        /// converted filter, both ends included.
        /// </summary>
        [HttpGet("receipts_report")]
        public async Task<ActionResult<IEnumerable<Deliveries>>> GetReceiptsReport(
            [FromQuery] ReportFilters reportFilters)
        {
            var filter = new UnixTimestampFilter();
            filter.Convert(reportFilters);
            if (reportFilters.Type != 0)
            {
                return NotFound(new { message = "Invalid alarm type" });
            }
            // The All check sits inside the query, so with All true the range bounds are ignored
            // and every delivery row is returned, read without tracking.
            var dbItems = await _context.Deliveries
              .OrderByDescending(r => r.DispatchCompletionTime)
              .Where(r =>
                    reportFilters.All ||
                    (
                        r.DispatchCompletionTime >= filter.FromDay &&
                        r.DispatchCompletionTime <= filter.ToDay
                    )
                  )
              .AsNoTracking()
                .ToListAsync();
            return Ok(dbItems);
        }
    }
}
