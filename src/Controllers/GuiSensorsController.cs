/*
 * Serves sensor information to a GUI under the gui/v1 route. Sensor rows from the database are
 * mapped through SensorConfigModel into SensorStatusModel, then overlaid with the newest alarm row
 * and live readings from AtgService. The status endpoint reports a Unix-seconds change time so a
 * polling client can get 304 when nothing is newer. The ack endpoint checks that the sensor exists
 * before passing the acknowledgement to AtgService.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Helpers;
using Valdelio.Models;
using Valdelio.Services;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Valdelio.Controllers
{
    [ApiController]
    [CustomAuthorizeApi]
    [Route("gui/v1")]
    public class GuiSensorsController : ControllerBase
    {
        private readonly DataContext _context;
        private readonly IMapper _mapper;
        private readonly AtgService _atgService;

        public GuiSensorsController(DataContext context, IMapper mapper, AtgService atgService)
        {
            _context = context;
            _mapper = mapper;
            _atgService = atgService;
        }

        private DateTime GetLastSensorStatusTime()
        {
            return _atgService.GetLastSensorStatusTime();
        }

        private int NumberOfSensors()
        {
            return _context.Sensors.Where(r => r.SensorNumber != 0).Count();
        }

        [HttpGet("sensors_status")]
        public async Task<ActionResult<SensorsAlarmStatusModel>> GetSensorsStatus([FromQuery] string last)
        {
            var status = new SensorsAlarmStatusModel();
            status.Count = 0;
            // DateTime.MinValue means the service has no status time yet, so the change time is
            // reported as 0. Otherwise the time is converted to UTC Unix seconds.
            status.LastModifiedOn = GetLastSensorStatusTime() != DateTime.MinValue ? new DateTimeOffset(GetLastSensorStatusTime()).ToUniversalTime().ToUnixTimeSeconds() : 0;

            // A missing or empty query value counts as 0, so any recorded status time is newer
            // than it.
            var lastModifiedOn = string.IsNullOrEmpty(last) ? 0 : long.Parse(last);
            
            // For example, a status time of 1700000000 with last=1700000000 returns 304. With no
            // recorded time and no query value, 0 <= 0 also returns 304.
            if (status.LastModifiedOn <= lastModifiedOn)
                return StatusCode(304);

            // The mapped list is used only for its sensor numbers, in ascending database order.
            // Each number drives one live lookup.
            var items = _mapper.Map<List<SensorStatusModel>>(_mapper.Map<List<SensorConfigModel>>(await _context.Sensors.OrderBy(r => r.SensorNumber).ToListAsync()));
            foreach (var sensor in items)
            {
                var sensorData = _mapper.Map<SensorAlarmStatusModel>(_atgService.GetSensorData(sensor.SensorNumber));
                status.Sensors.Add(sensorData);
                status.Count++;
            }

            return status;
        }

        [HttpGet("sensors")]
        public async Task<ActionResult<IEnumerable<SensorStatusModel>>> GetSensors()
        {
            var sensors = _mapper.Map<List<SensorStatusModel>>(_mapper.Map<List<SensorConfigModel>>(await _context.Sensors.OrderBy(r => r.SensorNumber).ToListAsync()));
            foreach (var sensor in sensors)
            {
                // Falls back to an empty SensorAlarms so the mapped alarm is never null. Among
                // alarm rows for the sensor, the one with the latest UpdatedAt wins.
                sensor.SensorAlarm = _mapper.Map<SensorAlarmModel>(await _context.SensorAlarms.Where(r => r.SensorNumber == sensor.SensorNumber).OrderByDescending(r=> r.UpdatedAt).FirstOrDefaultAsync() ?? new SensorAlarms());
                // Live data is mapped onto the existing object, overwriting only the fields the
                // mapping sets.
                _mapper.Map(_atgService.GetSensorData(sensor.SensorNumber), sensor);
            }

            return sensors;
        }

        [HttpGet("sensor_data/{id}")]
        public async Task<ActionResult<SensorStatusModel>> GetSensorData(long id)
        {
            var dbSensor = await _context.Sensors.Where(r => r.SensorNumber == id).FirstOrDefaultAsync();
            if (dbSensor == null)
                return NotFound(new { message = "Invalid sensorNumber" });

            var sensorData = _mapper.Map<SensorStatusModel>(_mapper.Map<SensorConfigModel>(dbSensor));
            sensorData.SensorAlarm = _mapper.Map<SensorAlarmModel>(await _context.SensorAlarms.Where(r => r.SensorNumber == sensorData.SensorNumber).OrderByDescending(r => r.UpdatedAt).FirstOrDefaultAsync() ?? new SensorAlarms());
            _mapper.Map(_atgService.GetSensorData(sensorData.SensorNumber), sensorData);
            return sensorData;
        }

        [HttpPost("sensor_ack/{id}")]
        public async Task<ActionResult> PostSensorAck(long id)
        {
            var dbSensor = await _context.Sensors.Where(r => r.SensorNumber == id).FirstOrDefaultAsync();
            if (dbSensor == null)
                return NotFound(new { message = "Invalid sensorNumber" });

            // The row was matched by id, so its SensorNumber holds that value here.
            await _atgService.AckSensorAlarms(dbSensor.SensorNumber.GetValueOrDefault());
            return Ok(new { message = "Ack sent successfully" });
        }
    }
}
