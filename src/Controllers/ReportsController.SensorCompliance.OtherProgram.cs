// Members of ReportsController.SensorCompliance.cs that read tables, columns or types of another program; moved here unchanged
// and left out of the build (see Valdelio.csproj).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Helpers;
using Valdelio.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace Valdelio.Controllers
{
    public partial class ReportsController : ControllerBase
    {
        /// <summary>
        /// Only report Type 1 is served; any other type answers 404 with a message. With All set,
        /// every sensor number passes; otherwise only alarms whose SensorNumber equals
        /// reportFilters.Number. MeasuredOn must lie between FromDay and ToDay, both bounds
        /// included.
        /// </summary>
        [HttpPost("alarms-report")]
        public async Task<ActionResult<IEnumerable<SensorAlarmHistoryModel>>> ReportGetAlarms(ReportFilters reportFilters)
        {
            var Filter = new UnixTimestampFilter();
            Filter.Convert(reportFilters);

            if (reportFilters.Type == 1)
            {
                // Rows are ordered by UpdatedAt descending before Take(1000), so the result holds
                // the 1000 most recently updated alarms in the range.
                var sensorAlarms = await _context.SensorAlarms
                .OrderByDescending(r => r.UpdatedAt)
                .Where(r =>
                    ((reportFilters.All) || (r.SensorNumber == reportFilters.Number)) &&
                    (r.MeasuredOn >= Filter.FromDay) &&
                    (r.MeasuredOn <= Filter.ToDay)
                )
                .AsNoTracking()
                .Take(1000)
                .ToListAsync();
                if (sensorAlarms == null)
                    sensorAlarms = new List<SensorAlarms>();
                
                // Each alarm is first mapped from its entity. Then the sensor model with the same
                // Sensor value is mapped onto that same object, so the sensor's mapped fields are
                // added to it. Which fields come across is set by the AutoMapper profiles.
                var alarms = _mapper.Map<List<SensorAlarmHistoryModel>>(sensorAlarms);
                var sensors = await _context.Sensors.ToListAsync();
                var sensorsModel = _mapper.Map<List<SensorModel>>(sensors);
                foreach (var alarm in alarms)
                {
                    _mapper.Map(sensorsModel.Where(r => r.Sensor == alarm.Sensor).FirstOrDefault(), alarm);   
                }

                return alarms;
            }
            
            return NotFound(new
            {
                Message = "Invalid alarm type"
            });
        }

        /// <summary>
        /// Only shifts Type 1 is served. It returns the shifts of reportFilters.Department that lie
        /// wholly inside the period: they start at or after FromDay and end at or before ToDay. A
        /// shift that crosses either bound is left out. There is no ordering and no limit.
        /// </summary>
        [HttpPost("shifts-report")]
        public async Task<ActionResult<IEnumerable<Shifts>>> ReportGetShifts(ReportFilters reportFilters)
        {
            var Filter = new UnixTimestampFilter();
            Filter.Convert(reportFilters);

            if (reportFilters.Type == 1)
            {
                var shifts = await _context.Shifts
                    .Where(r => (r.Department == reportFilters.Department) &&
                    (r.ShiftFromEpoch >= Filter.FromDay) &&
                    (r.ShiftToEpoch <= Filter.ToDay))
                    .ToListAsync();
                if (shifts == null)
                    shifts = new List<Shifts>();

                return shifts;
            }

            // Any other type answers 404 with a message, in the same way as the alarm report.
            return NotFound(new
            {
                Message = "Invalid shifts type"
            });
        }
    }
}
