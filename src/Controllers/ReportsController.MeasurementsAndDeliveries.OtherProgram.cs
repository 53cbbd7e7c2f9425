// Members of ReportsController.MeasurementsAndDeliveries.cs that read tables, columns or types of another program; moved here unchanged
// and left out of the build (see Valdelio.csproj).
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
		#region HourlyReconciliations
		/// <summary>
		/// Returns all HourlyReconciliations that match the filter parameters.
		/// </summary>
		/// <param name="reportFilters"></param>
		/// <returns></returns>
		[HttpPost("reports/hourlyRecons", Name = "GetHourReconsForReport")]
		public async Task<ActionResult<IEnumerable<HourlyReconciliationModel>>> GetHourReconsForReport(ReportFilters reportFilters)
		{
			UnixTimestampFilter Filter = new UnixTimestampFilter();
			Filter.Convert(reportFilters);

			// Sorting by ReconHour before Take keeps the newest 1500 reconciliations. AsNoTracking
			// fits because the rows are only read and mapped.
			var hourlyReconciliations = await _context.HourlyReconciliations.OrderByDescending(r => r.ReconHour).AsNoTracking().Where(r => reportFilters.All || (r.TankNumber == Convert.ToInt64(reportFilters.Number) && r.ReconHour >= Filter.FromDay && r.ReconHour <= Filter.ToDay)
										 || (r.TankNumber == Convert.ToInt64(reportFilters.Number) && r.ReconHour >= Filter.FromDay && r.ReconHour <= Filter.ToDay))
										 .Take(1500).ToListAsync() ?? new List<HourlyReconciliations>();

			// The result is mapped to HourlyReconciliationModel before it is returned.
			return _mapper.Map<List<HourlyReconciliationModel>>(hourlyReconciliations);
		}
		#endregion HourlyReconciliations
	}
}
