/*
 * Serves a POST report of leak tests. It turns the request filters into time bounds and loads up
 * to 1000 matching leakage results, newest first. It then loads the detail rows linked to those
 * results and left-joins the two sets in memory. Each joined pair becomes one model: result fields
 * are mapped first and detail fields are laid over them.
 */
namespace Valdelio.Controllers
{
    #region References

    using Valdelio.Dbsch;
    using Valdelio.Helpers;
    using Valdelio.Models;
    using AutoMapper;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.Net.Http.Headers;
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.IO.Compression;
    using System.Linq;
    using System.Text;
    using System.Text.Json;
    using System.Threading.Tasks;
    #endregion

    public partial class ReportsController : ControllerBase
    {
        #region "SLD"

        [HttpPost]
        [Route("sld")]
        public async Task<ActionResult<IEnumerable<SldLeakageModel>>> Sld(ReportFilters reportFilters)
        {
            // Filter.FromDay and Filter.ToDay are read only after Convert, so Convert must run
            // first; both bounds are inclusive on FinalTime.
            var Filter = new UnixTimestampFilter();
            Filter.Convert(reportFilters);
            
            // All skips the tank match; otherwise only rows whose TankNumber equals Number pass. A
            // null AutoLeakTestType counts as 0 and null flags count as false. So a row with
            // AutoLeakTestType 2, Valid null and Aborted true passes, while a row with
            // AutoLeakTestType null does not. Ordering before Take keeps the 1000 newest.
            List<Leakages> leakages = await _context.Leakages
                .AsNoTracking()
                .OrderByDescending(r => r.FinalTime)
                .Where(r => reportFilters.All
                         ? (r.FinalTime >= Filter.FromDay && r.FinalTime <= Filter.ToDay
                            && (r.AutoLeakTestType ?? 0L) == 2L 
                            && ((r.Valid ?? false) == true || (r.Aborted ?? false) == true))
                         : (r.TankNumber == (long?)reportFilters.Number
                            && r.FinalTime >= Filter.FromDay && r.FinalTime <= Filter.ToDay
                            && (r.AutoLeakTestType ?? 0L) == 2L 
                            && ((r.Valid ?? false) == true || (r.Aborted ?? false) == true)))
                .Take(1000)
                .ToListAsync();

            // Only detail rows that belong to the loaded results are fetched.
            var leakageIds = leakages.Select(l => (long?)l.Id).ToList();
            // At most 1000 detail rows are kept, highest Id first; a result whose details fall
            // past that cap joins as if it had none.
            List<SldLeakagesDetails> sldLeakagesDetails = await _context.SldLeakagesDetails
                .AsNoTracking()
                .Where(r => leakageIds.Contains(r.LeakagesId))
                .OrderByDescending(r => r.Id)
                .Take(1000)
                .ToListAsync();
            
            List<SldLeakageModel> sldLeakageModels = new List<SldLeakageModel>();

            // This is a left join, so a result with no matching detail still yields one row with a
            // null detail. Several detail rows of one LeakagesId would yield one row per match.
            foreach (var group in leakages.GroupJoin(sldLeakagesDetails, 
                                                oleak => oleak.Id, 
                                                sld => sld.LeakagesId,
                                                (oleak, sld) => new { oleak, sld }).SelectMany(found => found.sld.DefaultIfEmpty(), (found, sld) => new { dbLeakage = found.oleak, dbSldDetail = sld }).ToList())
            {
                // The second Map writes detail fields into this same instance, so where both
                // sources map a member, the detail value is the one kept.
                SldLeakageModel m = _mapper.Map<SldLeakageModel>(group.dbLeakage);
                _mapper.Map(group.dbSldDetail, m);
                if (m != null)
                {
                    sldLeakageModels.Add(m);
                }
            }

            // GroupJoin keeps the order of the outer sequence, so the list stays newest FinalTime
            // first.
            return sldLeakageModels;
        }
        #endregion
    }
}
