/*
 * Serves the gui/v1 HTTP endpoints for the automatic tank gauge (ATG) GUI: the ATG offline status,
 * the list of automatically detected devices, and listing, creating or updating, and deleting
 * scheduled leak tests. Tank leak tests and line leak tests share one ScheduledTests table and are
 * told apart by a DeviceType/Type pair: 0/1 for tanks and 4/3 for lines. Each create, update or
 * delete is saved through DataContext first. Only after a successful save does the code call
 * AtgService to reload its tank or line schedule. Results go through two mapper steps: the entity
 * becomes a ScheduledTestModel, which then becomes the tank- or line-specific model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;
using Valdelio.Services;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Valdelio.Helpers;
using Valdelio.Results;
using Microsoft.Data.Sqlite;

namespace Valdelio.Controllers
{
    /// <summary>
    /// Every action in this controller goes through the CustomAuthorizeApi check.
    /// </summary>
    [ApiController]
    [CustomAuthorizeApi]
    [Route("gui/v1")]
    public class GuiSiteController : ControllerBase
    {
        /// <summary>
        /// Database context used to read and write detections and scheduled tests.
        /// </summary>
        private readonly DataContext _context;
        private readonly IMapper _mapper;
        /// <summary>
        /// Receives the offline-status query and is told to reload its schedules after each
        /// successful write.
        /// </summary>
        private readonly AtgService _atgService;

        public GuiSiteController(DataContext context, IMapper mapper, AtgService atgService)
        {
            _context = context;
            _mapper = mapper;
            _atgService = atgService;
        }

        // ATG Online Status
        [HttpGet("offline_status")]
        public ActionResult<OfflineModel> GetOfflineStatus()
        {
            // Returns the service's current status without any database access.
            var offlineModel = _atgService.GetOfflineStatus();
            return offlineModel;
        }

        // Automatic Device Detection
        [HttpGet("autodetections")]
        public async Task<ActionResult<IEnumerable<DetectionModel>>> GetDetections()
        {
            // Sorting by Device and then by Serial keeps the list in a stable order between
            // requests.
            var detections = await _context.Detections
                .OrderBy(r => r.Device)
                .ThenBy(r => r.Serial)
                .ToListAsync();

            var model = _mapper.Map<List<DetectionModel>>(detections);
            return model;
        }

        #region Scheduled Tank Leak Tests

        [HttpGet("scheduled_tank_leak_tests")]
        public async Task<ActionResult<IEnumerable<ScheduledTankLeakTestModel>>> GetScheduledTankLeakTests()
        {
            // Cutoff is five minutes before now, in UTC Unix seconds. For example, if now is
            // 1,000,000 the cutoff is 999,700, so a test at 999,700 is hidden and one at 999,701
            // is listed.
            var timeLimit = new DateTimeOffset(DateTime.Now).ToUniversalTime().ToUnixTimeSeconds();
            timeLimit -= 5 * 60;

            var tests = await _context.ScheduledTests
                .Where(r => r.DeviceType == 0 && r.Type == 1 && r.Time > timeLimit)
                .OrderBy(r => r.Number)
                .ToListAsync();

            // The entity is mapped to the shared ScheduledTestModel first and then to the
            // tank-specific model.
            var model = _mapper.Map<List<ScheduledTankLeakTestModel>>(_mapper.Map<List<ScheduledTestModel>>(tests));
            return model;
        }

        [HttpPost("scheduled_tank_leak_test")]
        public async Task<ActionResult<ScheduledTankLeakTestModel>> ScheduledTankLeakTestConfig(
            ScheduledTankLeakTestModel tankLeakTest)
        {
            var test = _mapper.Map<ScheduledTestModel>(tankLeakTest);

            // Looks for an existing row with the same device type, number and test type, so that a
            // POST updates that row instead of adding a duplicate.
            var scheduledTest = await _context.ScheduledTests.FirstOrDefaultAsync(r => r.DeviceType == test.DeviceType &&
                                                                                       r.Number == test.Number && r.Type == test.Type);

            if (scheduledTest == null)
            {
                // A new row starts as a tank leak test (0/1). AddAsync only tracks it, so if the
                // request is rejected below, nothing is written.
                scheduledTest = new ScheduledTests();
                scheduledTest.DeviceType = 0;
                scheduledTest.Number = test.Number;
                scheduledTest.Type = 1;
                await _context.ScheduledTests.AddAsync(scheduledTest);
            }

            // A time of 0 means "now"; it is replaced by the current UTC Unix time, which then
            // passes the check below.
            if (test.Time == 0)
            {
                test.Time = new DateTimeOffset(DateTime.Now).ToUniversalTime().ToUnixTimeSeconds();
            }

            // Uses the same five-minute grace as the listing. With the POST's "<" test, a time
            // exactly equal to the cutoff is accepted but then falls outside the listing's ">
            // cutoff" filter.
            var timeLimit = new DateTimeOffset(DateTime.Now).ToUniversalTime().ToUnixTimeSeconds();
            timeLimit -= 5 * 60;
            if (test.Time < timeLimit)
            {
                return BadRequest(new JsonErrorResponse<string>("Invalid scheduled time"));
            }

            // Copies the request values onto the tracked entity, so the save below becomes an
            // update for an existing row or an insert for a new one.
            _mapper.Map(test, scheduledTest);

            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                // entity no longer exists -- return 404 (NotFound).
                return NotFound();
            }
            catch (SqliteException)
            {
                // A database error during the save is reported as a 500 with a JSON error body.
                return StatusCode(StatusCodes.Status500InternalServerError, new JsonErrorResponse<string>("Error creating scheduled test"));
            }

            // Runs only after a successful save, so the service reloads the rows that were
            // persisted.
            _atgService.UpdateScheduledStaticTests();

            // The response is built from the saved entity rather than from the request.
            var retVal = _mapper.Map<ScheduledTankLeakTestModel>(_mapper.Map<ScheduledTestModel>(scheduledTest));
            return retVal;
        }

        [HttpDelete("scheduled_tank_leak_test/{tank}")]
        public async Task<ActionResult> ScheduledTankLeakTestDelete(long tank)
        {
            // The route value "tank" is matched against Number, and only tank leak tests (0/1) are
            // considered.
            var scheduledTest = await _context.ScheduledTests
                .Where(r => r.Number == tank && r.DeviceType == 0 && r.Type == 1)
                .FirstOrDefaultAsync();

            if (scheduledTest == null)
            {
                return NotFound(new JsonErrorResponse<string>("No scheduled test to delete"));
            }

            // Remove only marks the row. It is deleted when SaveChangesAsync succeeds.
            _context.ScheduledTests.Remove(scheduledTest);
            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                // Unlike the POST handler, which answers a concurrency failure with 404, a failed
                // delete answers with 500.
                return StatusCode(StatusCodes.Status500InternalServerError, new JsonErrorResponse<string>("Error deleting scheduled test"));
            }
            catch (Microsoft.Data.Sqlite.SqliteException ex)
            {
                // The SQLite message is logged at Info level before the 500 is returned.
                Logger.Log(Logger.MIdGuiCtrls, Logger.Level.Info, "Sqlite exception " + ex.Message);
                return StatusCode(StatusCodes.Status500InternalServerError, new JsonErrorResponse<string>("Error deleting scheduled test"));
            }

            // Tells the service to reload tank tests so the deleted schedule no longer runs.
            _atgService.UpdateScheduledStaticTests();

            return Ok(new JsonResponse<string>("Scheduled test deleted"));
        }

        #endregion

        #region Scheduled Line Leak Tests

        [HttpGet("scheduled_lld_leak_tests")]
        public async Task<ActionResult<IEnumerable<ScheduledLldLeakTestModel>>> GetScheduledLldLeakTests()
        {
            var timeLimit = new DateTimeOffset(DateTime.Now).ToUniversalTime().ToUnixTimeSeconds();
            timeLimit -= 5 * 60;

            // Line leak tests use DeviceType 4 and Type 3, with the same five-minute cutoff as the
            // tank listing.
            var tests = await _context.ScheduledTests
                .Where(r => r.DeviceType == 4 && r.Type == 3 && r.Time > timeLimit)
                .OrderBy(r => r.Number)
                .ToListAsync();

            var model = _mapper.Map<List<ScheduledLldLeakTestModel>>(_mapper.Map<List<ScheduledTestModel>>(tests));
            return model;
        }

        [HttpPost("scheduled_lld_leak_test")]
        public async Task<ActionResult<ScheduledLldLeakTestModel>> ScheduledLldLeakTestConfig(
            ScheduledLldLeakTestModel lineLeakTest)
        {
            var test = _mapper.Map<ScheduledTestModel>(lineLeakTest);

            // Same upsert lookup as for tank tests, keyed on the values mapped from the line
            // request.
            var scheduledTest = await _context.ScheduledTests.FirstOrDefaultAsync(r => r.DeviceType == test.DeviceType &&
                                                                                       r.Number == test.Number && r.Type == test.Type);

            if (scheduledTest == null)
            {
                // A new row starts as a line leak test (4/3) and is only written if validation and
                // the save succeed.
                scheduledTest = new ScheduledTests();
                scheduledTest.DeviceType = 4;
                scheduledTest.Number = test.Number;
                scheduledTest.Type = 3;
                await _context.ScheduledTests.AddAsync(scheduledTest);
            }

            if (test.Time == 0)
            {
                test.Time = new DateTimeOffset(DateTime.Now).ToUniversalTime().ToUnixTimeSeconds();
            }

            var timeLimit = new DateTimeOffset(DateTime.Now).ToUniversalTime().ToUnixTimeSeconds();
            timeLimit -= 5 * 60;
            // A zero time was set to now above, so only an explicit time more than five minutes in
            // the past is rejected.
            if (test.Time < timeLimit)
            {
                return BadRequest(new JsonErrorResponse<string>("Invalid scheduled time."));
            }

            _mapper.Map(test, scheduledTest);

            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                // entity no longer exists -- return 404 (NotFound).
                return NotFound();
            }
            catch (SqliteException)
            {
                return StatusCode(StatusCodes.Status500InternalServerError, new JsonErrorResponse<string>("Error creating scheduled test."));
            }

            // Line schedules are reloaded through UpdateScheduledLldTests, not the tank-test
            // refresh.
            _atgService.UpdateScheduledLldTests();

            var retVal = _mapper.Map<ScheduledLldLeakTestModel>(_mapper.Map<ScheduledTestModel>(scheduledTest));
            return retVal;
        }

        [HttpDelete("scheduled_lld_leak_test/{line}")]
        public async Task<ActionResult> ScheduledLldLeakTestDelete(long line)
        {
            // The route value "line" is matched against Number among line leak tests (4/3).
            var scheduledTest = await _context.ScheduledTests
                .Where(r => r.Number == line && r.DeviceType == 4 && r.Type == 3)
                .FirstOrDefaultAsync();

            if (scheduledTest == null)
            {
                return NotFound(new JsonErrorResponse<string>("No scheduled test to delete."));
            }

            _context.ScheduledTests.Remove(scheduledTest);
            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                return StatusCode(StatusCodes.Status500InternalServerError, new JsonErrorResponse<string>("Error deleting scheduled test."));
            }
            catch (Microsoft.Data.Sqlite.SqliteException ex)
            {
                Logger.Log(Logger.MIdGuiCtrls, Logger.Level.Info, "Sqlite exception " + ex.Message);
                return StatusCode(StatusCodes.Status500InternalServerError, new JsonErrorResponse<string>("Error deleting scheduled test."));
            }

            // Runs only after the delete has been saved.
            _atgService.UpdateScheduledLldTests();

            return Ok(new JsonResponse<string>("Scheduled test deleted."));
        }

        #endregion
    }
}
