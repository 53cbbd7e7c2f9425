/*
 * Two POST endpoints return report preview data for a date range. Each converts the incoming
 * ReportFilters through UnixTimestampFilter, then reads the database without change tracking,
 * newest first, with inclusive FromDay and ToDay bounds. Measurements can cover every tank or one
 * tank; sales are capped and mapped to SaleModel.
 */
using System.Threading.Tasks;
using Valdelio.Dbsch;
using Valdelio.Helpers;
using Valdelio.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Primitives;
using AutoMapper;
using System.Text;
using Microsoft.AspNetCore.Routing;

namespace Valdelio.Controllers
{
    public partial class ReportsController : ControllerBase
    {
        [HttpPost("getMeasurements")]
        public async Task<ActionResult<IEnumerable<object>>> PostMeasurements(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new UnixTimestampFilter();
            // Convert must run before the query, because the query reads Filter.FromDay and
            // Filter.ToDay.
            Filter.Convert(reportFilters);
#pragma warning disable CS8629 // Nullable value type may be null.
            // When All is true, only the date bounds apply; otherwise TankNumber must also equal
            // Number. Only MeasuredOn and ProductVolume are returned.
            var measurements = await _context.Measurements.AsNoTracking().OrderByDescending(r => r.MeasuredOn)
                .Where(r => reportFilters.All ? ((r.MeasuredOn >= (long)Filter.FromDay) && (r.MeasuredOn <= (long)Filter.ToDay)) : ((r.TankNumber == (long)reportFilters.Number) && (r.MeasuredOn >= (long)Filter.FromDay) && (r.MeasuredOn <= (long)Filter.ToDay)))
                .Select(r => new { r.MeasuredOn, r.ProductVolume }).ToListAsync();
#pragma warning restore CS8629 // Nullable value type may be null.
            return measurements;
        }

        [HttpPost("getSalesPreview")]
        public async Task<ActionResult<IEnumerable<SaleModel>>> GetSalesPreview(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new UnixTimestampFilter();
            Filter.Convert(reportFilters);
#pragma warning disable CS8629 // Nullable value type may be null.
            // Take runs after the descending sort, so the 1500 newest sales in the range are kept.
            List<Sales>? sales = await _context.Sales.AsNoTracking().OrderByDescending(r => r.TimeB)
                .Where(r => (r.TimeB >= (long)Filter.FromDay) && (r.TimeB <= (long)Filter.ToDay))
                .Take(1500).ToListAsync();
                
#pragma warning restore CS8629 // Nullable value type may be null.
            if (sales == null)
            {
                sales = new List<Sales>();
            }
            // AutoMapper converts each Sales entity into a SaleModel.
            List<SaleModel> saleModels = _mapper.Map<List<SaleModel>>(sales);

            return saleModels;
        }
    }
}
