using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Valdelio.Dbsch;
using Valdelio.Helpers;
using Valdelio.Models;
using Microsoft.EntityFrameworkCore;

namespace Valdelio.Controllers
{
    [Authorize]
    [CustomAuthorizeApi]
    [ApiController]
    [Route("api/v1")]
    public partial class ReportsController : ControllerBase
    {
        [HttpGet("shift-reports")]
        [ProducesResponseType(200, Type = typeof(ShiftReportModel))]
        [Consumes("application/json")]
        public async Task<ActionResult<IEnumerable<Shifts>>> GetShiftReports([FromQuery]ReportFilters reportFilters)
        {
            var filter = new UnixTimestampFilter();
            filter.Convert(reportFilters);
        
            var allShifts = await _context.Shifts.OrderByDescending(r => r.FinalTime).Where(r => ((reportFilters.All == true || (reportFilters.All == false && r.TankNumber == (long?)reportFilters.Number)) && (r.FinalTime >= (long?)filter.FromDay) && (r.FinalTime <= (long?)filter.ToDay))).AsNoTracking().ToListAsync();
            allShifts ??= [];
            return allShifts;
        }


        [HttpGet("SldReports")]
        [ProducesResponseType(200, Type = typeof(IEnumerable<SldReportModel>))]
        [ProducesResponseType(404)]
        [Consumes("application/json")]
        public async Task<ActionResult<IEnumerable<SldReportModel>>> GetSldReports([FromQuery] ReportFilters reportFilters)
        {
            try
            {
                return Ok();
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }

        }

        [HttpGet("compliance-reports")]
        [ProducesResponseType(200, Type = typeof(IEnumerable<TankComplianceModel>))]
        [ProducesResponseType(404)]
        [Consumes("application/json")]
        public async Task<ActionResult<IEnumerable<TankComplianceModel>>> GetTankComplianceReports([FromQuery] ReportFilters reportFilters)
        {
            var filter = new UnixTimestampFilter();
            filter.ConvertCompliance(reportFilters);
            if (filter.FromDay == 0 || (reportFilters.All == false && reportFilters.Number == 0))
                return NotFound(new { message = "Invalid tank compliance request" });

            var complianceReports = new List<TankComplianceModel>();
            var reportslib = new ComplianceReports();
            var allTanks = await _configRepository.GetTanksAsync();
            if (reportFilters.All)
            {
                if (allTanks.Count == 0)
                    return NotFound(new { message = "Invalid tank compliance request - no tank found" });

                foreach (var tank in allTanks)
                {
                    var complianceReport = await reportslib.TankComplianceReport(_context, tank.TankNumber, filter);
                    if (complianceReport == null)
                        continue;
                    complianceReport.TankGroup = tank.TankGroup;
                    complianceReport.TankGroupName = tank.GroupName;
                    complianceReport.TankGroupIds = tank.TankGroup != 0 ? allTanks.Where(x => x.TankGroup == tank.TankGroup).Select(x => x.TankNumber).ToList().ToArray() : new List<long>().ToArray();
                    complianceReports.Add(complianceReport);
                }
            }
            else
            {
                var complianceReport = await reportslib.TankComplianceReport(_context, reportFilters.Number, filter);
                if (complianceReport != null)
                {
                    var tank = allTanks.FirstOrDefault(x => x.TankNumber == reportFilters.Number);
                    if (tank != null)
                    {
                        complianceReport.TankGroup = tank.TankGroup;
                        complianceReport.TankGroupName = tank.GroupName;
                        complianceReport.TankGroupIds = tank.TankGroup != 0 ? allTanks.Where(x => x.TankGroup == tank.TankGroup).Select(x => x.TankNumber).ToList().ToArray() : new List<long>().ToArray();
                    }
                    complianceReports.Add(complianceReport);
                }
            }
            return complianceReports;
        }


        [HttpGet("leakage-reports")]
        [ProducesResponseType(200, Type = typeof(IEnumerable<SldLeakageModel>))]
        [ProducesResponseType(404)]
        [Consumes("application/json")]
        public async Task<ActionResult<IEnumerable<SldLeakageModel>>> GetLeakageReports([FromQuery] ReportFilters reportFilters)
        {
            var filter = new UnixTimestampFilter();
            filter.ConvertCompliance(reportFilters);
            if (filter.FromDay == 0)
                return NotFound(new { message = "Invalid leakage compliance request" });

            var data = _leakageRepository.GetAllAsyncWithDetails(null, filter, reportFilters.Number, reportFilters.All, reportFilters.All, false).Result.Result;
            if (data == null)
            {
                var leakages = await _repo.GetAllAsyncEx(Query<Leakages>($"select * from Leakages where TankNumber = {reportFilters.Number} AND TDataSet >= {reportFilters.FromDayDataset} and TDataSet <= {reportFilters.ToDayDataset} order by TDataSet desc"));
                if (leakages == null || leakages.Count == 0) return Ok(data);

                foreach (var leakage in leakages)
                {
                    var leakageFileInfo = _repo.FileInfoFirstOrDefaultAsyncEx(Query<Files>($"select * from Files where Id = {leakage.FileId} and Type = '05226' order by VDataSet desc"));
                    if (leakageFileInfo == null || string.IsNullOrEmpty(leakageFileInfo.Filename))
                        continue;

                    var readerData = Helpers.FTP.DownloadFileAsync(leakageFileInfo.Filename);
                    if (readerData == null)
                        continue;

                    var fu05226 = new Process.FormatUtils();
                    var leaks = fu05226.Received(readerData);
                    if (leaks.Item1 == null)
                    {
                        continue;
                    }
                    leaks.Item1.FileId = leakageFileInfo.Id;
                    leaks.Item1.TankNumber = leakage.TankNumber;
                    _leakageRepository.Add(leaks.Item1, leaks.Item2);
                }

                data = _leakageRepository.GetAllAsyncWithDetails(null, filter, reportFilters.Number, reportFilters.All).Result.Result;
            }

            if (data != null && data.Count() > 0)
            {
                foreach (var leak in data)
                {
                    leak.TankProduct = null;
                }
            }

            return Ok(data);
        }
    }
}
