/*
 * Two report endpoints that turn route filters into a time window and read history rows
 * newest-first from the database, optionally narrowed to one tank number. Each endpoint builds a
 * UnixTimestampFilter from the route values and uses its FromDay and ToDay bounds in the query.
 * Hourly reconciliations are mapped straight to models. Leakages are limited to valid or aborted
 * rows, capped at 1000, and each mapped group is then filled with data from the configured tank
 * list.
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
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Quartz;

namespace Valdelio.Controllers
{
    public partial class ReportsController : ControllerBase
    {
        // GET api/v1/reports/histreconc/:all/:parameter  - лист почасовой реконсилиации (ALL)
        //Почасовой реконсилиации (HourlyReconciliation) с диапазоном дат (в unix)
        [HttpGet("reports/histreconc/{all}/{FromDay}/{ToDay}")]
        [HttpGet("reports/histreconc/{all}/{number}/{FromDay}/{ToDay}")]   //Почасовой реконсилиации (HourlyReconciliation) по резерв. №, с диапазоном дат (в unix)
        public async Task<ActionResult<IEnumerable<HourlyReconciliationModel>>> Histreconc([FromRoute] ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();

            // Convert has to run before the query, because the query reads Filter.FromDay and
            // Filter.ToDay.
            Filter.Convert(reportFilters);

            // When All is true the number is not used; otherwise Number is cast to long and
            // compared with TankNumber. Both date bounds are inclusive.
            var HourlyReconciliationsList = await _context.HourlyReconciliations.OrderByDescending(r => r.Time).Where(r =>
                                                      reportFilters.All ?
                                                      (r.Time >= Filter.FromDay && r.Time <= Filter.ToDay) :
                                                      (r.TankNumber == (long)reportFilters.Number &&
                                                      r.Time >= Filter.FromDay && r.Time <= Filter.ToDay)).AsNoTracking().ToListAsync();

            // If no rows match, the result is an empty list.
            return _mapper.Map<List<HourlyReconciliationModel>>(HourlyReconciliationsList);

        }

        // GET api/v1/reports/histleaksas/:all/:parameter     - лист протечек АСТ (ALL)
        // Список протечек резервуаров (FSM Logic) („The leakage list“) или При запросе совпадения резервуаров по номеру (с диапазоном дат в unix)
        // Example: http://localhost:14333/api/v1/reports/histleaksas/0/1/1544000000000/1669550400000
        //История протечек астеросов (использовано в Debug/Баланс)
        [AllowAnonymous]
        [HttpGet("reports/histleaksas/{all}/{FromDay}/{ToDay}")]
        [HttpGet("reports/histleaksas/{all}/{number}/{FromDay}/{ToDay}")]
        public async Task<ActionResult<IEnumerable<LeakageModelGroups>>> Histleaksas([FromRoute] ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();

            Filter.Convert(reportFilters);


            // A null Valid or Aborted counts as false, so a row is kept only if at least one of
            // the two is true. Sorting comes before Take, so the 1000 rows kept are the latest by
            // FinalTime.
            var leakages = await _context.Leakages.OrderByDescending(r => r.FinalTime).Where(r =>
                            reportFilters.All ?
                            ((r.FinalTime >= Filter.FromDay && r.FinalTime <= Filter.ToDay) && ((r.Valid ?? false) == true || (r.Aborted ?? false) == true)) :
                            (r.TankNumber == (long)reportFilters.Number &&
                            r.FinalTime >= Filter.FromDay && r.FinalTime <= Filter.ToDay &&
                            ((r.Valid ?? false) == true || (r.Aborted ?? false) == true))).AsNoTracking().Take(1000).ToListAsync();

            if (leakages == null)
            {
                leakages = new List<Leakages>();
            };

            // The tank list is loaded once and reused for every group.
            var tanks = await _configRepository.GetTanksAsync();

            List<LeakageModelGroups> leakageGroups = _mapper.Map<List<LeakageModelGroups>>(leakages);

            foreach (var model in leakageGroups)
            {
                // This overload maps the tank list onto the existing model instead of creating a
                // new one, so each group returned gets the tank data.
                _mapper.Map<List<TankRepositoryModel>, LeakageModelGroups>(tanks, model);

            };
            return leakageGroups;

        }
    }
}
