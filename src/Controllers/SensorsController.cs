/*
 * Serves the api/v1 sensor endpoints by joining stored sensor rows from DataContext with
 * AtgService, which supplies live readings, autodetection results and alarm acknowledgement. Reads
 * build response models through AutoMapper, and GetSensorsList appends autodetected sensors that
 * are not yet configured. Creates and updates go through SensorConfig, serialized by a static
 * semaphore. After a save or delete, each handler calls AtgService.UpdateSensorConfig and then
 * UpdateRunningTimestamp.
 */
using Valdelio.Dbsch;
using Valdelio.Helpers;
using Valdelio.Models;
using Valdelio.Repositories;
using Valdelio.Services;
using Valdelio.Results;
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System.Collections;

namespace Valdelio.Controllers;

[Route("api/v1")]
[ApiController]
[Authorize]
[CustomAuthorizeApi]
public class SensorsController : LxControllerBase
{
    /// <summary>
    /// Static with a count of one, so it is shared by every controller instance and request, and
    /// SensorConfig calls run one at a time; SensorDelete does not take it.
    /// </summary>
    private static readonly SemaphoreSlim _setupSemaphore = new(1);

    private readonly DataContext _context;
    private readonly IMapper _mapper;

    private readonly AtgService _atgService;

    public SensorsController(DataContext context, IMapper mapper, AtgService atgService, IConfigurationRepository configRepository) : base(configRepository)
    {
        _context = context;
        _mapper = mapper;
        _atgService = atgService;
    }

    private int NumberOfSensors()
    {
        return _context.Sensors.Where(r => r.SensorNumber != 0).Count();
    }

    [HttpGet("sensors")]
    public async Task<ActionResult<IEnumerable<SensorStatusModel>>> GetSensors()
    {
        List<Sensors> sensors = await _context.Sensors.OrderBy(r => r.SensorNumber).ToListAsync();
        // Mapping goes Sensors to SensorConfigModel and then to SensorStatusModel, so the status
        // model picks up whatever the config mapping produces.
        List<SensorStatusModel> resultSensors = _mapper.Map<List<SensorStatusModel>>(_mapper.Map<List<SensorConfigModel>>(sensors));
        foreach (SensorStatusModel sensor in resultSensors)
        {
            // Runs one query per sensor and keeps only the newest alarm row by UpdatedAt; when
            // there is none, an empty SensorAlarms is mapped so SensorAlarm still gets a value.
            SensorAlarms? dbAlarms = await _context.SensorAlarms.Where(r => r.SensorNumber == sensor.SensorNumber).OrderByDescending(r => r.UpdatedAt).FirstOrDefaultAsync();
            sensor.SensorAlarm = _mapper.Map<SensorAlarmModel>(dbAlarms ?? new SensorAlarms());
            // Maps live data onto the same object after the stored fields, so any overlapping
            // fields take the live values.
            _mapper.Map(_atgService.GetSensorData(sensor.SensorNumber), sensor);
        }

        return resultSensors;
    }

    [HttpGet("sensorslist")]
    public async Task<ActionResult<IEnumerable<SensorConfigModel>>> GetSensorsList()
    {
        List<Sensors> sensors = await _context.Sensors.Include(r => r.Relays).OrderBy(r => r.SensorNumber).ToListAsync();
        List<SensorConfigModel> resultSensors = _mapper.Map<List<SensorConfigModel>>(sensors);
        // Blocks on .Result rather than awaiting; the autodetected entries come after the
        // configured ones in the response.
        resultSensors.AddRange(GetAutodetectedSensors(resultSensors).Result);
        return resultSensors;
    }

    /// <summary>
    /// Returns detected devices whose serial is not already configured, numbered after the highest
    /// configured SensorNumber; with configured numbers 1, 2 and 5, two new serials become 6 and 7,
    /// and with no configured sensors numbering starts at 1.
    /// </summary>
    private async Task<List<SensorConfigModel>> GetAutodetectedSensors(List<SensorConfigModel> sensors)
    {
        List<SensorConfigModel> autodetectedSensors = new();
        try
        {
            DetectionStatusModel status = _atgService.GetAutodetectionStatus();
            // Detections are read only when the service reports them both available and updated;
            // otherwise the list stays empty.
            if (status.Available && status.Updated)
            {
                List<Detections> dbDevices = await _context.Detections.Where(r => r.Device == 0x53 && r.Model != 21 && r.Model != 22).OrderBy(r => r.Serial).ToListAsync();
                List<DetectionModel> devices = _mapper.Map<List<DetectionModel>>(dbDevices);
                long nextSensorNumber = 0;
                foreach (DetectionModel device in devices)
                {
                    bool add = true;
                    if (sensors != null && sensors.Count > 0)
                    {
                        if (nextSensorNumber == 0)
                        {
                            // The maximum is taken on the first device and then only incremented.
                            nextSensorNumber = sensors.Max(s => s.SensorNumber);
                        }

                        add = sensors.Where(s => s.Serial == device.Serial).ToList().Count == 0;
                    }

                    if (add)
                    {
                        SensorConfigModel? sensor = _mapper.Map<SensorConfigModel>(device);
                        // Also drops repeated serials among the detections, so each serial is
                        // numbered once.
                        if (sensor != null && !autodetectedSensors.Any(s => s.Serial == sensor.Serial))
                        {
                            sensor.SensorNumber = ++nextSensorNumber;
                            autodetectedSensors.Add(sensor);
                        }
                    }

                }
            }
        }
        catch (Exception ex)
        {
            // Any failure is logged and swallowed, and the entries collected before it are still
            // returned.
            Logger.Log(Logger.Facility.Database, Logger.Level.Info, "Sensors Autodetection Error: " + ex.Message);
        }

        return autodetectedSensors;
    }

