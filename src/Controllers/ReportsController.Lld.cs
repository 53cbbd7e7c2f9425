/*
 * Serves three read-only LLD report endpoints: leakages, alarms and line compliance. Each one
 * turns the query's ReportFilters into a day range through UnixTimestampFilter before reading
 * through _context. When All is set, the range applies to every line. Otherwise the result is
 * limited to the line in Number. Compliance rows are built one line at a time by the
 * ComplianceReports helper.
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Valdelio.Dbsch;
using Valdelio.Models;
using Valdelio.Helpers;

namespace Valdelio.Controllers;

public partial class ReportsController : ControllerBase
{
    [HttpGet("lld_report_leakage")]
    public async Task<ActionResult<IEnumerable<LldLeakages>>> GetLldLeakagesReport(
               [FromQuery] ReportFilters reportFilters)
    {
        // Convert runs before the query reads FromDay and ToDay, which serve as inclusive bounds
        // on FinalTime.
        var filter = new UnixTimestampFilter();
        filter.Convert(reportFilters);

        // Sorting by FinalTime descending before Take(1000) keeps the newest 1000 matching rows,
        // not an arbitrary 1000.
        var data = await _context.LldLeakages
               .AsNoTracking()
               .OrderByDescending(r => r.FinalTime)
               .Where(r => reportFilters.All ?
                       (r.FinalTime >= (long?)filter.FromDay &&
                        r.FinalTime <= (long?)filter.ToDay) :
                       (r.LldNumber == (long)reportFilters.Number &&
                        r.FinalTime >= (long?)filter.FromDay &&
                        r.FinalTime <= (long?)filter.ToDay))
               .Take(1000)
               .ToListAsync();

        if (data is null)
        {
            data = new List<LldLeakages>();
        }

        return data;
    }

    [HttpGet("lld_report_alarm")]
    public async Task<ActionResult<IEnumerable<LldAlarmModel>>> GetLldAlarmsReport(
           [FromQuery] ReportFilters reportFilters)
    {
        var filter = new UnixTimestampFilter();
        filter.Convert(reportFilters);

        // Only alarm type 4 is served, and any other Type gets a 404 with an error body rather
        // than an empty list.
        if (reportFilters.Type == 4)
        {
            var data = await _context.LldAlarms
                   .AsNoTracking()
                   .OrderByDescending(r => r.UpdatedAt)
                   .Where(r => reportFilters.All ?
                           (r.MeasuredOn >= (long?)filter.FromDay &&
                            r.MeasuredOn <= (long?)filter.ToDay) :
                           (r.LldNumber == reportFilters.Number && 
                            r.MeasuredOn >= (long?)filter.FromDay &&
                            r.MeasuredOn <= (long?)filter.ToDay))
                   .Take(1000)
                   .ToListAsync();

            if (data is null)
            {
                data = new List<Dbsch.LldAlarms>();
            }

            // AutoMapper turns the LldAlarms entities into LldAlarmModel, so entities are not
            // returned directly.
            var response = _mapper.Map<List<LldAlarmModel>>(data);
            return response;
        }
        else
        {
            return NotFound(new { error = "Invalid lld alarm type" });
        }
    }

    [HttpGet("lld_line_compliance_report")]
    public async Task<ActionResult<IEnumerable<LldComplianceModel>>> LldComplianceReport(
                [FromQuery] ReportFilters reportFilters)
    {
        var filter = new UnixTimestampFilter();
        // Compliance uses ConvertCompliance, and a FromDay still zero afterwards is rejected just
        // below.
        filter.ConvertCompliance(reportFilters);

        // A single-line request needs a nonzero Number, while with All set Number is not checked.
        if (filter.FromDay == 0 ||
                (!reportFilters.All && reportFilters.Number == 0)
        )
        {
            return NotFound(new { error = "Invalid line compliance request" });
        }

        var response = new List<LldComplianceModel>();
        var helper = new ComplianceReports();

        if (reportFilters.All)
        {
            var lines = await _configRepository.GetLldsAsync();
            if (lines.Count == 0)
            {
                return NotFound(new
                {
                    error = "Invalid line compliance request - no line found"
                });
            }

            // Lines are awaited one after another, and a null helper result is skipped, so
            // response can hold fewer entries than lines.
            foreach (var line in lines)
            {
                var list = await helper.LldComplianceReport(
                                    _context, line.LldNumber, filter);
                if (list is not null)
                    response.Add(list);
            };
        }
        else
        {
            var list = await helper.LldComplianceReport(
                        _context, reportFilters.Number, filter);
            if (list is not null)
                response.Add(list);
        }

        // A single-line request whose helper result is null still returns 200 with an empty list.
        return response;
    }
}
