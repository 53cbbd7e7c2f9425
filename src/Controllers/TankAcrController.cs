/*
 * Serves the site's hose mapping, tank calibration status and control, the choice of strapping
 * table and the POS test-vend settings for tanks. Reads come from DataContext and the
 * configuration repository and are shaped by AutoMapper. Writes go to the database first, and then
 * AtgService is told to reload its site or tank configuration. Saving the site map stores the
 * dispenser and nozzle counts in settings, then rewrites the HoseMaps rows under a static
 * semaphore. Calibration status combines a tank row, its newest calibration record and two
 * strapping tables, one of which has per-row values derived against the other.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Mvc;

using Valdelio.Dbsch;
using Valdelio.Models;
using AutoMapper;
using Valdelio.Repositories;
using Valdelio.Helpers;
using Valdelio.Services;
using Microsoft.EntityFrameworkCore;
using Microsoft.Data.Sqlite;
using System.Collections.Generic;

namespace Valdelio.Controllers
{
    [CustomAuthorizeApi]
    [ApiController]
    [Route("api/v1")]
    public class TankAcrController : LxControllerBase
    {
        /// <summary>
        /// Static, so a single count is shared by the controller instances of all requests; only
        /// SaveHoseMaps takes it, which serialises concurrent site-map rewrites.
        /// </summary>
        private static readonly SemaphoreSlim _setupSemaphore = new SemaphoreSlim(1);
        private readonly DataContext _context;
        private readonly IMapper _mapper;
        private readonly AtgService _atgService;


        public TankAcrController(DataContext context, IMapper mapper, AtgService atgService,
                                IConfigurationRepository configRepository) : base(configRepository)
        {
            _context = context;
            _mapper = mapper;
            _atgService = atgService;
        }

        /// <summary>
        /// Returns the stored hose mappings padded with blank entries so every configured pump and
        /// nozzle of both positions appears. Example: with 2 dispensers, 3 nozzles and only (pos 1,
        /// pump 1, hose 1) stored, hoses 2–3 are added for pump 1 and hoses 1–3 for pump 2, giving
        /// six rows for position 1. Stored rows beyond the configured counts are kept.
        /// </summary>
        [HttpGet("site_mapping")]
        public async Task<ActionResult<SiteMapModel>> GetHoseMaps()
        {
            var settings = _configRepository.GetSettingsAsync().Result;
            var hoses = await _context.HoseMaps.ToListAsync();
            var dbHoseMaps = hoses;
            var hoseMaps = _mapper.Map<List<HoseMapModel>>(dbHoseMaps);

            for (long pump = 1; pump <= settings.Site.NumberOfDispensers; pump++)
            {
                // Adds a hose 1 entry for each pump even when NumberOfNozzles is 0 and the inner
                // loop adds nothing.
                if (!hoseMaps.Any(d => d.PosNumber == 1 && d.PumpNumber == pump))
                {
                    var map = new HoseMapModel();
                    map.PosNumber = 1;
                    map.PumpNumber = pump;
                    map.HoseNumber = 1;
                    hoseMaps.Add(map);
                }
                for (long hose = 1; hose <= settings.Site.NumberOfNozzles; hose++)
                {
                    if (!hoseMaps.Any(d => d.PosNumber == 1 && d.PumpNumber == pump && d.HoseNumber == hose))
                    {
                        var map = new HoseMapModel();
                        map.PosNumber = 1;
                        map.PumpNumber = pump;
                        map.HoseNumber = hose;
                        hoseMaps.Add(map);
                    }
                }
            }
            // Same padding for position 2, driven by the second set of counts.
            for (long pump = 1; pump <= settings.Site.NumberOfDispensers2; pump++)
            {
                if (!hoseMaps.Any(d => d.PosNumber == 2 && d.PumpNumber == pump))
                {
                    var map = new HoseMapModel();
                    map.PosNumber = 2;
                    map.PumpNumber = pump;
                    map.HoseNumber = 1;
                    hoseMaps.Add(map);
                }
                for (long hose = 1; hose <= settings.Site.NumberOfNozzles2; hose++)
                {
                    if (!hoseMaps.Any(d => d.PosNumber == 2 && d.PumpNumber == pump && d.HoseNumber == hose))
                    {
                        var map = new HoseMapModel();
                        map.PosNumber = 2;
                        map.PumpNumber = pump;
                        map.HoseNumber = hose;
                        hoseMaps.Add(map);
                    }
                }
            }

            // Sorted by position, then pump, then hose, so the site map receives the entries in
            // this order whatever the database or padding order was.
            var sortedHoseMaps = hoseMaps.OrderBy(p => p.PosNumber).ThenBy(d => d.PumpNumber).ThenBy(h => h.HoseNumber).ToList();
            var siteMap = _mapper.Map<SiteMapModel>(sortedHoseMaps);
            // The counts and offsets come from settings, not from the hose rows.
            siteMap.NumberOfDispensers = settings.Site.NumberOfDispensers;
            siteMap.NumberOfNozzles = settings.Site.NumberOfNozzles;
            siteMap.DispenserIndexOffset = settings.Site.DispenserIndexOffset;
            siteMap.NozzleIndexOffset = settings.Site.NozzleIndexOffset;
            siteMap.NumberOfDispensers2 = settings.Site.NumberOfDispensers2;
            siteMap.NumberOfNozzles2 = settings.Site.NumberOfNozzles2;
            siteMap.DispenserIndexOffset2 = settings.Site.DispenserIndexOffset2;
            siteMap.NozzleIndexOffset2 = settings.Site.NozzleIndexOffset2;

            return siteMap;
        }

        /// <summary>
        /// Stores the counts and offsets first, then makes the HoseMaps table match the posted
        /// mapping: rows absent from it are deleted, matching rows are updated and new rows are
        /// added, all in one SaveChanges. After a successful save the semaphore is released, the
        /// ATG service reloads the site configuration, and the running timestamp is updated.
        /// </summary>
        [HttpPost("save_site_mapping")]
        public async Task<ActionResult> SaveHoseMaps(SiteMapModel siteMap)
        {
            var settings = await _configRepository.GetSettingsAsync();

            // save number of dispensers, nozzles and offsets
            // to settings first, required for used number checks
            var config = new SettingsModel();
            // The settings are saved before the semaphore is taken and outside its try, so a
            // failure later in the method leaves the new counts stored.
            config.Site = settings.Site;
            config.Site.NumberOfDispensers = siteMap.NumberOfDispensers;
            config.Site.NumberOfNozzles = siteMap.NumberOfNozzles;
            config.Site.DispenserIndexOffset = siteMap.DispenserIndexOffset;
            config.Site.NozzleIndexOffset = siteMap.NozzleIndexOffset;
            config.Site.NumberOfDispensers2 = siteMap.NumberOfDispensers2;
            config.Site.NumberOfNozzles2 = siteMap.NumberOfNozzles2;
            config.Site.DispenserIndexOffset2 = siteMap.DispenserIndexOffset2;
            config.Site.NozzleIndexOffset2 = siteMap.NozzleIndexOffset2;
            await _configRepository.SetSettingsAsync(config);

            await _setupSemaphore.WaitAsync();
            try
            {

            // update hose maps
            var hoses = _mapper.Map<List<HoseMapModel>>(siteMap);
            var dbHoseMaps = await _context.HoseMaps.ToListAsync();

            // delete unused dbHoseMaps
            if (hoses.Count > 0 || siteMap.NumberOfDispensers == 0 || siteMap.NumberOfDispensers2 == 0)
            {
                // Runs only when the posted mapping has entries or either dispenser count is 0; an
                // empty mapping with both counts nonzero leaves existing rows untouched. Matching
                // is on the (position, pump, hose) triple, and Remove only marks the row for
                // deletion until SaveChangesAsync.
                for (var i = dbHoseMaps.Count - 1; i >= 0; i--)
                {
                    var found = hoses.Any(h =>
                        h.PosNumber == dbHoseMaps[i].PosNumber &&
                        h.PumpNumber == dbHoseMaps[i].PumpNumber &&
                        h.HoseNumber == dbHoseMaps[i].HoseNumber);
                    if (!found)
                    {
                        // Entry needs to be deleted in database
                        _context.HoseMaps.Remove(dbHoseMaps[i]);
                    }
                }
            }

            // update dbHoseMaps
            foreach(var hose in hoses)
            {
                var dbHose = dbHoseMaps.Where(h =>
                    h.PosNumber == hose.PosNumber &&
                    h.PumpNumber == hose.PumpNumber &&
                    h.HoseNumber == hose.HoseNumber).FirstOrDefault();
                // With no row for this triple yet, a new entity is added to the context and then
                // filled by the mapper below; the mapper writes into that tracked instance, so the
                // save sees its values.
                if (dbHose == null)
                {
                    dbHose = new HoseMaps();
                    await _context.HoseMaps.AddAsync(dbHose);
                }
                dbHose = _mapper.Map(hose, dbHose);
            }

            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                // Each failure branch releases the semaphore itself before returning 500, because
                // returning here skips the release that follows the outer try.
                _setupSemaphore.Release();
                return StatusCode(500, new { error = "Error saving site map data" });
            }
            catch (SqliteException ex)
            {
                Logger.Log(Logger.MIdCtrls, Logger.Level.Info, $"Sqlite exception {ex.Message}");
                _setupSemaphore.Release();
                return StatusCode(500, new { error = "Error saving site map data" });
            }

            }
            catch
            {
                // Any other exception releases the semaphore and is rethrown, so an unexpected
                // error does not leave it held.
                _setupSemaphore.Release();
                throw;
            }

            // Released before the service update, so the site reload and the timestamp update run
            // outside the lock.
            _setupSemaphore.Release();

            // reload LX configuration from database
            _atgService.UpdateSiteConfig();
            await UpdateRunningTimestamp();

            return Ok(new { message = "Site map saved successfully" });
        }

        /// <summary>
        /// Loads a strapping table with its rows ordered by LevelMm; an unknown id yields an empty
        /// table rather than null.
        /// </summary>
        private async Task<StraptableModel> GetStraptable(long id)
        {
            var Straptable = new StraptableModel();
            Straptable.Details = new List<StraptableDetailsModel>();
            var st = await _context.Straptables
                        .Where(r => r.Id == id)
                        .Include(s => s.Details)
                        .FirstOrDefaultAsync();
            if (st != null)
            {
                Straptable = _mapper.Map<StraptableModel>(st);
                Straptable.Details = new List<StraptableDetailsModel>(Straptable.Details.OrderBy(d => d.LevelMm).ToList());
            }
            return Straptable;
        }

        /// <summary>
        /// Loads the table as GetStraptable does, then fills the derived values for each row.
        /// Example: levels 0, 100 and 200 mm with volumes 0, 500 and 1200 L give segment volumes 0,
        /// 500 and 700 and segment heights 0, 100 and 100, with each reference volume read from
        /// referenceStraptable at that row's level.
        /// </summary>
        private async Task<StraptableModel> GetAcrStraptable(long id, StraptableModel referenceStraptable)
        {
            var Straptable = new StraptableModel();
            Straptable.Details = new List<StraptableDetailsModel>();
            var st = await _context.Straptables
                        .Where(r => r.Id == id)
                        .Include(s => s.Details)
                        .FirstOrDefaultAsync();
            if (st != null)
            {
                Straptable = _mapper.Map<StraptableModel>(st);
                Straptable.Details = new List<StraptableDetailsModel>(Straptable.Details.OrderBy(d => d.LevelMm).ToList());
            }

            // Fix up heights and volume derivatives that are not set by the mapper
            if (Straptable.Details.Count > 0)
            {
                // The first row has no predecessor, so its segment and reference values are set to
                // 0 rather than derived, whatever its level.
                Straptable.Details[0].SegmentVolume = 0;
                Straptable.Details[0].ReferenceVolume = 0;
                Straptable.Details[0].SegmentHeight = 0;
            }
            for (var i = 1; i < Straptable.Details.Count; i++)
            {
                // Each difference relies on the ascending LevelMm order set above.
                Straptable.Details[i].SegmentVolume = Straptable.Details[i].VolumeLt - Straptable.Details[i - 1].VolumeLt;
                Straptable.Details[i].ReferenceVolume = referenceStraptable.GetVolume(Straptable.Details[i].LevelMm);
                Straptable.Details[i].SegmentHeight = Straptable.Details[i].LevelMm - Straptable.Details[i - 1].LevelMm;
            }
            return Straptable;
        }

        /// <summary>
        /// Builds calibration status for the tank whose TankNumber equals id, or returns null if
        /// there is none. The newest calibration by CalculatedOn is mapped onto the tank model.
        /// Without any calibration, a blank record carrying only the tank number is mapped instead.
        /// </summary>
        private async Task<AutocalibrationStatusModel> GetAcrStatus(long id)
        {
            // get ACR tank
            var dbTank = await _context.Tanks.Where(t => t.TankNumber == id).FirstOrDefaultAsync();
            if (dbTank == null)
            {
                return null;
            }
            var tank = _mapper.Map<AutocalibrationStatusModel>(dbTank);

            // get last successful or rejected calibration
            var cals = await _context.Calibrations.Where(r => r.TankNumber == tank.TankNumber)
                                        .OrderByDescending(r => r.CalculatedOn)
                                        .FirstOrDefaultAsync();
            if (cals == null)
            {
                cals = new Calibrations();
                cals.TankNumber = tank.TankNumber;
            }
            var calibration = _mapper.Map<AutocalibrationModel>(cals);

            // get tank info
            _mapper.Map(calibration, tank);

            // get straptables
            tank.ReferenceStraptable = await GetStraptable(dbTank.StraptableId ?? 0);
            // The reference table uses the tank row's StraptableId, with null read as id 0. The
            // derived table uses tank.StraptableId as left by the two mappings, and its rows are
            // compared against the reference.
            tank.Straptable = await GetAcrStraptable(tank.StraptableId, tank.ReferenceStraptable);

            return tank;
        }

        [HttpGet("calibration/{id}")]
        public async Task<ActionResult<AutocalibrationStatusModel>> GetCalibration(long id)
        {
            var tank = await GetAcrStatus(id);
            if (tank == null)
            {
                return NotFound(new { error = "Invalid tankNumber" });
            }
            return tank;
        }

        [HttpPost("calibration_start/{id}")]
        public async Task<ActionResult> StartCalibration(long id, [FromQuery] int type)
        {
            // FindAsync looks up by primary key, whereas GetAcrStatus and SelectCalibrationTable
            // match on TankNumber.
            var tank = await _context.Tanks.FindAsync(id);
            if (tank == null)
            {
                return NotFound(new { error = "Invalid tankNumber" });
            }
            if (!tank.AutoCalibrationEnabled)
            {
                return BadRequest(new { error = "Tank not in ACR mode" });
            }
            // A null TankGroup is treated as 0 and passes; any other group value is refused as
            // manifolded.
            if (tank.TankGroup.GetValueOrDefault(0) != 0)
            {
                return BadRequest(new { error = "Cannot calibrate manifolded tank" });
            }
            // type is passed through unchecked, and a false result from the service is reported as
            // an unknown tank.
            var ret = _atgService.StartCalibration(id, type);
            if (!ret)
            {
                return NotFound(new { error = "Invalid tankNumber" });
            }
            Logger.Log(Logger.MIdCtrls, Logger.Level.Info, $"Calibration start for tank {id}, type {type}");
            return Ok(new { message = "Tank calibration started successfully" });
        }

        [HttpPost("calibration_stop/{id}")]
        public ActionResult StopCalibration(long id)
        {
            // There is no database check here; the service result alone decides between 404 and
            // 200.
            var ret = _atgService.StopCalibration(id);
            if (!ret)
            {
                return NotFound(new { error = "Invalid tankNumber" });
            }
            Logger.Log(Logger.MIdCtrls, Logger.Level.Info, $"Calibration stop for tank {id}");
            return Ok(new { message = "Tank calibration stopped" });
        }

        [HttpPost("calibration_select_table/{id}")]
        public async Task<ActionResult> SelectCalibrationTable(long id, [FromQuery] int table)
        {
            // get ACR tank
            var dbTank = await _context.Tanks.Where(r => r.TankNumber == id).FirstOrDefaultAsync();
            if (dbTank == null)
            {
                return NotFound(new { error = "Invalid tankNumber" });
            }
            if (!dbTank.AutoCalibrationEnabled)
            {
                return BadRequest(new { error = "Tank not in ACR mode" });
            }
            // Only 0 and 1 are accepted; 1 selects the calibrated table and 0 the other one.
            if (table != 0 && table != 1)
            {
                return BadRequest(new { error = "Invalid parameter" });
            }

            dbTank.UseCalibratedStraptable = (table == 1);

            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                return StatusCode(500, new { error = "Error saving strapping table" });
            }
            catch (SqliteException ex)
            {
                Logger.Log(Logger.MIdCtrls, Logger.Level.Info, $"Sqlite exception {ex.Message}");
                return StatusCode(500, new { error = "Error saving strapping table" });
            }

            // Runs only after a successful save: the repository reloads tanks, and then the ATG
            // service updates its tank configuration.
            _configRepository.ReloadTanks();
            _atgService.UpdateTankConfig();

            return Ok(new { message = "Strapping table selected" });
        }

        [HttpGet("calibration_evaluation/{id}")]
        public async Task<ActionResult<AutocalibrationEvaluationModel>> GetCalibrationEvaluation(long id, [FromQuery] int days)
        {
            // The evaluation spans at least two days; for example, days=0 or a missing query value
            // becomes 2.
            if (days < 2) days = 2;
            var tank = await GetAcrStatus(id);
            if (tank == null)
            {
                return NotFound(new { error = "Invalid tankNumber" });
            }

            // A new evaluator is created for each request; it is given the context, and its
            // TankEvaluation holds the result once EvaluateCalibration completes.
            var evaluator = new AcrEvaluator(_context, _mapper);
            await evaluator.EvaluateCalibration(tank, days, _atgService.Diagnostic());

            return evaluator.TankEvaluation;
        }

        [HttpGet("pos_testvend/{id}")]
        public async Task<ActionResult<TestVendPosModel>> GetPosTestvend(long id)
        {
            TestVendPosModel? ret = null;
            // Tank data comes from configurtion not from database
            var dbTank = await _configRepository.GetTankAsync(id);
            if (dbTank == null)
            {
                return BadRequest(new { errorCode = "3", error = "Invalid tank number" });
            }
            if (!dbTank.AutoCalibrationEnabled)
            {
                return BadRequest(new { errorCode = "4", error = "Tank is not an ACR tank" });
            }
            // The service is queried by tank number; a null reply is reported with the same code 3
            // as an unknown tank.
            ret = _atgService.GetTankTestVendPos((uint)id); 
            if (ret == null)
            {
                return BadRequest(new { errorCode = "3", error = "Invalid tank number" });
            }
            return ret;
        }

        [HttpPost("pos_testvend")]
        public async Task<ActionResult<TestVendPosModel>> SetPosTestvend(TestVendPosModel testvend)
        {
            // Tank data comes from configurtion not from database
            var dbTank = await _configRepository.GetTankAsync(testvend.TankNumber);
            if (dbTank == null)
            {
                return BadRequest(new { errorCode = "3", error = "Invalid tank number" });
            }
            if (!dbTank.AutoCalibrationEnabled)
            {
                return BadRequest(new { errorCode = "4", error = "Tank is not an ACR tank" });
            }
            // In a tank group, only the tank with GroupOrderIdx 1 may set test-vend values.
            if (dbTank.TankGroup != 0 && dbTank.GroupOrderIdx != 1)
            {
                return BadRequest(new { errorCode = "6", error = "Tank is not the main tank in the group" });
            }
            // The posted model is returned as received once the service call has completed.
            await _atgService.SetTankTestVendPos(testvend);
            return testvend;
        }
    }
}
