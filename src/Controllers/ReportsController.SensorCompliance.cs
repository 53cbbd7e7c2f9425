/*
 * Serves a POST endpoint that builds compliance reports over a time range, either for every sensor
 * flagged Compliance or for one sensor number. Request filters are first turned into a
 * UnixTimestampFilter, which is validated and then passed to
 * ComplianceReports.SensorComplianceReport for each chosen sensor. Invalid requests get a 404 with
 * a message.
 */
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
        [HttpPost("compliance-report")]
        public async Task<ActionResult<IEnumerable<SensorComplianceModel>>> ReportSensorCompliance(ReportFilters reportFilters)
        {
            var Filter = new UnixTimestampFilter();
            Filter.ConvertCompliance(reportFilters);
            // The request is rejected when conversion leaves FromDay at 0, or when All is false
            // and Number is 0; for example All=false with Number=0 returns 404.
            if (Filter.FromDay == 0 || ((! reportFilters.All) && (reportFilters.Number == 0)))
            {
                return NotFound(new
                {
                    Message = "Invalid sensor compliance request"
                });
            }
            
            var model = new List<SensorComplianceModel>();
            var complianceReport = new ComplianceReports();

            if (reportFilters.All)
            {
                // Only sensors with Compliance true are loaded, read-only.
                var sensors = await _context.Sensors.AsNoTracking().Where(r => r.Compliance == true).ToListAsync();
                if(sensors.Count == 0)
                {
                    return NotFound(new
                    {
                        Message = "Invalid ALL sensors compliance request - no compliance sensor found"
                    });
                }

                // najdeme úplně všechny senzory
                foreach (var sensor in sensors)
                {
                    // Reports are awaited one after another on the shared context, not in
                    // parallel.
                    var result = await complianceReport.SensorComplianceReport(_context, (long) sensor.SensorNumber, Filter);
                    // Null results are dropped, so the list can be shorter than the sensor count.
                    if (result != null)
                        model.Add(result);
                }
            }
            else
            {
                // jeden konkrétní senzor
                var appSensors = await _context.Sensors
                    .Where(r => r.SensorNumber == reportFilters.Number && r.Compliance == true)
                    .CountAsync();

                // A sensor number that exists but is not flagged Compliance also yields 404.
                if (appSensors == 0)
                {
                    return NotFound(new
                    {
                        Message = "Invalid sensor compliance request - no compliance sensor found"
                    });
                }

                // najdeme vlastní senzor
                var result = await complianceReport.SensorComplianceReport(_context, reportFilters.Number, Filter);
                if (result != null)
                    model.Add(result);
            }

            // This can be an empty list returned with 200 if every report came back null.
            return model;
        }
    }
}