    [HttpDelete("sensor/{id}")]
    public async Task<ActionResult> SensorDelete(long id)
    {
        bool sensorDatabaseDeleted = false;
        // Loads every sensor with its relays and scans for a matching SensorNumber; when none
        // matches, nothing is saved, yet the config update still runs and Ok is returned.
        List<Sensors> sensors = await _context.Sensors.Include(r => r.Relays).OrderBy(r => r.SensorNumber).ToListAsync();
        foreach (Sensors sensor in sensors)
        {
            if (sensor.SensorNumber == id)
            {
                _context.Sensors.Remove(sensor);
                sensorDatabaseDeleted = true;
                break;
            }
        }

        if (sensorDatabaseDeleted)
        {
            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                // A concurrency conflict gives the same 500 as a SQLite error but is not logged.
                return StatusCode(StatusCodes.Status500InternalServerError, new ErrorModel<string>("Error deleting sensor"));
            }
            catch (Microsoft.Data.Sqlite.SqliteException ex)
            {
                Logger.Log(Logger.Facility.Database, Logger.Level.Info, "Sqlite exception " + ex.Message);
                return StatusCode(StatusCodes.Status500InternalServerError, new ErrorModel<string>("Error deleting sensor"));
            }
        }

        _atgService.UpdateSensorConfig();
        await UpdateRunningTimestamp();

        return Ok(new SuccessModel<string>("Sensor deleted"));
    }

    [HttpPost("sensor")]
    public async Task<ActionResult<SensorConfigModel>> SensorConfig(SensorConfigModel sensor)
    {
        // Held across lookup, insert and update, so two posts for the same new SensorNumber cannot
        // both find no row and insert one each; every return path releases it.
        await _setupSemaphore.WaitAsync();

        Sensors? dbSensor;
        try
        {
            dbSensor = await _context.Sensors.Include(r => r.Relays).Where(r => r.SensorNumber == sensor.SensorNumber).FirstOrDefaultAsync();
            if (dbSensor == null)
            {
                // A new row is saved empty first and then filled by the mapping and update below.
                dbSensor = new Sensors();
                await _context.Sensors.AddAsync(dbSensor);
                try
                {
                    await _context.SaveChangesAsync();
                }
                catch (Microsoft.Data.Sqlite.SqliteException ex)
                {
                    Logger.Log(Logger.Facility.Database, Logger.Level.Info, "Sqlite exception " + ex.Message);
                    _setupSemaphore.Release();
                    return StatusCode(StatusCodes.Status500InternalServerError, new ErrorModel<string>("Error adding sensor"));
                }
                catch (DbUpdateConcurrencyException)
                {
                    _setupSemaphore.Release();
                    return NotFound();
                }
            }

            _mapper.Map(sensor, dbSensor);
            foreach (SensorRelayModel relay in sensor.Relays)
            {
                dbSensor.Relays ??= new List<Relays>();

                // Relays are matched on both RelayNumber and Location; unmatched ones are added,
                // and stored relays missing from the request are left in place.
                Relays? to = dbSensor.Relays.Where(r => r.RelayNumber == relay.RelayNumber && r.Location == relay.Location).FirstOrDefault();
                if (to == null)
                {
                    to = new Relays();
                    dbSensor.Relays.Add(to);
                }
                _mapper.Map(relay, to);
            }

            _context.Update(dbSensor);
            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                _setupSemaphore.Release();
                return NotFound();
            }
        }
        catch
        {
            _setupSemaphore.Release();
            throw;
        }

        // Released before the service update and timestamp calls, so those run outside the lock.
        _setupSemaphore.Release();
        _atgService.UpdateSensorConfig();
        await UpdateRunningTimestamp();
        return _mapper.Map<SensorConfigModel>(dbSensor);
    }

    [HttpPost("sensor_ack/{id}")]
    public async Task<ActionResult> PostSensorAck(long id)
    {
        Sensors? dbSensor = await _context.Sensors.Where(r => r.SensorNumber == id).FirstOrDefaultAsync();
        if (dbSensor == null)
            return NotFound(new ErrorModel<string>("Invalid sensorNumber"));

        // The row matched id, so the number passed equals id; ?? 0 only converts the nullable
        // type.
        await _atgService.AckSensorAlarms(dbSensor.SensorNumber ?? 0);

        return Ok(new SuccessModel<string>("Ack sent successfully"));
    }
}
