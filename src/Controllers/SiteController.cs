/*
 * Serves the api/v1 endpoints for autodetection status and results, and for listing, creating,
 * updating and deleting scheduled tank leak tests, scheduled line leak tests and scheduled
 * actions. Data is read and written through the EF Core DataContext, and AutoMapper converts
 * between stored entities and API models. Scheduled tests pass through ScheduledTestModel as an
 * intermediate model in both directions. After a scheduled test is saved or deleted, AtgService is
 * told to reload that kind of schedule; after a scheduled action changes, SimpleSchedulerService
 * rebuilds its event configuration. Creating or updating scheduled actions is serialized across
 * requests by one static semaphore.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Helpers;
using Valdelio.Models;
using Valdelio.Services;
using Valdelio.Results;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;

namespace Valdelio.Controllers;

[Route("api/v1")]
[ApiController]
[CustomAuthorizeApi]
[Authorize]
public class SiteController : ControllerBase
{
	private readonly DataContext _context;
	private readonly IMapper _mapper;
	private readonly AtgService _atgService;
	private readonly SimpleSchedulerService _schedulerService;
	/// <summary>
	/// Static, so every controller instance shares it, and it lets one holder in at a time; only
	/// CreateScheduledAction uses it.
	/// </summary>
	private static readonly SemaphoreSlim _setupSemaphore = new SemaphoreSlim(1);

	public SiteController(DataContext context, IMapper mapper, AtgService atgService,
		SimpleSchedulerService schedulerService)
	{
		_context = context;
		_mapper = mapper;
		_atgService = atgService;
		_schedulerService = schedulerService;
	}

	[HttpGet("offline_status")]
	public ActionResult<OfflineModel> GetOfflineStatus()
	{
		var offlineStatus = _atgService.GetOfflineStatus();
		return offlineStatus;
	}

	[HttpGet("autodetection_status")]
	public ActionResult<DetectionStatusModel> GetDetectionStatus()
	{
		var status = _atgService.GetAutodetectionStatus();
		return status;
	}

	[HttpGet("autodetections")]
	public async Task<ActionResult<IEnumerable<DetectionModel>>> GetDetections()
	{
		// Ordering by Device and then Serial gives the list a stable order between calls.
		var detections = await _context.Detections.OrderBy(r => r.Device).ThenBy(r => r.Serial).ToListAsync();
		var detectionModels = _mapper.Map<List<DetectionModel>>(detections);
		return detectionModels;
	}

	[HttpPost("autodetection_start")]
	public ActionResult StartAutodetection(DetectionAddressModel address)
	{
		// A false result from the service becomes a 404 with "Invalid request".
		var success = _atgService.StartAutodetection(address);
		if (!success)
		{
			return NotFound(new ErrorMessage<string>("Invalid request"));
		}

		return Ok(new SuccessMessage<string>("Autodetection started successfully"));
	}

	[HttpGet("scheduled_tank_leak_tests")]
	public async Task<ActionResult<IEnumerable<ScheduledTankLeakTestModel>>> GetScheduledTankLeakTests()
	{
		// Current Unix time in seconds, less 300, so tests due up to five minutes ago are still
		// listed. For example, now = 1000000 gives a limit of 999700: a test at 999800 is listed,
		// but one at exactly 999700 is not, because the comparison is strict.
		var timeLimit = new DateTimeOffset(DateTime.Now).ToUniversalTime().ToUnixTimeSeconds();
		timeLimit -= 300;

		// DeviceType 0 with Type 1 is the same pair that the create and delete endpoints below use
		// for these tests.
		var tests = await _context.ScheduledTests.Where(r => r.DeviceType == 0 && r.Type == 1 && r.Time > timeLimit)
			.OrderBy(r => r.Number)
			.ToListAsync();
		// Entities are mapped to ScheduledTestModel first and then to the tank-specific model.
		var models = _mapper.Map<List<ScheduledTankLeakTestModel>>(_mapper.Map<List<ScheduledTestModel>>(tests));
		return models;
	}

	[HttpPost("scheduled_tank_leak_test")]
	public async Task<ActionResult<ScheduledTankLeakTestModel>> ScheduledTankLeakTestConfig(
		ScheduledTankLeakTestModel tankLeakTest)
	{
		var test = _mapper.Map<ScheduledTestModel>(tankLeakTest);

		// This is an upsert keyed on (DeviceType, Number, Type): an existing row is updated in
		// place, otherwise a new row is tracked with the pair fixed at 0 and 1.
		var dbTest = await _context.ScheduledTests
			.Where(r => r.DeviceType == test.DeviceType && r.Number == test.Number && r.Type == test.Type)
			.FirstOrDefaultAsync();

		if (dbTest == null)
		{
			dbTest = new ScheduledTests();
			dbTest.DeviceType = 0;
			dbTest.Number = test.Number;
			dbTest.Type = 1;
			// AddAsync only starts tracking the row; nothing is written until SaveChangesAsync, so
			// a BadRequest below never stores it.
			await _context.ScheduledTests.AddAsync(dbTest);
		}

		// A Time of 0 means "run now" and is replaced with the current Unix seconds.
		if (test.Time == 0)
		{
			test.Time = new DateTimeOffset(DateTime.Now).ToUniversalTime().ToUnixTimeSeconds();
		}

		var timeLimit = new DateTimeOffset(DateTime.Now).ToUniversalTime().ToUnixTimeSeconds();
		timeLimit -= 300;
		// Times more than 300 seconds in the past are rejected. With now = 1000000, a Time of
		// 999699 fails, while 999700 passes.
		if (test.Time < timeLimit)
		{
			return BadRequest(new ErrorMessage<string>("Invalid scheduled time"));
		}

		// Copies the model onto the tracked entity, including the DeviceType, Number and Type set
		// above.
		_mapper.Map(test, dbTest);

		try
		{
			// A concurrency failure returns 404, and a SQLite failure returns 500.
			await _context.SaveChangesAsync();
		}
		catch (DbUpdateConcurrencyException)
		{
			return NotFound();
		}
		catch (SqliteException)
		{
			return StatusCode(500, new ErrorMessage<string>("Error creating scheduled test"));
		}

		// Runs only after a successful save, so the service reloads committed data.
		_atgService.UpdateScheduledStaticTests();

		// The response is built from the saved entity, so it carries the resolved Time rather than
		// 0.
		return _mapper.Map<ScheduledTankLeakTestModel>(_mapper.Map<ScheduledTestModel>(dbTest));
	}

	[HttpDelete("scheduled_tank_leak_test/{tank}")]
	public async Task<ActionResult> ScheduledTankLeakTestDelete(long tank)
	{
		// Only the first matching row for this tank is removed.
		var dbTest = await _context.ScheduledTests
			.Where(r => r.Number == tank && r.DeviceType == 0 && r.Type == 1)
			.FirstOrDefaultAsync();

		if (dbTest == null)
		{
			return NotFound(new ErrorMessage<string>("No scheduled test to delete"));
		}

		_context.ScheduledTests.Remove(dbTest);

		try
		{
			await _context.SaveChangesAsync();
		}
		catch (DbUpdateConcurrencyException)
		{
			return StatusCode(500, new ErrorMessage<string>("Error deleting scheduled test"));
		}
		catch (SqliteException e)
		{
			// SQLite errors are logged at Info level before the 500 is returned.
			Logger.Log(LogModule.Data, Logger.Level.Info, "Sqlite exception " + e.Message);
			return StatusCode(500, new ErrorMessage<string>("Error deleting scheduled test"));
		}

		_atgService.UpdateScheduledStaticTests();

		return Ok(new SuccessMessage<string>("Scheduled test deleted"));
	}

	[HttpGet("scheduled_lld_leak_tests")]
	public async Task<ActionResult<IEnumerable<ScheduledLldLeakTestModel>>> GetScheduledLldLeakTests()
	{
		var timeLimit = new DateTimeOffset(DateTime.Now).ToUniversalTime().ToUnixTimeSeconds();
		timeLimit -= 300;

		// Same five-minute window as the tank list, using the DeviceType 4 / Type 3 pair.
		var tests = await _context.ScheduledTests.Where(r => r.DeviceType == 4 && r.Type == 3 && r.Time > timeLimit)
			.OrderBy(r => r.Number)
			.ToListAsync();
		var models = _mapper.Map<List<ScheduledLldLeakTestModel>>(_mapper.Map<List<ScheduledTestModel>>(tests));
		return models;
	}

	[HttpPost("scheduled_lld_leak_test")]
	public async Task<ActionResult<ScheduledLldLeakTestModel>> ScheduledLldLeakTestConfig(
		ScheduledLldLeakTestModel lineLeakTest)
	{
		// Same upsert and time rules as the tank endpoint, except that new rows get DeviceType 4
		// and Type 3.
		var test = _mapper.Map<ScheduledTestModel>(lineLeakTest);
		
		var dbTest = await _context.ScheduledTests
			.Where(r => r.DeviceType == test.DeviceType && r.Number == test.Number && r.Type == test.Type)
			.FirstOrDefaultAsync();

		if (dbTest == null)
		{
			dbTest = new ScheduledTests();
			dbTest.DeviceType = 4;
			dbTest.Number = test.Number;
			dbTest.Type = 3;
			await _context.ScheduledTests.AddAsync(dbTest);
		}

		if (test.Time == 0)
		{
			test.Time = new DateTimeOffset(DateTime.Now).ToUniversalTime().ToUnixTimeSeconds();
		}
		
		var timeLimit = new DateTimeOffset(DateTime.Now).ToUniversalTime().ToUnixTimeSeconds();
		timeLimit -= 300;
		if (test.Time < timeLimit)
		{
			return BadRequest(new ErrorMessage<string>("Invalid scheduled time."));
		}

		_mapper.Map(test, dbTest);

		try
		{
			await _context.SaveChangesAsync();
		}
		catch (DbUpdateConcurrencyException)
		{
			return NotFound();
		}
		catch (SqliteException)
		{
			return StatusCode(500, new ErrorMessage<string>("Error creating scheduled test."));
		}

		// Reloads the line test schedule instead of the static test schedule.
		_atgService.UpdateScheduledLldTests();

		return _mapper.Map<ScheduledLldLeakTestModel>(_mapper.Map<ScheduledTestModel>(dbTest));
	}

	[HttpDelete("scheduled_lld_leak_test/{line}")]
	public async Task<ActionResult> ScheduledLldLeakTestDelete(long line)
	{
		// Matches the route's line number against the 4/3 pair and removes at most one row.
		var dbTest = await _context.ScheduledTests.Where(r => r.Number == line && r.DeviceType == 4 && r.Type == 3)
			.FirstOrDefaultAsync();

		if (dbTest == null)
		{
			return NotFound(new ErrorMessage<string>("No scheduled test to delete."));
		}

		_context.ScheduledTests.Remove(dbTest);

		try
		{
			await _context.SaveChangesAsync();
		}
		catch (DbUpdateConcurrencyException)
		{
			return StatusCode(500, new ErrorMessage<string>("Error deleting scheduled test."));
		}
		catch (SqliteException e)
		{
			Logger.Log(LogModule.Data, Logger.Level.Info, "Sqlite exception " + e.Message);
			return StatusCode(500, new ErrorMessage<string>("Error deleting scheduled test."));
		}

		_atgService.UpdateScheduledLldTests();

		return Ok(new SuccessMessage<string>("Scheduled test deleted."));
	}


	[HttpGet("scheduled_actions")]
	public async Task<ActionResult<IEnumerable<ScheduledActionModel>>> GetScheduledActions()
	{
		// The list is read only, so tracking is skipped; Include loads each action's join rows
		// together with their contacts.
		var scheduledActions = await _context.ScheduledActions
			.Include(n => n.Contacts)
			.ThenInclude(nc => nc.Contact)
			.AsNoTracking()
			.OrderBy(r => r.Id)
			.ToListAsync();

		var dbScheduledActions = _mapper.Map<List<ScheduledActionModel>>(scheduledActions);
		return dbScheduledActions;
	}

	[HttpPost("scheduled_action")]
	public async Task<ActionResult<ScheduledActionModel>> CreateScheduledAction(ScheduledActionModel action)
	{
		ScheduledActions dbAction;
		// Every exit from the try releases the semaphore once. The inner catches release before
		// returning, the outer catch releases before rethrowing, and the normal path releases
		// after the try.
		await _setupSemaphore.WaitAsync();
		try
		{
		// A request Id that matches no row, such as 0, leads to creating a new action.
		dbAction = await _context.ScheduledActions.Include(n => n.Contacts).ThenInclude(nc => nc.Contact)
			.Where(r => r.Id == action.Id).FirstOrDefaultAsync();
		if (dbAction == null)
		{
			// The new action is saved at once so that the database assigns its Id before the join
			// rows below reference dbAction.Id.
			dbAction = new ScheduledActions();
			await _context.ScheduledActions.AddAsync(dbAction);
			try
			{
				await _context.SaveChangesAsync();
			}
			catch (SqliteException e)
			{
				Logger.Log(LogModule.Data, Logger.Level.Info, "Sqlite exception " + e.Message);
				_setupSemaphore.Release();
				return StatusCode(500, new ErrorMessage<string>("Error adding scheduled action"));
			}
			catch (DbUpdateConcurrencyException)
			{
				_setupSemaphore.Release();
				return NotFound();
			}
		}

		// The contact links are rebuilt from the request's contact ids, not merged with the links
		// already loaded.
		_mapper.Map(action, dbAction);
		dbAction.Contacts = new List<ScheduledActionsContacts>();
		// A null Contacts list throws here; the outer catch releases the semaphore and rethrows.
		foreach (var contact in action.Contacts)
		{
			dbAction.Contacts.Add(new ScheduledActionsContacts
				{ ContactsId = contact.Id, ScheduledActionsId = dbAction.Id });
		}

		// A StartTimestamp below 1 defaults to midnight of today's local calendar date, read as
		// UTC. A local time of 15:30 gives 00:00:00 UTC of that same day.
		if (dbAction.StartTimestamp < 1)
		{
			var now = DateTime.Now;
			dbAction.StartTimestamp =
				new DateTimeOffset(new DateTime(now.Year, now.Month, now.Day, 0, 0, 0, DateTimeKind.Utc))
					.ToUnixTimeSeconds();
		}

		// Update marks the action and the newly added join rows in its graph for saving.
		_context.Update(dbAction);
		
		try
		{
			await _context.SaveChangesAsync();
		}
		catch (DbUpdateConcurrencyException)
		{
			_setupSemaphore.Release();
			return NotFound();
		}
		catch (SqliteException)
		{
			_setupSemaphore.Release();
			return StatusCode(500, new ErrorMessage<string>("Error creating scheduled action."));
		}

		}
		catch
		{
			_setupSemaphore.Release();
			throw;
		}

		// The semaphore is released before the scheduler rebuild, so the rebuild does not hold the
		// lock.
		_setupSemaphore.Release();
		await _schedulerService.updateEventConfiguration();

		// New join rows carry only ids, so the request's contact details are mapped onto the
		// matching rows for the response. This runs after the save, and nothing here is persisted
		// in this method.
		foreach (var contact in action.Contacts)
		{
			var updatedNotificationContact =
				dbAction.Contacts.FirstOrDefault(c => c.ContactsId == contact.Id);
			if (updatedNotificationContact != null)
			{
				_mapper.Map(contact, updatedNotificationContact);
			}
		}

		var scheduledActions = _mapper.Map<ScheduledActionModel>(dbAction);
		return scheduledActions;
	}

	[HttpDelete("scheduled_action/{id}")]
	public async Task<ActionResult> DeleteScheduledAction(long id)
	{
		// Join rows are loaded so that they are tracked together with the action when it is
		// removed.
		var dbAction = await _context.ScheduledActions.Include(n => n.Contacts).ThenInclude(nc => nc.Contact)
			.Where(r => r.Id == id)
			.FirstOrDefaultAsync();

		if (dbAction == null)
		{
			return NotFound(new ErrorMessage<string>("No scheduled action to delete."));
		}

		_context.ScheduledActions.Remove(dbAction);

		try
		{
			await _context.SaveChangesAsync();
		}
		catch (DbUpdateConcurrencyException e)
		{
			Logger.Log(LogModule.Data, Logger.Level.Info, "Sqlite exception " + e.Message);
			return StatusCode(500, new ErrorMessage<string>("Error deleting scheduled action."));
		}
		catch (SqliteException e)
		{
			Logger.Log(LogModule.Data, Logger.Level.Info, "Sqlite exception " + e.Message);
			return NotFound();
		}

		// The scheduler is rebuilt only after the delete is committed.
		await _schedulerService.updateEventConfiguration();

		return Ok(new SuccessMessage<string>("Scheduled action deleted."));
	}
}
