// Members of ReportsController.Previews.cs that read tables, columns or types of another program; moved here unchanged
// and left out of the build (see Valdelio.csproj).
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
        /// <summary>
        /// Returns finished sensor alarms in the requested period, highest id first, each with the
        /// name of its sensor. Filter.Convert fills FromDay and ToDay from reportFilters, and the
        /// query compares them as long values with the alarm dates.
        /// </summary>
        [HttpPost("getSensorsAlarmHistoryPreview")]
        public async Task<ActionResult<IEnumerable<SensorAlarmHistoryModel>>> GetSensorsAlarmHistoryPreview(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new UnixTimestampFilter();
            Filter.Convert(reportFilters);
            List<SensorAlarmHistoryModel> sensorAlarms = new List<SensorAlarmHistoryModel>();

#pragma warning disable CS8629 // Nullable value type may be null.                                
            // An alarm is kept only if it began at or after FromDay and has an end date no later
            // than ToDay, so alarms still open (EndDate null) are left out. The ordering comes
            // before Take(1500), so the 1500 highest ids among the matches are returned.
            List<SensorAlarms>? sAlarms = await _context.SensorAlarms.AsNoTracking().OrderByDescending(r => r.Id)
                .Where(r => (r.BeginDate >= (long)Filter.FromDay) && (r.EndDate != null) && (r.EndDate <= (long)Filter.ToDay)).Take(1500).ToListAsync();
#pragma warning restore CS8629 // Nullable value type may be null.
            if (sAlarms == null) { sAlarms = new List<SensorAlarms>(); }
            // All sensors are loaded in one query so that each alarm's name can be looked up in
            // memory, not with a query per alarm.
            List<Sensors>? sensors = await _context.Sensors.AsNoTracking().ToListAsync();
            if (sensors == null) { sensors = new List<Sensors>(); }

            if (sAlarms != null && sAlarms.Count > 0)
            {
                foreach (var item in sAlarms)
            {
                // The name is matched by Sensors.T_id against the alarm's SensorId. An alarm whose
                // sensor is not found stays in the list with a null sensorname.
                sensorAlarms.Add(new SensorAlarmHistoryModel()
                {
                    Id = item.Id,
                    sensorname = sensors.FirstOrDefault(r => r.T_id == item.SensorId)?.Name,
                    endDate = item.EndDate,
                    beginDate = item.BeginDate,
                    description = item.Description
                });
            }
            }

            // When no alarm matches, an empty list is returned with success, not NotFound.
            return sensorAlarms;
        }
    }
}
