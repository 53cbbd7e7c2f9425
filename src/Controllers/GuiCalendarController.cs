/*
 * Serves calendar views over HTTP GET for stored deliveries, leak tests, and tank, sensor and LLD
 * alarm changes. The list endpoints take a caller's local date and an hour offset, turn them into
 * a half-open Unix-second range in UTC that stops at the present, and query the database context
 * for rows in that range. The day and multi-day endpoints map rows to event models with the
 * mapper, then overlay each event with the header of the tank, sensor or LLD whose number is the
 * event's first id. The overview endpoint instead groups rows by a formatted local date string and
 * returns sorted, de-duplicated ids per date with an active flag. The detail endpoint splits a
 * composite id into a source code and a row id, loads that row, and for alarms overlays the
 * matching set or clear row, or a neighbouring all-zero row.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

using AutoMapper;

using Valdelio.Dbsch;
using Valdelio.Repositories;
using Valdelio.Helpers;
using Valdelio.Models;
using Valdelio.Results;

namespace Valdelio.Controllers
{
    /// <summary>
    /// Every action of this controller sits under the gui/v1 route prefix and carries the
    /// CustomAuthorizeApi attribute. Tank and LLD configuration come from _configRepository, which
    /// the base class holds; sensors, events and alarms come straight from the database context.
    /// </summary>
    [ApiController]
    [CustomAuthorizeApi]
    [Route("gui/v1")]
    public class GuiCalendarController : ApiForwarder
    {
        /// <summary>
        /// Database context holding the Sensors, Deliveries, Leakages, LldLeakages, TankAlarms,
        /// SensorAlarms and LldAlarms sets queried below; most event queries use AsNoTracking
        /// because the rows are only read and mapped.
        /// </summary>
        private readonly DataContext _context;
        /// <summary>
        /// Used two ways: Map&lt;T&gt;(source) builds new models from entities, and Map(source,
        /// destination) writes a header's or a paired alarm's configured members into a model that
        /// already exists.
        /// </summary>
        private readonly IMapper _mapper;

        /// <summary>
        /// Passes the same gui/v1 prefix as the route attribute on to the base together with the
        /// configuration repository.
        /// </summary>
        public GuiCalendarController(DataContext context, IMapper mapper, IConfigurationRepository configRepository)
        : base("gui/v1", configRepository)
        {
            _context = context;
            _mapper = mapper;
        }

        /// <summary>
        /// Returns every event of one day as flat lists in a single CalendarDayModel, with Day
        /// echoing the raw date string. Example: date at local midnight with zone 2 covers the 24
        /// hours that begin at 22:00 UTC of the previous calendar day, or fewer if that day is
        /// still running.
        /// </summary>
        [HttpGet("get_calendar_day_data")]
        public async Task<ActionResult<CalendarDayModel>> GetCalendarDayData([FromQuery] string date, [FromQuery] long zone, [FromQuery] string dateFormat) {
            // A missing or empty dateFormat is rejected before the date is looked at, so a request
            // with both faults reports the format error.
            if (string.IsNullOrEmpty(dateFormat)) {
                return BadRequest(new GenericResponse<string>("Invalid date format parameter."));
            }

            DateTime dayStart, dayEnd;
            try {
                // DateTime.Parse uses the current culture; a malformed string throws
                // FormatException and a missing date throws ArgumentNullException, and the catch
                // below turns either into a 400.
                dayStart    = DateTime.Parse(date);
                dayEnd      = dayStart.AddDays(1);
                // A day that is still running is cut off at the current time, so the range never
                // reaches into the future. The current time is taken as wall time in the caller's
                // zone, so after the zone shift below the cut point is the present in UTC.
                if (dayEnd > DateTime.UtcNow.AddHours(zone)) {
                    // Example: zone 2 and a present time of 10:00 UTC make the cut point 12:00
                    // wall time, which the shift below turns back into 10:00 UTC.
                    dayEnd = DateTime.UtcNow.AddHours(zone);
                }
            }
            catch (Exception) {
                return BadRequest(new GenericResponse<string>("Invalid day data received."));
            }
            // SpecifyKind only relabels the wall time as UTC without changing its ticks; without
            // it an Unspecified value would be read by the DateTimeOffset constructor with the
            // server's own offset instead of the caller's zone.
            dayStart    = DateTime.SpecifyKind(dayStart, DateTimeKind.Utc);
            // Subtracting the zone turns local wall time into the real UTC instant: 00:00 in zone
            // 2 becomes 22:00 UTC the day before, and 00:00 in zone -5 becomes 05:00 UTC the same
            // day.
            dayStart    = dayStart.AddHours(-1 * zone);
            dayEnd      = DateTime.SpecifyKind(dayEnd, DateTimeKind.Utc);
            dayEnd      = dayEnd.AddHours(-1 * zone);

            // The stored event times are Unix seconds, so both bounds are converted once here and
            // every query below uses start inclusive and end exclusive, which keeps an event
            // exactly at midnight on one day only.
            var startTimestamp  = new DateTimeOffset(dayStart).ToUnixTimeSeconds();
            var endTimestamp    = new DateTimeOffset(dayEnd).ToUnixTimeSeconds();

            // Tanks come from the configuration repository and the whole Sensors table is loaded,
            // since both serve only as lookup lists for enriching events by number.
            var rTanks = await _configRepository.GetTanksAsync();
            var dbSensors = await _context.Sensors.ToListAsync();
            // Deliveries belong to the day on which they started (InitialTime) and come back in
            // start order.
            var dbDeliveries = await _context.Deliveries.Where(r =>
                                 r.InitialTime >= startTimestamp && r.InitialTime < endTimestamp
                               )
                               .AsNoTracking()
                               .OrderBy(r => r.InitialTime)
                               .ToListAsync()
                               ;
            // Leak tests belong to the day on which they ended (FinalTime); only runs marked not
            // aborted and valid are kept.
            var dbLeakages = await _context.Leakages.Where(r =>
                               r.FinalTime >= startTimestamp && r.FinalTime < endTimestamp &&
                               r.Aborted == false && r.Valid == true
                             )
                            .AsNoTracking()
                            .OrderBy(r => r.FinalTime)
                            .ToListAsync()
                            ;
            // Keeps rows in range that either set at least one of the three probe status words
            // while AckStatus is not 2, or clear at least one of them; rows with all six words
            // zero are left out. The list is ordered by UpdatedAt, not by measurement time.
            var dbTankAlarms = await _context.TankAlarms.Where(r =>
                                 r.MeasuredOn >= startTimestamp && r.MeasuredOn < endTimestamp &&
                                 (
                                   ((r.ProbeStatusSet > 0 || r.ProbeStatus2Set > 0 || r.ProbeStatus3Set > 0) && r.AckStatus != 2/*Closed*/) ||
                                   (r.ProbeStatusClear > 0 || r.ProbeStatus2Clear > 0 || r.ProbeStatus3Clear > 0)
                                 )
                               )
                               .AsNoTracking()
                               .OrderBy(r => r.UpdatedAt)
                               .ToListAsync()
                               ;
            // Same filter as the tank alarms, applied to the three sensor status words.
            var dbSensorAlarms = await _context.SensorAlarms.Where(r =>
                                 r.MeasuredOn >= startTimestamp && r.MeasuredOn < endTimestamp &&
                                 (
                                   ((r.SensorStatusSet > 0 || r.SensorStatus2Set > 0 || r.SensorStatus3Set > 0) && r.AckStatus != 2/*Closed*/) ||
                                   (r.SensorStatusClear > 0 || r.SensorStatus2Clear > 0 || r.SensorStatus3Clear > 0)
                                 )
                               )
                               .AsNoTracking()
                               .OrderBy(r => r.UpdatedAt)
                               .ToListAsync()
                               ;
            // Same filter as the tank alarms, applied to the three LLD status words.
            var dbLldAlarms = await _context.LldAlarms.Where(r =>
                                 r.MeasuredOn >= startTimestamp && r.MeasuredOn < endTimestamp &&
                                 (
                                   ((r.LldStatusSet > 0 || r.LldStatus2Set > 0 || r.LldStatus3Set > 0) && r.AckStatus != 2/*Closed*/) ||
                                   (r.LldStatusClear > 0 || r.LldStatus2Clear > 0 || r.LldStatus3Clear > 0)
                                 )
                               )
                               .AsNoTracking()
                               .OrderBy(r => r.UpdatedAt)
                               .ToListAsync()
                               ;

            // Only LLD results equal to FAIL or INCONCLUSIVE are kept; a null Result is compared
            // as 0, so it passes only if one of those two states has the value 0.
            var dbLldLeakages = await _context.LldLeakages.Where(r =>
                                  r.FinalTime >= startTimestamp && r.FinalTime < endTimestamp &&
                                  ((r.Result ?? 0) == (int)LldResultState.FAIL || (r.Result ?? 0) == (int)LldResultState.INCONCLUSIVE)
                                )
                                .AsNoTracking()
                                .OrderBy(r => r.FinalTime)
                                .ToListAsync()
                                ;

            // Header and sensor models are built once here and searched by number in each
            // enrichment loop below.
            var tanks                   = _mapper.Map<List<TankHeaderModel>>(rTanks);
            var sensors                 = _mapper.Map<List<SensorModel>>(dbSensors);

            // Delivery entities become the models that end up in the response's Deliveries list.
            var deliveries              = _mapper.Map<List<DeliveryEventModel>>(dbDeliveries);

            // Tank alarm models seed the Events list; sensor and LLD alarm models are appended to
            // it later.
            var tankAlarms              = _mapper.Map<List<AlarmEventModel>>(dbTankAlarms);
            var deliveryAlarms          = _mapper.Map<List<AlarmEventModel>>(dbDeliveries);
            var deliveryAlarmsTmp       = _mapper.Map<List<AlarmEventModel>>(dbLeakages);

            var sensorAlarms            = _mapper.Map<List<AlarmEventModel>>(dbSensorAlarms);
            var lldAlarms               = _mapper.Map<List<AlarmEventModel>>(dbLldAlarms);

            // Tank leak tests and LLD leak results share one model type so both can sit in the
            // LeakTests list.
            var leakages                = _mapper.Map<List<LeakageEventModel>>(dbLeakages);
            var lldLeakages             = _mapper.Map<List<LeakageEventModel>>(dbLldLeakages);

            // LLD headers are fetched after all event queries; they are needed only for events
            // whose source is an LLD.
            var rLlds = await _configRepository.GetLldsAsync();
            var lldHeaders              = _mapper.Map<List<LldHeaderModel>>(rLlds);

            // Events and LeakTests are given the tankAlarms and leakages lists themselves, so the
            // AddRange calls below grow those same lists.
            var r = new CalendarDayModel() { Day = date, Deliveries = deliveries, Events = tankAlarms, LeakTests = leakages };

            // Add event details
            foreach (var r1 in r.Deliveries) {
                // Only the first tank id decides which header is used; when TankIds is empty
                // FirstOrDefault yields the id type's default, and the delivery is enriched only
                // if some tank carries that number.
                var tankId = r1.TankIds.FirstOrDefault();
                var dbTank = tanks.Where(t => t.TankNumber == tankId).FirstOrDefault();
                if (dbTank != null) {
                    // Writes the tank header's configured members onto the delivery model that
                    // already exists, so they overwrite what the entity mapping put there.
                    _mapper.Map(dbTank, r1);
                }
            }

            // Merge Alarm list with Delivery Alarm list
            r.Events.AddRange(sensorAlarms);
            // Events now hold tank alarms, then sensor alarms, then LLD alarms, each block in its
            // own UpdatedAt order; the combined list is not re-sorted by time.
            r.Events.AddRange(lldAlarms);

            // Each event picks its lookup list from its Source code; an event whose Source matches
            // none of the three codes keeps only what the entity mapping gave it.
            foreach (var r1 in r.Events) {
                // Tank alarm events are enriched from the tank headers, matched by the first id
                // against TankNumber.
                if (r1.Source == (int)EventSource.TankDeliveryProbeHighAlarm) {
                    var tankId = r1.Ids.FirstOrDefault();
                    var dbTank = tanks.Where(t => t.TankNumber == tankId).FirstOrDefault();
                    if (dbTank != null) {
                        _mapper.Map(dbTank, r1);
                    }
                }

                // Sensor change events are matched by the first id against SensorNumber in the
                // full sensor table loaded above.
                if (r1.Source == (int)EventSource.SensorChange) {
                    var sensorId = r1.Ids.FirstOrDefault();
                    var dbSensor = sensors.Where(s => s.SensorNumber == sensorId).FirstOrDefault();
                    if (dbSensor != null) {
                        _mapper.Map(dbSensor, r1);
                    }
                }

                // LLD change events are matched by the first id against LldNumber in the
                // configured LLD headers.
                if (r1.Source == (int)EventSource.LldChange) {
                    var lldId = r1.Ids.FirstOrDefault();
                    var dbLld = lldHeaders.Where(s => s.LldNumber == lldId).FirstOrDefault();
                    if (dbLld != null) {
                        _mapper.Map(dbLld, r1);
                    }
                }
            }

            // Merge Leakages list with Delivery Leakages list
            r.LeakTests.AddRange( lldLeakages );

            // Add event details
            foreach (var r1 in r.LeakTests) {
                // The device id is read once and interpreted by Source: as a tank number for
                // continuous leak tests, or as an LLD number for LLD results.
                var deviceId = r1.Ids.FirstOrDefault();
                // Tank leak tests take the tank header; if no tank has that number the test is
                // returned as mapped.
                if (r1.Source == (int)EventSource.ContinuousLeakDetectTest) {
                    var dbTank = tanks.Where(t => t.TankNumber == deviceId).FirstOrDefault();
                    if (dbTank != null) {
                        _mapper.Map(dbTank, r1);
                    }
                }

                // LLD results take the LLD header in the same way.
                if (r1.Source == (int)EventSource.LldLeakDetectResult) {
                    var dbLld = lldHeaders.Where(l => l.LldNumber == deviceId).FirstOrDefault();
                    if (dbLld != null) {
                        _mapper.Map(dbLld, r1);
                    }
                }
            }

            // Returns 200 with the model even when every list is empty.
            return Ok(r);
        }

        /// <summary>
        /// Summarises a range of days for a calendar grid: for each category it returns one entry
        /// per local date that has rows, carrying the sorted distinct ids and, for alarms and leak
        /// tests, whether any row that day is active. Only the overview models are returned, no
        /// event details, and the run time is logged.
        /// </summary>
        [HttpGet("get_general_calendar_data")]
        public async Task<ActionResult<CalendarOverviewModel>> GetCalendarGeneralData([FromQuery] string date, [FromQuery] string days, [FromQuery] long zone, [FromQuery] string dateFormat) {
            // Started before validation so the logged time covers the whole request, including all
            // six queries.
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            int n;
            // days must be a whole number; anything else, including a missing value, is a 400.
            if (!int.TryParse(days, out n)) {
                return BadRequest(new GenericResponse<string>("Invalid parameter"));
            }

            DateTime startDate, endDate;
            try {
                // Clamps the span to between 1 and 365 days: 0 or a negative count becomes 1, and
                // 500 becomes 365.
                n = (n < 1) ? 1 : (n > 365) ? 365 : n;
                startDate    = DateTime.Parse(date);
                endDate      = startDate.AddDays(n);
                // As in the day endpoint, a range that reaches past the present in the caller's
                // zone is cut at the present.
                if (endDate > DateTime.UtcNow.AddHours(zone)) {
                    endDate = DateTime.UtcNow.AddHours(zone);
                }
            }
            catch (Exception) {
                // Reached only when the date fails to parse, since the day count was already
                // parsed above.
                return BadRequest(new GenericResponse<string>("Invalid day number parameter."));
            }

            // Checked after the date here, so a request with a bad date and no format reports the
            // date error.
            if (string.IsNullOrEmpty(dateFormat)) {
                return BadRequest(new GenericResponse<string>("Invalid date format parameter."));
            }

            // Same conversion as the day endpoint: relabel the wall time as UTC, then subtract the
            // zone to get the UTC instant.
            startDate   = DateTime.SpecifyKind(startDate, DateTimeKind.Utc);
            startDate   = startDate.AddHours(-1 * zone);
            endDate     = DateTime.SpecifyKind(endDate, DateTimeKind.Utc);
            endDate     = endDate.AddHours(-1 * zone);

            var startTimestamp  = new DateTimeOffset(startDate).ToUnixTimeSeconds();
            var endTimestamp    = new DateTimeOffset(endDate).ToUnixTimeSeconds();

            var r = new CalendarOverviewModel();

            // The filter runs in the database; grouping and formatting run in memory in the
            // continuation. The group key is MeasuredOn read as Unix seconds, moved to the
            // caller's offset and formatted with dateFormat, so with zone 2 a row at 23:30 UTC
            // counts toward the next local date. ToOffset rejects offsets beyond fourteen hours
            // and ToString rejects an invalid format, either way throwing from the continuation.
            r.SensorAlarms = await _context.SensorAlarms.Where(r =>
                                 r.MeasuredOn >= startTimestamp && r.MeasuredOn < endTimestamp &&
                                 (
                                   ((r.SensorStatusSet > 0 || r.SensorStatus2Set > 0 || r.SensorStatus3Set > 0) && r.AckStatus != 2/*Closed*/) ||
                                   (r.SensorStatusClear > 0 || r.SensorStatus2Clear > 0 || r.SensorStatus3Clear > 0)
                                 )
                               )
                               .ToListAsync()
                               .ContinueWith(task => task.Result
                                                         .GroupBy(r => DateTimeOffset.FromUnixTimeSeconds(r.MeasuredOn.Value).ToOffset(TimeSpan.FromHours(zone)).Date.ToString(dateFormat))
                                                         .Select(r => new CalendarAlarmOverviewModel {
                                                            Date = r.Key,
                                                            IDs  = r.Select(a => a.SensorNumber.Value)
                                                                    .OrderBy(id => id)
                                                                    .Select(id => id)
                                                                    .ToList(),
                                                            IsAnyAlarmInActiveState = r.Any(a => a.SensorStatusSet > 0 || a.SensorStatus2Set > 0 || a.SensorStatus3Set > 0),
                                                         })
                                                         .ToList()
                               );

            // LLD alarms are grouped the same way, with ids taken from LldNumber and the flag set
            // by any LLD set word above zero.
            r.LldAlarms = await _context.LldAlarms.Where(r =>
                                 r.MeasuredOn >= startTimestamp && r.MeasuredOn < endTimestamp &&
                                (
                                  ((r.LldStatusSet > 0 || r.LldStatus2Set > 0 || r.LldStatus3Set > 0) && r.AckStatus != 2/*Closed*/) ||
                                  (r.LldStatusClear > 0 || r.LldStatus2Clear > 0 || r.LldStatus3Clear > 0)
                                 )
                             )
                             .ToListAsync()
                             .ContinueWith(task => task.Result
                                                       .GroupBy(r => DateTimeOffset.FromUnixTimeSeconds(r.MeasuredOn.Value).ToOffset(TimeSpan.FromHours(zone)).Date.ToString(dateFormat))
                                                       .Select(r => new CalendarAlarmOverviewModel {
                                                           Date = r.Key,
                                                           IDs  = r.Select(a => a.LldNumber)
                                                                   .OrderBy(id => id)
                                                                   .Select(id => id)
                                                                   .ToList(),
                                                           IsAnyAlarmInActiveState = r.Any(a => a.LldStatusSet > 0 || a.LldStatus2Set > 0 || a.LldStatus3Set > 0),
                                                       })
                                                       .ToList()
                             );

            // Tank alarms are grouped the same way, with ids from TankNumber and the flag set by
            // any probe set word above zero.
            r.TankAlarms = await _context.TankAlarms.Where(r =>
                                 r.MeasuredOn >= startTimestamp && r.MeasuredOn < endTimestamp &&
                                 (
                                   ((r.ProbeStatusSet > 0 || r.ProbeStatus2Set > 0 || r.ProbeStatus3Set > 0) && r.AckStatus != 2/*Closed*/) ||
                                   (r.ProbeStatusClear > 0 || r.ProbeStatus2Clear > 0 || r.ProbeStatus3Clear > 0)
                                 )
                               )
                               .ToListAsync()
                               .ContinueWith(task => task.Result
                                                         .GroupBy(r => DateTimeOffset.FromUnixTimeSeconds(r.MeasuredOn.Value).ToOffset(TimeSpan.FromHours(zone)).Date.ToString(dateFormat))
                                                         .Select(r => new CalendarAlarmOverviewModel {
                                                            Date = r.Key,
                                                            IDs  = r.Select(a => a.TankNumber.Value)
                                                                    .OrderBy(id => id)
                                                                    .Select(id => id)
                                                                    .ToList(),
                                                            IsAnyAlarmInActiveState = r.Any(a => a.ProbeStatusSet > 0 || a.ProbeStatus2Set > 0 || a.ProbeStatus3Set > 0),
                                                         })
                                                         .ToList()
                               );
            // Leak tests are grouped by the local date of FinalTime; a date is flagged active when
            // any test ending on it did not pass.
            r.LeakagesAlarms = await _context.Leakages.Where(r =>
                                   r.FinalTime >= startTimestamp && r.FinalTime < endTimestamp &&
                                   r.Aborted == false && r.Valid == true
                                 )
                                 .ToListAsync()
                                 .ContinueWith(task => task.Result
                                                           .GroupBy(r => DateTimeOffset.FromUnixTimeSeconds(r.FinalTime.Value).ToOffset(TimeSpan.FromHours(zone)).Date.ToString(dateFormat))
                                                           .Select(r => new CalendarAlarmOverviewModel {
                                                              Date = r.Key,
                                                              IDs  = r.Select(a => a.TankNumber.Value)
                                                                      .OrderBy(id => id)
                                                                      .Select(id => id)
                                                                      .ToList(),
                                                              IsAnyAlarmInActiveState = r.Any(a => (bool)!a.Passed)
                                                           })
                                                           .ToList()
                                 );

            // LLD results are grouped by the local date of FinalTime; an INCONCLUSIVE result adds
            // its id but only a FAIL sets the flag, so a date with only inconclusive results shows
            // ids with the flag off.
            r.LldLeakagesAlarms = await _context.LldLeakages.Where(r =>
                                  r.FinalTime >= startTimestamp && r.FinalTime < endTimestamp &&
                                  ((r.Result ?? 0) == (int)LldResultState.FAIL || (r.Result ?? 0) == (int)LldResultState.INCONCLUSIVE)
                                 )
                                 .ToListAsync()
                                 .ContinueWith(task => task.Result
                                                           .GroupBy(r => DateTimeOffset.FromUnixTimeSeconds(r.FinalTime.Value).ToOffset(TimeSpan.FromHours(zone)).Date.ToString(dateFormat))
                                                           .Select(r => new CalendarAlarmOverviewModel {
                                                              Date = r.Key,
                                                              IDs  = r.Select(a => a.LldNumber.Value)
                                                                      .OrderBy(id => id)
                                                                      .Select(id => id)
                                                                      .ToList(),
                                                              IsAnyAlarmInActiveState = r.Any(a => a.Result == (int)LldResultState.FAIL)
                                                           })
                                                           .ToList()
                                 );

            // Deliveries are grouped by the local date of InitialTime and carry ids only, with no
            // active flag.
            r.Deliveries = await _context.Deliveries.Where(r =>
                                 r.InitialTime >= startTimestamp && r.InitialTime < endTimestamp
                               )
                               .ToListAsync()
                               .ContinueWith(task => task.Result
                                                         .GroupBy(r => DateTimeOffset.FromUnixTimeSeconds(r.InitialTime.Value).ToOffset(TimeSpan.FromHours(zone)).Date.ToString(dateFormat))
                                                         .Select(r => new CalendarEventOverviewModel {
                                                             Date = r.Key,
                                                             IDs  = r.Select(a => a.TankNumber.Value)
                                                                     .OrderBy(id => id)
                                                                     .Select(id => id)
                                                                     .ToList(),
                                                         })
                                                         .ToList()
                               );

            // Ids were sorted during grouping, and Distinct keeps the first occurrence in order,
            // so the result stays sorted: a tank with three alarms on one date gives ids 1, 3, 3
            // becoming 1, 3.
            foreach (var r1 in r.SensorAlarms) {
                r1.IDs = r1.IDs.Distinct().Select(id => id).ToList();
            }

            // Same de-duplication for LLD alarm ids.
            foreach (var r1 in r.LldAlarms) {
                r1.IDs = r1.IDs.Distinct().Select(id => id).ToList();
            }

            // Same de-duplication for tank alarm ids.
            foreach (var r1 in r.TankAlarms) {
                r1.IDs = r1.IDs.Distinct().Select(id => id).ToList();
            }

            // Same de-duplication for leak test tank ids.
            foreach (var r1 in r.LeakagesAlarms) {
                r1.IDs = r1.IDs.Distinct().Select(id => id).ToList();
            }

            // Same de-duplication for LLD result ids.
            foreach (var r1 in r.LldLeakagesAlarms) {
                r1.IDs = r1.IDs.Distinct().Select(id => id).ToList();
            }

            // Same de-duplication for delivery tank ids.
            foreach (var r1 in r.Deliveries) {
                r1.IDs = r1.IDs.Distinct().Select(id => id).ToList();
            }

            // Logs the elapsed milliseconds at Info level before responding.
            Logger.Log(LoggerMsgs.GuiController, Logger.Level.Info, $"GET: get_general_calendar_data Took time: {stopwatch.ElapsedMilliseconds} [ms].");
            return Ok(r);
        }

        /// <summary>
        /// Returns one CalendarDayModel per day of a range. All rows for the whole range are loaded
        /// once with the same filters as the day endpoint, then sliced into days in memory. No
        /// dateFormat is taken, because days are split by time comparison rather than by formatted
        /// keys.
        /// </summary>
        [HttpGet("calendar")]
        public async Task<ActionResult<List<CalendarDayModel>>> GetCalendar([FromQuery] string date, [FromQuery] string days, [FromQuery] long zone)
        {
            // A non-integer days value is rejected before the date is parsed.
            int d;
            if (!int.TryParse(days, out d)) {
                return BadRequest(new GenericResponse<string>("Invalid parameter"));
            }

            DateTime startDate, endDate;
            try {
                // Same clamp as the overview: the range covers 1 to 365 days.
                d = (d < 1) ? 1 : (d > 365) ? 365 : d;
                startDate = DateTime.Parse(date);
                endDate   = startDate.AddDays(d);
                if (endDate > DateTime.UtcNow.AddHours(zone)) {
                    endDate = DateTime.UtcNow.AddHours(zone);
                }
            }
            catch (Exception) {
                // Any parse failure of the date ends here with the same message as a bad day
                // count.
                return BadRequest(new GenericResponse<string>("Invalid parameter"));
            }

            // Converts the local start and capped end to UTC instants the same way as the other
            // list endpoints.
            startDate = DateTime.SpecifyKind(startDate, DateTimeKind.Utc);
            startDate = startDate.AddHours(-1 * zone);
            endDate = DateTime.SpecifyKind(endDate, DateTimeKind.Utc);
            endDate = endDate.AddHours(-1 * zone);

            // These bounds limit the queries; the per-day slicing below compares DateTime values
            // instead.
            var startTimestamp = new DateTimeOffset(startDate).ToUnixTimeSeconds();
            var endTimestamp   = new DateTimeOffset(endDate).ToUnixTimeSeconds();

            // From here to the LLD header lookup the data is loaded and mapped exactly as in the
            // day endpoint, only over the longer range.
            var rTanks = await _configRepository.GetTanksAsync();
            var dbSensors = await _context.Sensors.ToListAsync();
            // Deliveries for the whole range, in start order, sliced per day below.
            var dbDeliveries = await _context.Deliveries.Where(r =>
                                 r.InitialTime >= startTimestamp && r.InitialTime < endTimestamp
                               )
                               .AsNoTracking()
                               .OrderBy(r => r.InitialTime)
                               .ToListAsync()
                               ;
            // Valid, non-aborted leak tests placed by FinalTime.
            var dbLeakages = await _context.Leakages.Where(r =>
                               r.FinalTime >= startTimestamp && r.FinalTime < endTimestamp &&
                               r.Aborted == false && r.Valid == true
                             )
                            .AsNoTracking()
                            .OrderBy(r => r.FinalTime)
                            .ToListAsync()
                            ;
            // Tank alarm rows that set or clear probe status words, with the same AckStatus rule.
            var dbTankAlarms = await _context.TankAlarms.Where(r =>
                                 r.MeasuredOn >= startTimestamp && r.MeasuredOn < endTimestamp &&
                                 (
                                   ((r.ProbeStatusSet > 0 || r.ProbeStatus2Set > 0 || r.ProbeStatus3Set > 0) && r.AckStatus != 2/*Closed*/) ||
                                   (r.ProbeStatusClear > 0 || r.ProbeStatus2Clear > 0 || r.ProbeStatus3Clear > 0)
                                 )
                               )
                               .AsNoTracking()
                               .OrderBy(r => r.UpdatedAt)
                               .ToListAsync()
                               ;
            // Sensor alarm rows with the same set-or-clear filter.
            var dbSensorAlarms = await _context.SensorAlarms.Where(r =>
                                 r.MeasuredOn >= startTimestamp && r.MeasuredOn < endTimestamp &&
                                 (
                                   ((r.SensorStatusSet > 0 || r.SensorStatus2Set > 0 || r.SensorStatus3Set > 0) && r.AckStatus != 2/*Closed*/) ||
                                   (r.SensorStatusClear > 0 || r.SensorStatus2Clear > 0 || r.SensorStatus3Clear > 0)
                                 )
                               )
                               .AsNoTracking()
                               .OrderBy(r => r.UpdatedAt)
                               .ToListAsync()
                               ;

            // LLD alarm rows with the same set-or-clear filter.
            var dbLldAlarms = await _context.LldAlarms.Where(r =>
                                 r.MeasuredOn >= startTimestamp && r.MeasuredOn < endTimestamp &&
                                 (
                                   ((r.LldStatusSet > 0 || r.LldStatus2Set > 0 || r.LldStatus3Set > 0) && r.AckStatus != 2/*Closed*/) ||
                                   (r.LldStatusClear > 0 || r.LldStatus2Clear > 0 || r.LldStatus3Clear > 0)
                                 )
                               )
                               .AsNoTracking()
                               .OrderBy(r => r.UpdatedAt)
                               .ToListAsync()
                               ;

            // LLD results limited to FAIL or INCONCLUSIVE, with null Result compared as 0.
            var dbLldLeakages = await _context.LldLeakages.Where(r =>
                                  r.FinalTime >= startTimestamp && r.FinalTime < endTimestamp &&
                                  ((r.Result ?? 0) == (int)LldResultState.FAIL || (r.Result ?? 0) == (int)LldResultState.INCONCLUSIVE)
                                )
                                .AsNoTracking()
                                .OrderBy(r => r.FinalTime)
                                .ToListAsync()
                                ;

            // Lookup lists for enrichment, built once and reused on every day of the loop.
            var tanks                   = _mapper.Map<List<TankHeaderModel>>(rTanks);
            var sensors                 = _mapper.Map<List<SensorModel>>(dbSensors);

            // Mapped once for the whole range; each day's slice below holds references to these
            // same model objects.
            var deliveries              = _mapper.Map<List<DeliveryEventModel>>(dbDeliveries);

            // Each alarm list keeps its UpdatedAt order, so every day's Events are grouped by kind
            // and not by time.
            var tankAlarms              = _mapper.Map<List<AlarmEventModel>>(dbTankAlarms);
            var deliveriesAlarms        = _mapper.Map<List<AlarmEventModel>>(dbDeliveries);
            var deliveriesAlarmsTemp    = _mapper.Map<List<AlarmEventModel>>(dbLeakages);

            // Sensor and LLD alarm models are appended to each day's Events after that day's tank
            // alarms.
            var sensorAlarms            = _mapper.Map<List<AlarmEventModel>>(dbSensorAlarms);
            var lldAlarms               = _mapper.Map<List<AlarmEventModel>>(dbLldAlarms);
            
            // Tank leak tests and LLD results are combined per day inside the loop.
            var leakages                = _mapper.Map<List<LeakageEventModel>>(dbLeakages);
            var lldLeakages             = _mapper.Map<List<LeakageEventModel>>(dbLldLeakages);

            // LLD headers are needed only for LLD alarms and LLD results.
            var rLlds = await _configRepository.GetLldsAsync();
            var lldHeaders              = _mapper.Map<List<LldHeaderModel>>(rLlds);

            // Collects one day model per loop pass; its Calendar list is what the action returns.
            var r = new CalendarModel();

            // Walks UTC day starts in 24-hour steps from the converted start while they are before
            // the end. Example: days 3 fully in the past gives three passes; a range cut at the
            // present midway through the second day gives two, the last one partly in the future.
            for (var nextDate = startDate; nextDate < endDate; nextDate = nextDate.AddDays(1)) {
                // Each slice is start inclusive and end exclusive, matching the query bounds.
                var nextDateEnd = nextDate.AddDays(1);
                var day = new CalendarDayModel();

                // Compares each model's mapped Time with UTC day bounds, so the mapped Time must
                // be on the same UTC basis for events to land on the right day.
                day.Deliveries = deliveries.Where(r =>
                                     r.Time >= nextDate && r.Time < nextDateEnd
                                 )
                                 .ToList();
                if (day.Deliveries == null) {
                    day.Deliveries = new List<DeliveryEventModel>();
                }
                // Enriches only this day's deliveries with their first tank's header, as in the
                // day endpoint.
                foreach(var r1 in day.Deliveries) {
                    var tankId = r1.TankIds.FirstOrDefault();
                    var dbTank = tanks.Where(t => t.TankNumber == tankId).FirstOrDefault();
                    if (dbTank != null) {
                        _mapper.Map(dbTank, r1);
                    }
                }

                // Starts a new list from this day's tank alarms, then appends the day's sensor and
                // LLD alarms.
                day.Events = tankAlarms.Where(r =>
                                r.Time >= nextDate && r.Time < nextDateEnd
                             )
                             .ToList();
                // Sensor alarms whose Time falls inside this day.
                day.Events.AddRange(
                                sensorAlarms.Where(r =>
                                    r.Time >= nextDate && r.Time < nextDateEnd
                                )
                            );

                // LLD alarms whose Time falls inside this day.
                day.Events.AddRange(
                                lldAlarms.Where(r =>
                                    r.Time >= nextDate && r.Time < nextDateEnd
                                )
                            );

                // Same enrichment as the day endpoint, dispatched on Source to the tank, sensor or
                // LLD lookup.
                foreach(var r1 in day.Events) {
                    // Tank alarms use the tank header of the first id.
                    if (r1.Source == (int)EventSource.TankDeliveryProbeHighAlarm) {
                        var tankId = r1.Ids.FirstOrDefault();
                        var dbTank = tanks.Where(t => t.TankNumber == tankId).FirstOrDefault();
                        if (dbTank != null) {
                            _mapper.Map(dbTank, r1);
                        }
                    }

                    // Sensor changes use the sensor row of the first id.
                    if (r1.Source == (int)EventSource.SensorChange) {
                        var sensorId = r1.Ids.FirstOrDefault();
                        var dbSensor = sensors.Where(s => s.SensorNumber == sensorId).FirstOrDefault();
                        if (dbSensor != null) {
                            _mapper.Map(dbSensor, r1);
                        }
                    }

                    // LLD changes use the LLD header of the first id.
                    if (r1.Source == (int)EventSource.LldChange) {
                        var lldId = r1.Ids.FirstOrDefault();
                        var dbLld = lldHeaders.Where(s => s.LldNumber == lldId).FirstOrDefault();
                        if (dbLld != null) {
                            _mapper.Map(dbLld, r1);
                        }
                    }
                }

                // This day's tank leak tests, to which the day's LLD results are appended.
                day.LeakTests = leakages.Where(r =>
                                    r.Time >= nextDate && r.Time < nextDateEnd
                                 )
                                 .ToList();
                if (day.LeakTests == null) {
                    day.LeakTests = new List<LeakageEventModel>();
                }
                // LLD results in the same day window, added after the tank leak tests.
                day.LeakTests.AddRange(
                                lldLeakages.Where(r =>
                                    r.Time >= nextDate && r.Time < nextDateEnd
                                    )
                            );

                // Enriches each leak test by Source: tank header for continuous tests, LLD header
                // for LLD results.
                foreach(var r1 in day.LeakTests) {
                    var deviceId = r1.Ids.FirstOrDefault();
                    // Continuous leak tests read the device id as a tank number.
                    if (r1.Source == (int)EventSource.ContinuousLeakDetectTest) {
                        var dbTank = tanks.Where(t => t.TankNumber == deviceId).FirstOrDefault();
                        if (dbTank != null) {
                            _mapper.Map(dbTank, r1);
                        }
                    }
                    // LLD results read the device id as an LLD number.
                    if (r1.Source == (int)EventSource.LldLeakDetectResult) {
                        var dbLld = lldHeaders.Where(l => l.LldNumber == deviceId).FirstOrDefault();
                        if (dbLld != null) {
                            _mapper.Map(dbLld, r1);
                        }
                    }
                }
                // A day with no rows is still added, so the result has one entry for every loop
                // pass.
                r.Calendar.Add(day);
            }

            // The list converts implicitly to an ActionResult and is sent with status 200.
            return r.Calendar;
        }

        /// <summary>
        /// Returns details for one calendar item. type chooses the table: delivery, event or
        /// leakTest. For events and leak tests the id packs a source code above the low six digits
        /// and a row id within them; badRequest stays true unless a matching row is found.
        /// </summary>
        [HttpGet("calendar_detail")]
        public async Task<ActionResult<CalendarDetailModel>> GetCalendarDetails([FromQuery] long id, [FromQuery] string type)
        {
            // Every branch fills a member of CalendarDetail on this single model.
            var calendar = new CalendarDetailModel();
            // Any unknown type, unknown source or missing row leaves this true and ends in a 400.
            bool badRequest = true;

            if (type == "delivery") {
                // Only the low six digits are kept as the delivery row id: 3000042 gives row 42.
                id %= ((long)(Math.Pow(10, 6)));

                // Looks up that delivery by id, leaving out rows marked aborted.
                var dbDelivery = await _context.Deliveries.Where(r =>
                                        r.Id == id && r.Aborted != true
                                    )
                                    .AsNoTracking()
                                    .FirstOrDefaultAsync();
                // A row that is missing or aborted leaves badRequest set.
                if (dbDelivery != null) {
                    badRequest = false;
                    calendar.CalendarDetail.Delivery = _mapper.Map<DeliveryEventDetailModel>(dbDelivery);
                }
            }
            else if (type == "event") {
                // 100 cubed is one million, so the id splits into a source and a row id: 2000057
                // gives source 2 and row 57.
                var source = id / (long)Math.Pow(100, 3);
                id %= (long)Math.Pow(100, 3);

                // Process Tank Alarms details
                if (source == (int)EventSource.TankDeliveryProbeHighAlarm) {
                    // Loads the selected tank alarm row by its id.
                    var dbTankAlarm = await _context.TankAlarms.Where(r =>
                                                  r.Id == id
                                         )
                                         .FirstOrDefaultAsync();

                    // The mapping runs before the null check, so Event is replaced even when no
                    // row is found; in that case badRequest stays set and the model is not
                    // returned.
                    calendar.CalendarDetail.Event = _mapper.Map<AlarmEventDetailModel>(dbTankAlarm);
                    if (dbTankAlarm != null) {
                        badRequest = false;

                        // Check if we have End event
                        if (dbTankAlarm.ProbeStatusSet > 0 || dbTankAlarm.ProbeStatus2Set > 0 || dbTankAlarm.ProbeStatus3Set > 0) {
                            // Find in the DB
                            var dbEnd = await _context.TankAlarms.Where(r =>
                                            r.TankNumber == dbTankAlarm.TankNumber &&
                                            r.MeasuredOn >= dbTankAlarm.MeasuredOn &&
                                            (r.ProbeStatusClear == dbTankAlarm.ProbeStatusSet &&
                                             r.ProbeStatus2Clear == dbTankAlarm.ProbeStatus2Set &&
                                             r.ProbeStatus3Clear == dbTankAlarm.ProbeStatus3Set)
                                          )
                                          .AsNoTracking()
                                          .OrderBy(r => r.UpdatedAt)
                                          .FirstOrDefaultAsync();
                            // The end search took the earliest row by UpdatedAt for the same tank,
                            // measured no earlier, whose three clear words equal this row's three
                            // set words; a row setting 4, 0, 0 pairs with one clearing 4, 0, 0.
                            // Its configured members are written over the event.
                            if (dbEnd != null) {
                                _mapper.Map<TankAlarms, AlarmEventDetailModel>(dbEnd, calendar.CalendarDetail.Event);
                            }

                            // Looks ahead for the first row of the same tank, measured no earlier,
                            // whose six status words are all zero.
                            var nextTankAlarm = await _context.TankAlarms.Where(r =>
                                                    r.TankNumber == dbTankAlarm.TankNumber &&
                                                    r.MeasuredOn >= dbTankAlarm.MeasuredOn &&
                                                    (r.ProbeStatusSet == 0 && r.ProbeStatusClear == 0 &&
                                                     r.ProbeStatus2Set == 0 && r.ProbeStatus2Clear == 0 &&
                                                     r.ProbeStatus3Set == 0 && r.ProbeStatus3Clear == 0)
                                                 )
                                                 .AsNoTracking()
                                                 .OrderBy(r => r.UpdatedAt)
                                                 .FirstOrDefaultAsync();
                            // An all-zero row that comes later counts only if no end was found.
                            if (nextTankAlarm != null) {
                                // Example: set at 100 and end at 500 with an all-zero row at 300;
                                // 300 is no later than 500, so the all-zero row is mapped after
                                // the end and its members win.
                                if (dbEnd == null || nextTankAlarm.MeasuredOn <= dbEnd.MeasuredOn) {
                                    // Next event is earlier no need to show the end
                                    _mapper.Map<TankAlarms, AlarmEventDetailModel>(nextTankAlarm, calendar.CalendarDetail.Event);
                                }
                            }
                        }
                        else {
                            // Find in the DB
                            var dbInit = await _context.TankAlarms.Where(r =>
                                            r.TankNumber == dbTankAlarm.TankNumber &&
                                            r.MeasuredOn <= dbTankAlarm.MeasuredOn &&
                                            (r.ProbeStatusSet == dbTankAlarm.ProbeStatusClear &&
                                             r.ProbeStatus2Set == dbTankAlarm.ProbeStatus2Clear &&
                                             r.ProbeStatus3Set == dbTankAlarm.ProbeStatus3Clear)
                                          )
                                          .AsNoTracking()
                                          .OrderByDescending(r => r.UpdatedAt)
                                          .FirstOrDefaultAsync();
                            // This branch handles a row with no set word above zero; its start was
                            // the latest earlier row of the same tank whose set words equal this
                            // row's clear words, chosen by descending UpdatedAt.
                            if (dbInit != null) {
                                // Writes the matching start row's members over the event.
                                _mapper.Map<TankAlarms, AlarmEventDetailModel>(dbInit, calendar.CalendarDetail.Event);
                            }

                            // Looks back for the latest all-zero row of the same tank measured at
                            // or before this one.
                            var prevTankAlarm = await _context.TankAlarms.Where(r =>
                                                    r.TankNumber == dbTankAlarm.TankNumber &&
                                                    r.MeasuredOn <= dbTankAlarm.MeasuredOn &&
                                                    (r.ProbeStatusSet == 0 && r.ProbeStatusClear == 0 &&
                                                     r.ProbeStatus2Set == 0 && r.ProbeStatus2Clear == 0 &&
                                                     r.ProbeStatus3Set == 0 && r.ProbeStatus3Clear == 0)
                                                 )
                                                 .AsNoTracking()
                                                 .OrderByDescending(r => r.UpdatedAt)
                                                 .FirstOrDefaultAsync();
                            // An earlier all-zero row is mapped only when no start was found or it
                            // is no earlier than that start.
                            if (prevTankAlarm != null) {
                                // Example: start at 100, all-zero row at 300 and this clear at
                                // 500; 300 is at or after 100, so the all-zero row is mapped last
                                // and overrides the start's members.
                                if (dbInit == null || prevTankAlarm.MeasuredOn >= dbInit.MeasuredOn) {
                                    // Previous event is later, no need to show the init
                                    _mapper.Map<TankAlarms, AlarmEventDetailModel>(prevTankAlarm, calendar.CalendarDetail.Event);
                                }
                            }
                        }
                    }
                }

                // Process Sensor Alarms details
                if (source == (int)EventSource.SensorChange) {
                    // Sensor alarms follow the tank pattern, keyed on SensorNumber and the three
                    // sensor status words.
                    var dbSensorAlarm = await _context.SensorAlarms.Where(r =>
                                                  r.Id == id
                                         )
                                         .FirstOrDefaultAsync();

                    // As with tanks, mapped before the null check; a missing row leaves badRequest
                    // set.
                    calendar.CalendarDetail.Event = _mapper.Map<AlarmEventDetailModel>(dbSensorAlarm);
                    if (dbSensorAlarm != null) {
                        badRequest = false;

                        // A row that sets any sensor status word looks forward for its end;
                        // otherwise it looks back for its start.
                        if (dbSensorAlarm.SensorStatusSet > 0 || dbSensorAlarm.SensorStatus2Set > 0 || dbSensorAlarm.SensorStatus3Set > 0) {
                            // Check if we have End event
                            var dbEnd = await _context.SensorAlarms.Where(r =>
                                            r.SensorNumber == dbSensorAlarm.SensorNumber &&
                                            r.MeasuredOn >= dbSensorAlarm.MeasuredOn &&
                                            (r.SensorStatusClear == dbSensorAlarm.SensorStatusSet &&
                                             r.SensorStatus2Clear == dbSensorAlarm.SensorStatus2Set &&
                                             r.SensorStatus3Clear == dbSensorAlarm.SensorStatus3Set)
                                          )
                                          .AsNoTracking()
                                          .OrderBy(r => r.UpdatedAt)
                                          .FirstOrDefaultAsync();
                            // Earliest later row whose clear words equal this row's set words,
                            // written over the event.
                            if (dbEnd != null) {
                                _mapper.Map<SensorAlarms, AlarmEventDetailModel>(dbEnd, calendar.CalendarDetail.Event);
                            }

                            // First later all-zero row for the same sensor.
                            var nextSensorAlarm = await _context.SensorAlarms.Where(r =>
                                                    r.SensorNumber == dbSensorAlarm.SensorNumber &&
                                                    r.MeasuredOn >= dbSensorAlarm.MeasuredOn &&
                                                    (r.SensorStatusSet == 0 && r.SensorStatusClear == 0 &&
                                                     r.SensorStatus2Set == 0 && r.SensorStatus2Clear == 0 &&
                                                     r.SensorStatus3Set == 0 && r.SensorStatus3Clear == 0)
                                                )
                                                .AsNoTracking()
                                                .OrderBy(r => r.UpdatedAt)
                                                .FirstOrDefaultAsync();
                            // The all-zero row is mapped only when no end was found.
                            if (nextSensorAlarm != null) {
                                // Or when it is measured no later than the end, in which case it
                                // is mapped after the end and its members win.
                                if (dbEnd == null || nextSensorAlarm.MeasuredOn <= dbEnd.MeasuredOn) {
                                    // Next event is earlier no need to show the end
                                    _mapper.Map<SensorAlarms, AlarmEventDetailModel>(nextSensorAlarm, calendar.CalendarDetail.Event);
                                }
                            }
                        }
                        else {
                            // Check if we have Set event
                            var dbInit = await _context.SensorAlarms.Where(r =>
                                            r.SensorNumber == dbSensorAlarm.SensorNumber &&
                                            r.MeasuredOn <= dbSensorAlarm.MeasuredOn &&
                                            (r.SensorStatusSet == dbSensorAlarm.SensorStatusClear &&
                                             r.SensorStatus2Set == dbSensorAlarm.SensorStatus2Clear &&
                                             r.SensorStatus3Set == dbSensorAlarm.SensorStatus3Clear)
                                          )
                                          .AsNoTracking()
                                          .OrderByDescending(r => r.UpdatedAt)
                                          .FirstOrDefaultAsync();
                            // Latest earlier row whose set words equal this row's clear words,
                            // written over the event.
                            if (dbInit != null) {
                                _mapper.Map<SensorAlarms, AlarmEventDetailModel>(dbInit, calendar.CalendarDetail.Event);
                            }

                            // Latest earlier all-zero row for the same sensor.
                            var prevSensorAlarm = await _context.SensorAlarms.Where(r =>
                                                    r.SensorNumber == dbSensorAlarm.SensorNumber &&
                                                    r.MeasuredOn <= dbSensorAlarm.MeasuredOn &&
                                                    (r.SensorStatusSet == 0 && r.SensorStatusClear == 0 &&
                                                     r.SensorStatus2Set == 0 && r.SensorStatus2Clear == 0 &&
                                                     r.SensorStatus3Set == 0 && r.SensorStatus3Clear == 0)
                                                 )
                                                 .AsNoTracking()
                                                 .OrderByDescending(r => r.UpdatedAt)
                                                 .FirstOrDefaultAsync();
                            // The all-zero row is mapped only when no start was found.
                            if (prevSensorAlarm != null) {
                                // Or when it is measured at or after the start, in which case it
                                // is mapped after the start and its members win.
                                if (dbInit == null || prevSensorAlarm.MeasuredOn >= dbInit.MeasuredOn) {
                                    // Previous event is later, no need to show the init
                                    _mapper.Map<SensorAlarms, AlarmEventDetailModel>(prevSensorAlarm, calendar.CalendarDetail.Event);
                                }
                            }
                        }
                    }
                }
            
                // Process LLD Alarms details
                if (source == (int)EventSource.LldChange) {
                    // LLD alarms follow the same pattern, keyed on LldNumber and the three LLD
                    // status words.
                    var dbLldAlarm = await _context.LldAlarms.Where(r =>
                                                           r.Id == id
                                         )
                                         .FirstOrDefaultAsync();

                    // Mapped before the null check, as in the other alarm branches.
                    calendar.CalendarDetail.Event = _mapper.Map<AlarmEventDetailModel>(dbLldAlarm);
                    // Only an existing row clears badRequest and triggers the pairing searches.
                    if (dbLldAlarm != null) {
                        badRequest = false;

                        // Set rows look forward for the matching clear; other rows look back for
                        // the matching set.
                        if (dbLldAlarm.LldStatusSet > 0 || dbLldAlarm.LldStatus2Set > 0 || dbLldAlarm.LldStatus3Set > 0) {
                            // Check if we have End event
                            var dbEnd = await _context.LldAlarms.Where(r =>
                                            r.LldNumber == dbLldAlarm.LldNumber &&
                                            r.MeasuredOn >= dbLldAlarm.MeasuredOn &&
                                            (r.LldStatusClear == dbLldAlarm.LldStatusSet &&
                                             r.LldStatus2Clear == dbLldAlarm.LldStatus2Set &&
                                             r.LldStatus3Clear == dbLldAlarm.LldStatus3Set)
                                          )
                                          .AsNoTracking()
                                          .OrderBy(r => r.UpdatedAt)
                                          .FirstOrDefaultAsync();
                            // The end row, if any, is written over the event.
                            if (dbEnd != null) {
                                _mapper.Map<LldAlarms, AlarmEventDetailModel>(dbEnd, calendar.CalendarDetail.Event);
                            }

                            // First later all-zero row for the same LLD.
                            var nextLldAlarm = await _context.LldAlarms.Where(r =>
                                                    r.LldNumber == dbLldAlarm.LldNumber &&
                                                    r.MeasuredOn >= dbLldAlarm.MeasuredOn &&
                                                    (r.LldStatusSet == 0 && r.LldStatusClear == 0 &&
                                                     r.LldStatus2Set == 0 && r.LldStatus2Clear == 0 &&
                                                     r.LldStatus3Set == 0 && r.LldStatus3Clear == 0)
                                                )
                                                .AsNoTracking()
                                                .OrderBy(r => r.UpdatedAt)
                                                .FirstOrDefaultAsync();
                            // The all-zero row is mapped only when no end was found.
                            if (nextLldAlarm != null) {
                                // Or when it is measured no later than the end.
                                if (dbEnd == null || nextLldAlarm.MeasuredOn <= dbEnd.MeasuredOn) {
                                    // Next event is earlier no need to show the end
                                    _mapper.Map<LldAlarms, AlarmEventDetailModel>(nextLldAlarm, calendar.CalendarDetail.Event);
                                }
                            }
                        }
                        else {                        
                            // Check if we have Set event
                            var dbInit = await _context.LldAlarms.Where(r =>
                                            r.LldNumber == dbLldAlarm.LldNumber &&
                                            r.MeasuredOn <= dbLldAlarm.MeasuredOn &&
                                            (r.LldStatusSet == dbLldAlarm.LldStatusClear &&
                                             r.LldStatus2Set == dbLldAlarm.LldStatus2Clear &&
                                             r.LldStatus3Set == dbLldAlarm.LldStatus3Clear)
                                          )
                                          .AsNoTracking()
                                          .OrderByDescending(r => r.UpdatedAt)
                                          .FirstOrDefaultAsync();
                            // The start row, if any, is written over the event.
                            if (dbInit != null) {
                                _mapper.Map<LldAlarms, AlarmEventDetailModel>(dbInit, calendar.CalendarDetail.Event);
                            }

                            // Latest earlier all-zero row for the same LLD.
                            var prevLldAlarm = await _context.LldAlarms.Where(r =>
                                                    r.LldNumber == dbLldAlarm.LldNumber &&
                                                    r.MeasuredOn <= dbLldAlarm.MeasuredOn &&
                                                    (r.LldStatusSet == 0 && r.LldStatusClear == 0 &&
                                                     r.LldStatus2Set == 0 && r.LldStatus2Clear == 0 &&
                                                     r.LldStatus3Set == 0 && r.LldStatus3Clear == 0)
                                                 )
                                                 .AsNoTracking()
                                                 .OrderByDescending(r => r.UpdatedAt)
                                                 .FirstOrDefaultAsync();
                            // The all-zero row is mapped only when no start was found.
                            if (prevLldAlarm != null) {
                                // Or when it is measured at or after the start.
                                if (dbInit == null || prevLldAlarm.MeasuredOn >= dbInit.MeasuredOn) {
                                    // Previous event is later, no need to show the init
                                    _mapper.Map<LldAlarms, AlarmEventDetailModel>(prevLldAlarm, calendar.CalendarDetail.Event);
                                }
                            }
                        }
                    }
                }
            }

            // Leak test ids are split the same way as event ids: source above the low six digits,
            // row id within them.
            if (type == "leakTest") {
                // Example: 3000012 gives source 3 and row 12.
                var source = id / (long)Math.Pow(100, 3);
                id %= (long)Math.Pow(100, 3);

                // Tank Leakages
                if (source == (int)EventSource.ContinuousLeakDetectTest) {
                    // Tank leak tests must be marked valid to return details; Aborted is not part
                    // of this lookup.
                    var dbLeak = await _context.Leakages.Where(r =>
                                        r.Id == id && r.Valid == true
                                     )
                                     .AsNoTracking()
                                     .FirstOrDefaultAsync();
                    // A missing or invalid row leaves badRequest set.
                    if (dbLeak != null) {
                        badRequest = false;
                        calendar.CalendarDetail.LeakTest = _mapper.Map<LeakageEventDetailModel>(dbLeak);
                    }
                }

                // LLD Leakages
                if (source == (int)EventSource.LldLeakDetectResult) {
                    // LLD results are found by id alone, whatever their Result value.
                    var dbLeak = await _context.LldLeakages.Where(r =>
                                        r.Id == id
                                     )
                                     .AsNoTracking()
                                     .FirstOrDefaultAsync();
                    // Maps the LLD result into the same detail model used for tank leak tests.
                    if (dbLeak != null) {
                        badRequest = false;
                        calendar.CalendarDetail.LeakTest = _mapper.Map<LeakageEventDetailModel>(dbLeak);
                    }
                }
            }

            // Covers an unknown type, a source that matches no branch, and a row that was not
            // found.
            if (badRequest) {
                return BadRequest(new GenericResponse<string>("Invalid parameter"));
            }
            // The model converts implicitly to an ActionResult and is sent with status 200.
            return calendar;
        }
    }
}
