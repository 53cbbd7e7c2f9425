/*
 * Serves two report queries as HTTP GET endpoints: active tank alarms and daily reconciliations.
 * Each one converts the query filters into a day range with UnixTimestampFilter. It then reads
 * from _context without change tracking and maps the entity rows to response models through
 * _mapper. Both endpoints narrow the results to one tank by Number unless the All flag is set.
 */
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
        [HttpGet("active_alarms")]
        public async Task<ActionResult<IEnumerable<TankAlarmModel>>> GetActiveAlarms(
            [FromQuery] ReportFilters reportFilters)
        {
            // Convert fills FromDay and ToDay from reportFilters, so it must run before the query,
            // because the query's lambdas read both bounds.
            var filter = new UnixTimestampFilter();
            filter.Convert(reportFilters);
            // Only type 0 is served here. Any other value gets a 404 with a message rather than an
            // empty list.
            if (reportFilters.Type != 0)
            {
                return NotFound(new { message = "Invalid alarm type" });
            }

            // Alarms come newest UpdatedAt first. All picks either every tank or only the tank
            // whose TankNumber equals Number cast to long. Both cases keep MeasuredOn within the
            // inclusive range, and at most 1000 rows are returned.
            var dbItems = await _context.TankAlarms
                .OrderByDescending(r => r.UpdatedAt)
                .Where(r =>
                    reportFilters.All
                    ?
                    (
                        r.MeasuredOn >= filter.FromDay &&
                        r.MeasuredOn <= filter.ToDay
                    )
                    :
                    (
                        r.TankNumber == (long)reportFilters.Number &&
                        r.MeasuredOn >= filter.FromDay &&
                        r.MeasuredOn <= filter.ToDay
                    )
                )
                  .AsNoTracking()
                .Take(1000)
                  .ToListAsync();

            if (dbItems == null)
            {
                dbItems = new List<TankAlarms>();
            }

            var items = _mapper.Map<List<TankAlarmModel>>(dbItems);

            return items;
        }

        [HttpGet("daily_reconciliation")]
        public async Task<ActionResult<IEnumerable<DailyReconciliationModel>>> GetDailyReconciliation(
            [FromQuery] ReportFilters reportFilters)
        {
            var filter = new UnixTimestampFilter();
            filter.Convert(reportFilters);
            // A reconciliation matches when its open-to-close span overlaps the range: it opens
            // inside, closes inside, or opens before and closes after. For a range of 100 to 200,
            // a span of 50 to 150 matches by close time, and 50 to 250 matches by the third test,
            // while 210 to 300 does not match. Rows come newest CloseTime first.
            var dbItems = await _context.DailyReconciliations
              .OrderByDescending(r => r.CloseTime)
              .Where(r =>
                    reportFilters.All
                    ?
                    (
                        (
                            r.OpenTime >= filter.FromDay &&
                            r.OpenTime <= filter.ToDay
                        )
                        ||
                        (
                            r.CloseTime >= filter.FromDay &&
                            r.CloseTime <= filter.ToDay
                        )
                        ||
                        (
                            r.OpenTime < filter.FromDay &&
                            r.CloseTime > filter.ToDay
                        )
                    )
                    :
                    (
                        r.TankNumber == (long)reportFilters.Number &&
                        (
                            (
                                r.OpenTime >= filter.FromDay &&
                                r.OpenTime <= filter.ToDay
                            )
                            ||
                            (
                                r.CloseTime >= filter.FromDay &&
                                r.CloseTime <= filter.ToDay
                            )
                            ||
                            (
                                r.OpenTime < filter.FromDay &&
                                r.CloseTime > filter.ToDay
                            )
                        )
                    )
                  )
                  .AsNoTracking()
              .ToListAsync();

            var items = _mapper.Map<List<DailyReconciliationModel>>(dbItems);
            return items;
        }
    }
}
