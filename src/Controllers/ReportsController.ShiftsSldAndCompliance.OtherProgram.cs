// Members of ReportsController.ShiftsSldAndCompliance.cs that read tables, columns or types of another program; moved here unchanged
// and left out of the build (see Valdelio.csproj).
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
using SldReportModel = Valdelio.Models.SldLeakageModel;

namespace Valdelio.Controllers
{
    public partial class ReportsController : ControllerBase
    {
        /// <summary>
        /// The filters come from the query string. ConvertCompliance fills the bounds, and a
        /// FromDay of 0 is treated as an unusable request that answers 404.
        /// </summary>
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

            // First it reads the stored leak reports for the tank number, or for all tanks when
            // All is set, within the converted period.
            var data = _leakageRepository.GetAllAsyncWithDetails(null, filter, reportFilters.Number, reportFilters.All, reportFilters.All, false).Result.Result;
            // When the repository gives null, reports are built from the Leakages rows of the tank
            // in the dataset range, newest first. For each row, its Files entry of the given type
            // is looked up, downloaded over FTP and parsed by FormatUtils.Received. A row is
            // skipped when its file info, its download or its parsed report is missing.
            if (data == null)
            {
                var leakages = await _repo.GetAllAsyncEx(Query<Leakages>($"select * from Leakages where TankNumber = {reportFilters.Number} AND TDataSet >= {reportFilters.FromDayDataset} and TDataSet <= {reportFilters.ToDayDataset} order by TDataSet desc"));
                // With no Leakages rows at all, the null data is returned with success.
                if (leakages == null || leakages.Count == 0) return Ok(data);

                foreach (var leakage in leakages)
                {
                    var leakageFileInfo = _repo.FileInfoFirstOrDefaultAsyncEx(Query<Files>($"select * from Files where Id = {leakage.FileId} and Type = '05226' order by VDataSet desc"));
                    if (leakageFileInfo == null || string.IsNullOrEmpty(leakageFileInfo.Filename))
                        continue;

                    var readerData = Helpers.FTP.DownloadFileAsync(leakageFileInfo.Filename);
                    if (readerData == null)
                        continue;

                    var formatUtils = new Process.FormatUtils();
                    var leaks = formatUtils.Received(readerData);
                    if (leaks.Item1 == null)
                    {
                        continue;
                    }
                    // The parsed report is tied to its source file and tank before it and its
                    // details (Item2) are stored.
                    leaks.Item1.FileId = leakageFileInfo.Id;
                    leaks.Item1.TankNumber = leakage.TankNumber;
                    _leakageRepository.Add(leaks.Item1, leaks.Item2);
                }

                // It reads again so that the reports added above are part of the response.
                data = _leakageRepository.GetAllAsyncWithDetails(null, filter, reportFilters.Number, reportFilters.All).Result.Result;
            }

            if (data != null && data.Count() > 0)
            {
                // TankProduct is cleared on every report before the list is sent.
                foreach (var leak in data)
                {
                    leak.TankProduct = null;
                }
            }

            return Ok(data);
        }
    }
}
