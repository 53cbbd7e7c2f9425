/*
 * Exposes the api/v1 endpoints that read and change LLD line configuration and that send STP
 * activation, calibration commands and alarm acknowledgements to AtgService. Reads take the LLD
 * list from the configuration repository and add live measurement, sequence and status data from
 * AtgService. Writes load the Llds row with its Relays and LldShutdowns through the DataContext,
 * merge the request into those collections and save. The configuration-changing endpoints end
 * successful runs by reloading the repository and then calling AtgService.UpdateLineConfig, and
 * most of them then call UpdateRunningTimestamp; only the LldConfig post is serialized by the
 * shared semaphore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;
using Valdelio.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Valdelio.Repositories;
using Valdelio.Helpers;

namespace Valdelio.Controllers
{
    /// <summary>
    /// Every action needs both the standard Authorize check and CustomAuthorizeApi, and every route
    /// sits under api/v1.
    /// </summary>
    [ApiController]
    [Route("api/v1")]
    [Authorize]
    [CustomAuthorizeApi]
    public class LldsController : LxControllerBase
    {
        /// <summary>
        /// Static, so one permit is shared by every controller instance; ASP.NET Core creates a
        /// controller per request, so an instance field would serialize nothing.
        /// </summary>
        private static readonly SemaphoreSlim _setupSemaphore = new SemaphoreSlim(1);
        private readonly DataContext _context;
        private readonly IMapper _mapper;
        private readonly AtgService _atgService;

        public LldsController(DataContext context, IMapper mapper, AtgService atgService, IConfigurationRepository configRepository)
            : base(configRepository)  // Pass configRepository to base controller
        {
            _context = context;
            _mapper = mapper;
            _atgService = atgService;
        }

        /// <summary>
        /// Blocks on the repository's task through Result and narrows the returned count to int.
        /// </summary>
        private int NumberOfLlds()
        {
            return (int)_configRepository.NumberOfLlds().Result;
        }

        [HttpGet("llds")]
        public async Task<ActionResult<IEnumerable<LldConfigModel>>> GetLlds()
        {
            // Map the repository's LLD list to response models, then fill each model's Measurement
            // and Sequence from AtgService's live data, keyed by LldNumber.
            var llds = await _configRepository.GetLldsAsync();
            List<LldConfigModel> models = _mapper.Map<List<LldConfigModel>>(llds);
            foreach(var model in models)
            {
                model.Measurement = _atgService.GetLineData(model.LldNumber);
                model.Sequence = _atgService.GetLineSequence(model.LldNumber);
            }
            return models;
        }
        
        [HttpGet("llds_headers")]
        public async Task<ActionResult<IEnumerable<LldHeaderModel>>> GetLldHeaders()
        {
            // Same list as GetLlds, but mapped to header models with no live AtgService data
            // added.
            var llds = await _configRepository.GetLldsAsync();
            List<LldHeaderModel> models = _mapper.Map<List<LldHeaderModel>>(llds);
            return models;
        }

        [HttpGet("lld_status/{id}")]
        public async Task<ActionResult<LldStatusModel>> GetLldStatus(long id)
        {
            // A null from GetLldAsync becomes a 404 before any live data is read.
            var llds = await _configRepository.GetLldAsync(id);
            if (llds == null)
            {
                return NotFound(new { Message = "Invalid lldNumber" });
            }
            LldStatusModel model = _mapper.Map<LldStatusModel>(llds);
            model.Measurement = _atgService.GetLineData(model.LldNumber);
            model.Sequence = _atgService.GetLineSequence(model.LldNumber);
            return model;
        }

        [HttpPost("lld")]
        public async Task<ActionResult<LldConfigModel>> LldConfig(LldConfigModel lld)
        {
            // A single static semaphore serializes every LldConfig call across all requests, so
            // two posts for the same new number cannot both create a row. Every return path after
            // this wait must release it. Any other exception releases it before propagating.
            Dbsch.Llds dbLld;
            await _setupSemaphore.WaitAsync();
            try
            {
            // Load the existing row with both child collections, so that the merge steps below see
            // the current relays and shutdowns and the context tracks removals from LldShutdowns.
            dbLld = await _context.Llds
                .Where(r => r.LldNumber == lld.LldNumber)
                .Include(r => r.Relays)
                .Include(r => r.LldShutdowns)
                .FirstOrDefaultAsync();
            if (dbLld == null)
            {
                // With no row for this number, an empty one is added and saved at once, before the
                // request is mapped onto it.
                dbLld = new Dbsch.Llds();
                await _context.Llds.AddAsync(dbLld);
                try
                {
                    await _context.SaveChangesAsync(); // Save here to get the LldNumber
                }
                catch (SqliteException e)
                {
                    // A return inside the try skips the outer catch, which runs only for
                    // exceptions, so this path releases the semaphore itself before answering 500.
                    Logger.Log(Logger.Src.LxController, Logger.Level.Info, "Sqlite exception " + e.Message);
                    _setupSemaphore.Release();
                    return StatusCode(500, new { Message = "Error adding lld" });
                }
                catch (DbUpdateConcurrencyException)
                {
                    _setupSemaphore.Release();
                    return NotFound();
                }
            }
            // Copy the request's values onto the tracked row, whether it was just created or
            // loaded.
            _mapper.Map<Valdelio.Models.LldConfigModel, Dbsch.Llds>(lld, dbLld);

            // Handle relays
            foreach (var relay in lld.Relays)
            {
                // Relays are matched on RelayNumber and Location together: a match is updated in
                // place, otherwise a new row is appended. Stored relays absent from the request
                // are kept. Example: with relays 1 and 2 stored at one location and a request for
                // relay 2 there and relay 3 elsewhere, relay 2 is updated, relay 3 is added and
                // relay 1 stays.
                dbLld.Relays ??= new List<Dbsch.Relays>();
                var map = dbLld.Relays.Where(r => (r.RelayNumber == relay.RelayNumber && r.Location == relay.Location)).FirstOrDefault();
                if (map == null)
                {
                    map = new Dbsch.Relays();
                    dbLld.Relays.Add(map);
                }
                _mapper.Map<LldRelayModel, Dbsch.Relays>(relay, map);
            }

            // Remove unused shutdowns
            if (dbLld.LldShutdowns != null)
            {
                // Drop stored shutdowns that no request entry matches on DeviceType, DeviceNumber
                // and all three event masks. ToList materializes the matches first, so removing
                // items does not change the collection being enumerated. A stored row whose masks
                // differ from the request counts as unmatched and is removed, then re-added as a
                // new row by the loop below.
                dbLld.LldShutdowns.Where(s1 => !lld.LldShutdowns.Any(s2 =>
                    s1.DeviceType == s2.DeviceType &&
                    s1.DeviceNumber == s2.DeviceNumber &&
                    s2.TriggerStatusEx.EventMask1 == s1.TriggerStatus &&
                    s2.TriggerStatusEx.EventMask2 == s1.TriggerStatus2 &&
                    s2.TriggerStatusEx.EventMask3 == s1.TriggerStatus3))
                .ToList()
                .ForEach(r => dbLld.LldShutdowns.Remove(r));
            }

            // Handle shutdowns
            foreach (var trigger in lld.LldShutdowns)
            {
                dbLld.LldShutdowns ??= new List<Dbsch.LldShutdowns>();
                // Uses the same five-field key as the removal step, so every stored row that
                // survived that step is found here and updated rather than duplicated.
                var map = dbLld.LldShutdowns.Where(r => (r.DeviceType == trigger.DeviceType && r.DeviceNumber == trigger.DeviceNumber &&
                                                        r.TriggerStatus == trigger.TriggerStatusEx.EventMask1 &&
                                                        r.TriggerStatus2 == trigger.TriggerStatusEx.EventMask2 &&
                                                        r.TriggerStatus3 == trigger.TriggerStatusEx.EventMask3)
                                                    ).FirstOrDefault();
                if (map == null)
                {
                    map = new Dbsch.LldShutdowns();
                    dbLld.LldShutdowns.Add(map);
                }
                _mapper.Map<LldShutdownModel, Dbsch.LldShutdowns>(trigger, map);

                // hack: remove known default configuration
                if (map.TriggerStatus == 0 && map.TriggerStatus2 == 0 && map.TriggerStatus3 == 0)
                {
                    // No entry whose three trigger statuses are all zero after mapping is saved. A
                    // new one is taken out right after being added, and a matched stored one is
                    // deleted. Example: an incoming entry with masks 0, 0, 0 leaves no row after
                    // the save.
                    dbLld.LldShutdowns.Remove(map);
                }
            }

            // Marks the parent for update, so the row and its changed child collections are
            // written by the single SaveChangesAsync that follows.
            _context.Update(dbLld);
            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                // A concurrency conflict, where the row changed or vanished since it was loaded,
                // answers 404 after releasing the semaphore.
                _setupSemaphore.Release();
                return NotFound();
            }
            }
            catch
            {
                _setupSemaphore.Release();
                throw;
            }
            // The semaphore is released before the reload, so the repository reload, the
            // line-config update and the timestamp run outside the serialized section.
            _setupSemaphore.Release();
            _configRepository.ReloadLlds();
            _atgService.UpdateLineConfig();
            // update the timestamp so all clients reload the configuration
            await UpdateRunningTimestamp();
            // The response is built from the saved entity, so it shows the values after the merge
            // and after the all-zero shutdowns are dropped.
            return _mapper.Map<LldConfigModel>(dbLld);
        }

        [HttpDelete("lld/{id}")]
        public async Task<ActionResult> LldDelete(long id)
        {
            // Loads every LLD with its children, ordered by number, then removes the first one
            // whose LldNumber equals id. The children are loaded so that the context tracks them
            // along with the parent it removes.
            var lxObjects = await _context.Llds.OrderBy(r => r.LldNumber)
                 .Include(r => r.Relays)
                 .Include(r => r.LldShutdowns)
                 .ToListAsync();
            bool foundLx = false;
            foreach (var lx in lxObjects)
            {
                if (lx.LldNumber == id)
                {
                    _context.Llds.Remove(lx);
                    foundLx = true;
                    break;
                }
            }

            if (foundLx)
            {
                // Both kinds of save failure answer 500, and only the SQLite error is logged.
                try
                {
                    await _context.SaveChangesAsync();
                }
                catch (DbUpdateConcurrencyException)
                {
                    return StatusCode(500, new { Message = "Error deleting lld" });
                }
                catch (SqliteException e)
                {
                    Logger.Log(Logger.Src.LxController, Logger.Level.Info, "Sqlite exception " + e.Message);
                    return StatusCode(500, new { Message = "Error deleting lld" });
                }
            }
            _configRepository.ReloadLlds();
            _atgService.UpdateLineConfig();
            // update the timestamp so all clients reload the configuration
            await UpdateRunningTimestamp();
            return Ok(new { Message = "Lld deleted" });
        }

        [HttpPost("lld_relays")]
        public async Task<ActionResult<LldConfigModel>> LldRelays(LldRelaysModel lldRelays)
        {
            // Unlike LldConfig, this runs without the semaphore and answers 404 for an unknown
            // number instead of creating a row. Only relays are merged, using the same RelayNumber
            // and Location key; shutdowns are loaded but left as they are.
            var dbLld = await _context.Llds
                .Where(r => r.LldNumber == lldRelays.LldNumber)
                .Include(r => r.Relays)
                .Include(t => t.LldShutdowns)
                .FirstOrDefaultAsync();
            if (dbLld == null)
            {
                return NotFound(new { Message = "Invalid lldNumber" });
            }

            // Handle relays
            foreach (var relay in lldRelays.Relays)
            {
                dbLld.Relays ??= new List<Dbsch.Relays>();
                var map = dbLld.Relays.Where(r => (r.RelayNumber == relay.RelayNumber && r.Location == relay.Location)).FirstOrDefault();
                if (map == null)
                {
                    map = new Dbsch.Relays();
                    dbLld.Relays.Add(map);
                }
                _mapper.Map<LldRelayModel, Dbsch.Relays>(relay, map);
            }
            _context.Update(dbLld);
            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                return StatusCode(500, new { Message = "Error saving data" });
            }
            _configRepository.ReloadLlds();
            _atgService.UpdateLineConfig();
            // update the timestamp so all clients reload the configuration
            await UpdateRunningTimestamp();
            return _mapper.Map<LldConfigModel>(dbLld);
        }

        [HttpPost("stp_shutdown")]
        public async Task<ActionResult<LldConfigModel>> LldShutdowns(LldShutdownsModel lldShutdowns)
        {
            // Replaces the shutdown set of an existing LLD with TriggerSources, using the same
            // remove-then-merge steps and all-zero removal as LldConfig. It leaves relays alone
            // and does not take the semaphore.
            var dbLld = await _context.Llds
                .Where(r => r.LldNumber == lldShutdowns.LldNumber)
                .Include(r => r.Relays)
                .Include(t => t.LldShutdowns)
                .FirstOrDefaultAsync();
            if (dbLld == null)
            {
                return NotFound(new { Message = "Invalid lldNumber" });
            }

            // Remove unused shutdowns
            if (dbLld.LldShutdowns != null)
            {
                dbLld.LldShutdowns.Where(s1 => !lldShutdowns.TriggerSources.Any(s2 =>
                    s1.DeviceType == s2.DeviceType &&
                    s1.DeviceNumber == s2.DeviceNumber &&
                    s2.TriggerStatusEx.EventMask1 == s1.TriggerStatus &&
                    s2.TriggerStatusEx.EventMask2 == s1.TriggerStatus2 &&
                    s2.TriggerStatusEx.EventMask3 == s1.TriggerStatus3))
                .ToList()
                .ForEach(r => dbLld.LldShutdowns.Remove(r));
            }

            // Handle shutdowns
            foreach (var trigger in lldShutdowns.TriggerSources)
            {
                dbLld.LldShutdowns ??= new List<Dbsch.LldShutdowns>();
                var map = dbLld.LldShutdowns.Where(r => (r.DeviceType == trigger.DeviceType && r.DeviceNumber == trigger.DeviceNumber &&
                                                        r.TriggerStatus == trigger.TriggerStatusEx.EventMask1 &&
                                                        r.TriggerStatus2 == trigger.TriggerStatusEx.EventMask2 &&
                                                        r.TriggerStatus3 == trigger.TriggerStatusEx.EventMask3)
                                                    ).FirstOrDefault();
                if (map == null)
                {
                    map = new Dbsch.LldShutdowns();
                    dbLld.LldShutdowns.Add(map);
                }
                _mapper.Map<LldShutdownModel, Dbsch.LldShutdowns>(trigger, map);

                // hack: remove known default configuration
                if (map.TriggerStatus == 0 && map.TriggerStatus2 == 0 && map.TriggerStatus3 == 0)
                {
                    dbLld.LldShutdowns.Remove(map);
                }
            }

            _context.Update(dbLld);
            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                return StatusCode(500, new { Message = "Error saving data" });
            }
            _configRepository.ReloadLlds();
            _atgService.UpdateLineConfig();
            return _mapper.Map<LldConfigModel>(dbLld);
        }

        [HttpPost("stp_activate")]
        public async Task<ActionResult> StpActivation(LldStpActivationModel activation)
        {
            // Only checks that the LLD exists in the repository; ActivationTime goes to AtgService
            // unchanged.
            var llds = await _configRepository.GetLldAsync(activation.LldNumber);
            if (llds == null)
            {
                return NotFound(new { Message = "Invalid lldNumber" });
            }
            _atgService.ActivateStp(activation.LldNumber, activation.ActivationTime);
            return Ok(new { Message = "STP activated" });
        }

        [HttpPost("lld_calibration_start")]
        public async Task<ActionResult> LldCalibrationStart(LldCalibrationConfiguration configuration)
        {
            try
            {
                // The existence check runs before validation, so an unknown LLD gets a 404 even
                // when its values are also out of range.
                var dbLld = await _context.Llds.Where(r => r.LldNumber == configuration.LldNumber).FirstOrDefaultAsync();
                if (dbLld == null)
                {
                    return NotFound(new { Message = $"LLD #{configuration.LldNumber} Not Found!" });
                }
                // LeakGenerator must lie in (0, 3.5]: 3.5 passes, while 0 and 3.6 fail.
                if (configuration.LeakGenerator <= 0 || configuration.LeakGenerator > 3.5)
                {
                    return BadRequest(new { Message = $"Invalid Leak Value" });
                }
                // Cycles must lie from 3 to 12 inclusive: 3 and 12 pass, while 2 and 13 fail.
                if (configuration.Cycles < 3 || configuration.Cycles > 12)
                {
                    return BadRequest(new { Message = $"Invalid Cycles Value [3-12]" });
                }

                _atgService.LldStartCalibration(configuration);
                return Ok();
            }
            catch (Exception e)
            {
                // Any exception, including one thrown by AtgService, becomes a 500 that carries
                // its message.
                return StatusCode(500, new { e.Message });
            }
        }

        [HttpPost("lld_calibration_stop")]
        public async Task<ActionResult> LldCalibrationStop(LldCalibrationConfiguration configuration)
        {
            try
            {
                var dbLld = await _context.Llds.Where(r => r.LldNumber == configuration.LldNumber).FirstOrDefaultAsync();
                if (dbLld == null)
                {
                    return NotFound(new { Message = $"LLD #{configuration.LldNumber} Not Found!" });
                }
                // Only LldNumber from the body is used to stop the calibration.
                _atgService.LldStopCalibration(configuration.LldNumber);
                return Ok();
            }
            catch (Exception e)
            {
                return StatusCode(500, new { e.Message });
            }
        }

        [HttpGet("lld_calibration_status")]
        public async Task<ActionResult<IEnumerable<LldCalibrationStatusModel>>> GetCalibrationStatus()
        {
            // One status entry per LLD in the repository list, in that list's order, each supplied
            // by AtgService.
            var llds = await _configRepository.GetLldsAsync();
            var status = new List<LldCalibrationStatusModel>();
            foreach (var lld in llds)
            {
                status.Add(_atgService.GetLineCalibrationStatus(lld.LldNumber));
            }
            return status;
        }
        
        [HttpGet("lld_leak_test_status")]
        public async Task<ActionResult<IEnumerable<LldTestLeakStatusModel>>> GetTestLeakStatus()
        {
            // One leak-test status per LLD in the repository list, in that list's order, each
            // taken from AtgService.
            var llds = await _configRepository.GetLldsAsync();
            var status = new List<LldTestLeakStatusModel>();
            foreach (var lld in llds)
            {
                status.Add(_atgService.GetLineTestLeakStatus(lld.LldNumber));
            }
            return status;
        }

        [HttpPost("lld_ack/{id}")]
        public async Task<ActionResult> PostLldAck(long id)
        {
            var lld = await _context.Llds.Where(r => r.LldNumber == id).FirstOrDefaultAsync();
            if (lld == null)
            {
                return NotFound(new { Message = "Invalid lldNumber" });
            }
            // The row was matched on LldNumber equal to id, so its LldNumber is id here and the
            // fallback only converts the nullable type.
            await _atgService.AckLldAlarms(lld.LldNumber ?? 0);
            return Ok(new { Message = "Ack sent successfully" });
        }
    }
}
