/*
 * Two POST endpoints return measurements and deliveries whose timestamp falls in the date range
 * posted in the filters, either for all tanks or for one tank number. Each first converts the
 * filters into a UnixTimestampFilter, then queries the database context newest-first without
 * change tracking and caps the row count. Measurements are mapped to models; deliveries are
 * returned as entities.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Helpers;
using Valdelio.Models;
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.EntityFrameworkCore;
using Valdelio.Services;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Controllers
{
	public partial class ReportsController : ControllerBase
	{
		#region Measurements table
		/// <summary>
		/// Returns all measurements that match the filter parameters.
		/// </summary>
		/// <param name="reportFilters"></param>
		/// <returns></returns>
		[HttpPost("reports/measurements",Name ="GetMeasurementsForReport")]
		public async Task<ActionResult<IEnumerable<MeasurementModel>>> GetMeasurementsForReport(ReportFilters reportFilters)
		{
			UnixTimestampFilter Filter = new UnixTimestampFilter();
			// Convert must run before the query, because the query reads FromDay and ToDay from
			// this filter.
			Filter.Convert(reportFilters);


			// Both range bounds are inclusive; when All is true, Number is ignored. Ordering
			// before Take keeps the 1500 newest rows, so older matches in the range are dropped.
			var measurements = await _context.Measurements.OrderByDescending(r => r.MeasuredOn).AsNoTracking().Where(r => reportFilters.All ? (r.MeasuredOn >= Filter.FromDay && r.MeasuredOn <= Filter.ToDay)
										 : (r.TankNumber == (long)reportFilters.Number && r.MeasuredOn >= Filter.FromDay && r.MeasuredOn <= Filter.ToDay))
										 .Take(1500).ToListAsync();

			// The entity list is mapped to models before it is returned.
			return _mapper.Map<List<MeasurementModel>>(measurements);
		}

		#endregion Measurements table

		#region Deliveries table
		/// <summary>
		/// Returns all deliveries that match the filter parameters.
		/// </summary>
		/// <param name="reportFilters"></param>
		/// <returns></returns>
		[HttpPost("reports/deliveries", Name = "GetDeliveriesForReport")]
		public async Task<ActionResult<IEnumerable<Deliveries>>> GetDeliveriesForReport(ReportFilters reportFilters)
		{
			UnixTimestampFilter Filter = new UnixTimestampFilter();
			Filter.Convert(reportFilters);

			// This uses the same filter as measurements, applied to FinalTime, and keeps the 1000
			// most recent deliveries.
			var deliveries = await _context.Deliveries.OrderByDescending(r => r.FinalTime).Where(r => reportFilters.All ? (r.FinalTime >= Filter.FromDay && r.FinalTime <= Filter.ToDay)
												: (r.TankNumber == (long)reportFilters.Number && r.FinalTime >= Filter.FromDay && r.FinalTime <= Filter.ToDay))
										 .AsNoTracking().Take(1000).ToListAsync() ?? new List<Deliveries>();

			return deliveries;
		}
		#endregion Deliveries table
	}
}
