/*
 * Serves a GET endpoint that, for one tank id, gets that tank's segments from _atgService and
 * summarises them. Each field gets a maximum, minimum and average across all segments. The
 * segments are stored on the result first, then each aggregate is read from that same collection.
 * An empty segment list returns straight away, leaving Max, Min and Avg as newly constructed
 * objects.
 */
using Valdelio.Models;
using Microsoft.AspNetCore.Mvc;

namespace Valdelio.Controllers
{
    public partial class ReportsController : ControllerBase
    {
        [HttpGet("report_sld_segments/{id}")]
        public ActionResult<SldSegmentsModel> ReportSldSegments(long id)
        {
            // Max, Min and Avg are built up front so the empty-list response still carries summary
            // objects rather than nulls.
            Models.SldSegmentsModel result = new()
            {
                TankNumber = id,
                Max = new(),
                Min = new(),
                Avg = new()
            };

            result.Segments = _atgService.GetTankSldSegments(id);

            // For non-nullable values, LINQ Max, Min and Average throw on an empty sequence, so
            // this return must come before any aggregation.
            if (result.Segments.Count() == 0)
            {
                return result;
            }

            // Each field is aggregated in its own pass over Segments; Tave is filled from each
            // segment's AvgTemperature.
            result.Max.Length = result.Segments.Max(s => s.Length);
            result.Max.Mn = result.Segments.Max(s => s.Mn);
            result.Max.Smn = result.Segments.Max(s => s.Smn);
            result.Max.Sta = result.Segments.Max(s => s.Sta);
            result.Max.Sht = result.Segments.Max(s => s.Sht);
            result.Max.Mt = result.Segments.Max(s => s.Mt);
            result.Max.Mr1 = result.Segments.Max(s => s.Mr1);
            result.Max.Mh = result.Segments.Max(s => s.Mh);
            result.Max.Tave = result.Segments.Max(s => s.AvgTemperature);
            result.Max.Ht = result.Segments.Max(s => s.Ht);

            result.Min.Length = result.Segments.Min(s => s.Length);
            result.Min.Mn = result.Segments.Min(s => s.Mn);
            result.Min.Smn = result.Segments.Min(s => s.Smn);
            result.Min.Sta = result.Segments.Min(s => s.Sta);
            result.Min.Sht = result.Segments.Min(s => s.Sht);
            result.Min.Mt = result.Segments.Min(s => s.Mt);
            result.Min.Mr1 = result.Segments.Min(s => s.Mr1);
            result.Min.Mh = result.Segments.Min(s => s.Mh);
            result.Min.Tave = result.Segments.Min(s => s.AvgTemperature);
            result.Min.Ht = result.Segments.Min(s => s.Ht);

            // The cast truncates the averaged length toward zero, e.g. lengths 3 and 4 average 3.5
            // and store 3.
            result.Avg.Length = (uint)result.Segments.Average(s => s.Length);
            result.Avg.Mn = result.Segments.Average(s => s.Mn);
            result.Avg.Smn = result.Segments.Average(s => s.Smn);
            result.Avg.Sta = result.Segments.Average(s => s.Sta);
            result.Avg.Sht = result.Segments.Average(s => s.Sht);
            result.Avg.Mt = result.Segments.Average(s => s.Mt);
            result.Avg.Mr1 = result.Segments.Average(s => s.Mr1);
            result.Avg.Mh = result.Segments.Average(s => s.Mh);
            result.Avg.Tave = result.Segments.Average(s => s.AvgTemperature);
            result.Avg.Ht = result.Segments.Average(s => s.Ht);

            return result;
        }
    }
}
