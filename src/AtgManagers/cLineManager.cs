/*
 * Keeps an in-memory table of lines keyed by number, updates it from incoming ATG notifications,
 * and turns queued requests into outgoing notifications. Public request methods only store values
 * or set per-line ReadyToSend flags. SendRequests, called repeatedly, runs Synchronize to reload
 * line configuration from the database when flagged, then sends subscriptions, destroys removed
 * lines and sends each line's pending requests; most flags are cleared only when the send returns
 * no error, so failed requests are retried on the next call. Alarm changes are written as new
 * LldAlarms rows by SaveLldAlarmToDb. Initialize must run first: it sets both update flags and
 * starts the stopwatch that limits how often no-link bits are cleared.
 */
using Valdelio.AtgNotification;
using Valdelio.Dbsch;
using Valdelio.Models;
using Valdelio.Profiles;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using System.Threading.Tasks;

namespace Valdelio.AtgManagers
{
    /// <summary>
    /// Shared state is the lines table, guarded by lock(this), plus the flags and lists that
    /// Synchronize fills and SendRequests drains.
    /// </summary>
    public class cLineManager
    {
        /// <summary>
        /// Owning task; provides the mapper, database context, socket, config repository, report
        /// service and the sensor and action managers used below.
        /// </summary>
        private AtgTask atg;
        /// <summary>
        /// When true, the next Synchronize sets ReadyToSendConfig and clears this flag, so the
        /// three subscriptions are sent again.
        /// </summary>
        public bool updateConfig { get; set; }
        /// <summary>
        /// When true, the next Synchronize reloads lines from the database and rebuilds
        /// removedLines; it is cleared only after the reload finishes.
        /// </summary>
        public bool updateLineConfigs { get; set; }
        /// <summary>
        /// Set by Synchronize and cleared by SendRequests only after all three subscription sends
        /// return no error.
        /// </summary>
        public bool ReadyToSendConfig { get; set; }
        /// <summary>
        /// Refreshed from the config repository on each line reload in Synchronize.
        /// </summary>
        public int NumberOfLines { get; set; }

        public DateTime LastDataTime { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Set to local time whenever a line's status or alarm state changes here; stays at
        /// DateTime.MinValue until the first change.
        /// </summary>
        public DateTime LastStatusTime { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Line state by line number. Entries are created on demand by Line and are not removed in
        /// this class, including lines sent to removedLines.
        /// </summary>
        Dictionary<uint, cLine> lines = new Dictionary<uint, cLine>();
        /// <summary>
        /// Line numbers to destroy on the controller; filled by Synchronize and emptied by
        /// SendRequests after it sends the destroy messages.
        /// </summary>
        List<uint> removedLines = new List<uint>();

        /// <summary>
        /// One stopwatch for all lines. Received clears no-link alarm bits only after more than 600
        /// seconds on it, and restarts it after each such save.
        /// </summary>
        System.Diagnostics.Stopwatch updatedAlarmsRecordsLine = new System.Diagnostics.Stopwatch();

        public cLineManager(AtgTask atgTask)
        {
            atg = atgTask;
        }

        /// <summary>
        /// Must run before the first SendRequests so that call subscribes and loads lines, and so
        /// the 600-second window in Received starts counting.
        /// </summary>
        public void Initialize()
        {
            updateConfig = true;
            updateLineConfigs = true;
            updatedAlarmsRecordsLine.Start();
        }

        /// <summary>
        /// Get-or-create lookup. An unknown id gets a new cLine with only Setup.Id set; the rest of
        /// its setup arrives when Synchronize passes database settings to it. Because every request
        /// method goes through here, queuing a request for an unknown number also creates that
        /// line.
        /// </summary>
        public cLine Line(uint id)
        {
            // Check and insert share one lock, so two threads asking for the same new id get the
            // same instance.
            lock (this)
            {
                if ( lines.ContainsKey(id) )
                {
                    return lines[id];
                }
                lines.Add(id, new cLine());
                lines[id].Setup.Id = id;
            }
            return lines[id];
        }

        /// <summary>
        /// A copy of the lines taken under the lock, to walk while other threads add lines.
        /// </summary>
        private List<KeyValuePair<uint, cLine>> LineList()
        {
            // ToList copies the pairs while the lock is held; callers walk the copy, so lines
            // added meanwhile by other threads do not break their enumeration.
            lock (this)
            {
                return this.lines.ToList();
            }
        }

        /// <summary>
        /// Builds the reading from the line's last ATG data, then overlays values this class tracks
        /// itself: MeasuredOn and the two pressures from Received, and status and ack from the
        /// alarm state. SaveLldAlarmToDb also uses this as the base of each alarm row.
        /// </summary>
        public LldMeasurementModel GetLineData(uint lineId)
        {
            var line = this.Line(lineId);

            var atgReading = line.Data;
            var reading = this.atg.Mapper().Map<LldMeasurementModel>(atgReading);
            reading.LineNumber = line.Setup.Id;
            reading.MeasuredOn = line.MeasuredOn;
            reading.RunningPressure = line.RunningPressure;
            reading.DispensingPressure = line.DispensingPressure;

            // The alarm state is still NotValid until it has been restored from the database. The
            // restore is started without waiting, so on this call the check below may still see
            // NotValid and keep the mapped status fields. Later calls see the restored state.
            if (line.LineAlarm.AlarmStatusEx == DeviceConstants.DeviceStatusNotValid)
            {
                this.RestoreLldAlarmStatus(line.Setup.Id);
            }

            if (line.LineAlarm.AlarmStatusEx != DeviceConstants.DeviceStatusNotValid)
            {
                reading.LineStatusEx = line.LineAlarm.AlarmStatusEx;
                reading.LineStatus = line.LineAlarm.AlarmStatusEx.EventMask1;
                reading.AckStatus = line.LineAlarm.AckStatus;
            }

            // A disabled line reports the disabled status whatever its alarm state, and this takes
            // precedence over the two blocks above.
            if (line.Setup.LineEnabled == false)
            {
                reading.LineStatusEx = DeviceConstants.DeviceStatusDisabled;
                reading.LineStatus = DeviceConstants.DeviceStatusDisabled.EventMask1;
            }

            return reading;
        }

        /// <summary>
        /// Maps the same stored Data object as GetLineData, but to a list of pressure readings.
        /// </summary>
        public List<LldPressureReadingModel> GetLineSequence(uint lineId)
        {
            var line = this.Line(lineId);
            var readings = this.atg.Mapper().Map<List<LldPressureReadingModel>>(line.Data);
            return readings;
        }

        /// <summary>
        /// LldNumber is overwritten with the requested id, so the result carries that number
        /// whatever the stored status held.
        /// </summary>
        public LldCalibrationStatusModel GetLineCalibrationStatus(uint lineId)
        {
            var line = this.Line(lineId);

            var status = this.atg.Mapper().Map<LldCalibrationStatusModel>(line.CalibrationStatus);
            status.LldNumber = lineId;
            return status;
        }

        /// <summary>
        /// As with calibration status, the stored leak-test status is mapped and stamped with the
        /// requested id.
        /// </summary>
        public LldTestLeakStatusModel GetLineTestLeakStatus(uint lineId)
        {
            var line = this.Line(lineId);

            var status = this.atg.Mapper().Map<LldTestLeakStatusModel>(line.TestLeakStatus);
            status.LldNumber = lineId;
            return status;
        }

        /// <summary>
        /// Stores the duration and raises a flag; the request goes out on the next SendRequests.
        /// Seconds are clamped to 0..30, so 45 becomes 30 and -5 becomes 0.
        /// </summary>
        public void ActivateStp(uint lineId, long seconds)
        {
            var line = this.Line(lineId);

            if (seconds < 0 )
            {
                seconds = 0;
            }
            if (seconds > 30)
            {
                seconds = 30;
            }
            line.StpActivationTime = seconds;
            line.ReadyToSendStpActivation = true;
        }

        /// <summary>
        /// Resets the calibration status to cycle 0, state 0 so an earlier run's state is not read
        /// as current, then stores the start settings and raises the flag, all under lock(this).
        /// </summary>
        public void StartCalibration(LldCalibrationConfiguration configuration)
        {
            var line = this.Line((uint)configuration.LldNumber);

            lock (this)
            {
                line.CalibrationStatus.CurrentCycle = 0;
                line.CalibrationStatus.State = 0;
                line.CalibrationStart.LldNumber = line.Setup.Id;
                line.CalibrationStart.LeakGenerator = configuration.LeakGenerator;
                line.CalibrationStart.Cycles = configuration.Cycles;
                line.CalibrationStart.StartImmediately = configuration.StartImmediately;

                line.ReadyToSendStartCalibration = true;
            }
        }

        /// <summary>
        /// Resets the stored status the same way as a start. The stop is sent by SendRequests on
        /// its next call.
        /// </summary>
        public void StopCalibration(uint lineId)
        {
            var line = this.Line(lineId);

            line.CalibrationStatus.CurrentCycle = 0;
            line.CalibrationStatus.State = 0;
            line.ReadyToSendStopCalibration = true;
        }

        /// <summary>
        /// The type is stored plus one because 0 in ReadyToSendLeakStart means nothing pending;
        /// StartLeakTestRequest subtracts the one again. A type of -1 therefore stores 0 and queues
        /// nothing. The method returns true in every case.
        /// </summary>
        public bool StartLeakTest(uint lineId, int type)
        {
            var line = this.Line(lineId);
            line.ReadyToSendLeakStart = type + 1;
            return true;
        }

        public bool StopLeakTest(uint lineId)
        {
            var line = this.Line(lineId);
            line.ReadyToSendLeakStop = true;
            return true;
        }

        /// <summary>
        /// async void wrapper, so callers cannot await it; GetLineData uses it to start a restore
        /// without blocking.
        /// </summary>
        public async void RestoreLldAlarmStatus(long lldNumber)
        {
            await this.RestoreLldAlarmStatusTask(lldNumber);
        }

        /// <summary>
        /// Restores the alarm state from the LldAlarms row with the latest UpdatedAt for this line.
        /// A missing row sets OK status with ack 0 and time 0; only a found row updates
        /// LastStatusTime. A null AckStatus or MeasuredOn in the row is treated as 0.
        /// </summary>
        private async Task RestoreLldAlarmStatusTask(long lldNumber)
        {
            var dbContext = this.atg.DbContext();

            var lldAlarm = await dbContext.LldAlarms.Where(r => r.LldNumber == lldNumber).OrderByDescending(r => r.UpdatedAt).FirstOrDefaultAsync();
            if (lldAlarm != null)
            {
                this.Line((uint)lldNumber).LineAlarm.SetAlarmStatus(
                    new EventIdentity(lldAlarm.LldStatus, lldAlarm.LldStatus2, lldAlarm.LldStatus3), lldAlarm.AckStatus ?? 0, lldAlarm.MeasuredOn ?? 0L);
                LastStatusTime = DateTime.Now;
            }
            else
            {
                this.Line((uint)lldNumber).LineAlarm.SetAlarmStatus(DeviceConstants.DeviceStatusOK, 0, 0);
            }
        }

        /// <summary>
        /// Applies an alarm event from the controller to the line's alarm state and, if the state
        /// changed, saves a new row and sends a notification for it. Returns the new row id, or 0
        /// when nothing changed.
        /// </summary>
        public async Task<long> UpdateLldAlarm(DeviceAlarmEventModel alarm)
        {
            var line = this.Line((uint)alarm.DeviceNumber);

            // Here the restore is awaited, so the update is compared against the persisted state
            // rather than the NotValid placeholder.
            if (line.LineAlarm.AlarmStatusEx == DeviceConstants.DeviceStatusNotValid)
            {
                await this.RestoreLldAlarmStatusTask((uint)alarm.DeviceNumber);
            }
            // The event's bits go in as the second argument either way. An open event (FinalTime
            // 0) also passes them as the first argument with InitialTime. A closed event passes OK
            // first with FinalTime. Example: FinalTime 0 gives (DeviceStatusEx, DeviceStatusEx,
            // InitialTime).
            var eventUpdated = line.LineAlarm.UpdateAlarmStatus(
                alarm.FinalTime > 0 ? DeviceConstants.DeviceStatusOK : alarm.DeviceStatusEx, 
                alarm.DeviceStatusEx, alarm.FinalTime > 0 ? alarm.FinalTime : alarm.InitialTime);
            if (eventUpdated)
            {
                var id = await this.SaveLldAlarmToDb(alarm.DeviceNumber);
                this.LastStatusTime = DateTime.Now;

                // The notification is limited to the email and print methods and points at the row
                // just saved through EventId.
                var nf = new NotificationFilters
                {
                    NotificationType = new List<int> { 9 },
                    NotificationMethod = new List<int> { (int)Reports.Report.MethodEmail,(int)Reports.Report.MethodPrint },
                    EventId = id,
                };
                atg.ReportService().SendNotification(nf);

                return id;
            }
            return 0;
        }

        /// <summary>
        /// Brings every known line back to OK, or to Disabled if the line is disabled, and saves a
        /// row for each line whose state changed.
        /// </summary>
        public async Task ClearActiveLldAlarms()
        {
            List<uint> lldNumbers = new List<uint>();
            // Keys are copied under the lock and the loop runs outside it, because the loop awaits
            // database saves and await is not allowed inside a lock body.
            lock (this)
            {
                foreach (var item in this.lines)
                {
                    lldNumbers.Add(item.Key);
                }
            }
            foreach (var lldNumber in lldNumbers)
            {
                var line = this.Line(lldNumber);

                // Target status depends only on the line's enabled flag.
                EventIdentity newStatus = new(line.Setup.LineEnabled ? DeviceConstants.DeviceStatusOK :
                    DeviceConstants.DeviceStatusDisabled);

                // newStatus becomes the bits set in the current state but not in the target.
                // Example: a current state of A|B with a target of B gives A. Those bits are then
                // passed with OK to be cleared, stamped with the current Unix time.
                if (line.LineAlarm.AlarmStatusEx != newStatus)
                {
                    // cancel hardware alarm
                    newStatus = (~newStatus) & line.LineAlarm.AlarmStatusEx;
                    line.LineAlarm.UpdateAlarmStatus(DeviceConstants.DeviceStatusOK, newStatus, new DateTimeOffset(DateTime.Now).ToUniversalTime().ToUnixTimeSeconds());
                    await this.SaveLldAlarmToDb(lldNumber);
                    this.LastStatusTime = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Records an acknowledgement time on the line's alarm state. A row is saved and a
        /// controller acknowledge is queued only if the ack state changed; LastStatusTime is
        /// updated either way.
        /// </summary>
        public async Task AckLldAlarms(long lldNumber)
        {
            var updated = this.Line((uint)lldNumber).LineAlarm.SetAckStatus(new DateTimeOffset(DateTime.Now).ToUniversalTime().ToUnixTimeSeconds());
            Logger.Log(Logger.MIdLineMng, Logger.Level.Info, $"ATG: Alarm ACK for lld {lldNumber}, state {(updated ? "" : "not ")}changed");
            if (updated)
            {
                await  this.SaveLldAlarmToDb(lldNumber);

                // update ACK for the alarm in the controller
                var line = this.Line((uint)lldNumber);
                // SendRequests picks this up, clears it, and posts the acknowledge for this line
                // to the controller.
                line.ReadyToSendAlarmAcknowledge = true;
            }
            this.LastStatusTime = DateTime.Now;
       }


        /*
         *  Messages received from the ATG
         */
        public async void Received(Notification notification)
        {
            // Handles the three subscribed notification kinds independently, and a notification
            // with Id 0 is ignored for each kind. Being async void, the caller does not wait for
            // the alarm saves awaited inside.
            if (notification != null && notification.IsValid())
            {
                // if it is line data
                if (notification.IsValid(eNotifierId.NID_LOGICAL_LINE_DATA))
                {
                    var data = (notification as Notification<sLineLogicalData>).Data;
                    if (data.Id > 0)
                    {
                        bool updateStatus = false;
                        var line = Line(data.Id);

                        // Compared before the overwrite below, so LastStatusTime moves only when
                        // the data status changes.
                        if (line.Data.Status != data.Status)
                        {
                            this.LastStatusTime = DateTime.Now;
                        }
                        line.Data = data;

                        // When the Status bit with value 1 is clear, the reading is stamped with
                        // the current Unix time and its pressure is recorded. It goes to
                        // DispensingPressure when the hook input is above 0, or to RunningPressure
                        // when it is 0; both cases need the STP relay to be on. Pressure is
                        // assumed non-null here.
                        if ((data.Status & 1) == 0)
                        {
                            line.MeasuredOn = new DateTimeOffset(DateTime.Now).ToUniversalTime().ToUnixTimeSeconds();

                            if (data.HookInputState > 0 && data.StpRelayState == eStpState.STP_STATE_ON)
                            {
                                line.DispensingPressure = data.Pressure!.Value;
                            }
                            if (data.HookInputState == 0 && data.StpRelayState == eStpState.STP_STATE_ON)
                            {
                                line.RunningPressure = data.Pressure!.Value;
                            }

                            // Clears the NoLink bit only if the alarm state is valid, has that bit
                            // set, and more than 600 seconds have passed on the shared stopwatch.
                            // Example: at 650 s with NoLink set, the bit is cleared and saved, and
                            // the restart below makes the next clear, on any line, wait another
                            // 600 s.
                            if (updatedAlarmsRecordsLine.Elapsed.TotalSeconds > 600)
                            {
                                // hack for DLD issue
                                if (line.LineAlarm.AlarmStatusEx != DeviceConstants.DeviceStatusNotValid &&
                                    (line.LineAlarm.AlarmStatusEx & DeviceConstants.DeviceStatusNoLink) != DeviceConstants.DeviceStatusOK)
                                {
                                    line.LineAlarm.UpdateAlarmStatus(DeviceConstants.DeviceStatusOK, DeviceConstants.DeviceStatusNoLink, new DateTimeOffset(DateTime.Now).ToUniversalTime().ToUnixTimeSeconds());
                                    updateStatus = true;
                                }
                            }
                        }
                        // Same throttled clearing, driven by the Status bit with value 8 and
                        // applied to the STP no-link bit.
                        if ((data.Status & 8) == 0)
                        {
                            if (updatedAlarmsRecordsLine.Elapsed.TotalSeconds > 600)
                            {
                                // hack for DLD issue
                                if (line.LineAlarm.AlarmStatusEx != DeviceConstants.DeviceStatusNotValid &&
                                    (line.LineAlarm.AlarmStatusEx & LldConstants.LineStatusStpNoLink) != DeviceConstants.DeviceStatusOK)
                                {
                                    line.LineAlarm.UpdateAlarmStatus(DeviceConstants.DeviceStatusOK, LldConstants.LineStatusStpNoLink, new DateTimeOffset(DateTime.Now).ToUniversalTime().ToUnixTimeSeconds());
                                    updateStatus = true;
                                }
                            }
                        }

                        // One row is saved per notification even if both bits were cleared above.
                        if (updateStatus)
                        {
                            await this.SaveLldAlarmToDb(data.Id);
                            this.LastStatusTime = DateTime.Now;
                            // Restarted only after a save, so the 600-second window counts from
                            // the last clearing on any line.
                            this.updatedAlarmsRecordsLine.Restart();
                        }
                    }
                }

                // if it is calibration status
                if (notification.IsValid(eNotifierId.NID_LINE_CALIBRATION_STATUS))
                {
                    // Stores the controller's calibration status as the line's current status.
                    var data = (notification as Notification<sLineCalibrationStatus>).Data;

                    if (data.Id > 0)
                    {
                        var line = Line(data.Id);

                        line.CalibrationStatus = data;
                        // A completed-state report (State 1) with a beta strictly between 500 and
                        // 51000 is written to the Llds row. For example, 400 or 51000 are not
                        // saved. The save is started without awaiting, and ReloadLlds is called
                        // right after it.
                        if (line.CalibrationStatus.State == 1  &&
                              line.CalibrationStatus.CalibratedBeta > 500 && line.CalibrationStatus.CalibratedBeta < 51000)
                        {
                            _ = this.SaveCalibratedBetaToDB(data.Id, line.CalibrationStatus.CalibratedBeta);
                            this.atg.ConfigRepository().ReloadLlds();
                        }
                    }
                }


                // if it is test leak status
                if (notification.IsValid(eNotifierId.NID_LINE_LEAK_TEST_STATUS))
                {
                    // The leak-test status is only stored; GetLineTestLeakStatus and
                    // SaveLldAlarmToDb read it later.
                    var data = (notification as Notification<sLldTestLeakStatus>).Data;

                    if (data.Id > 0)
                    {
                        var line = Line(data.Id);

                        line.TestLeakStatus = data;
                    }
                }


            }
        }

        /// <summary>
        /// One exchange round with the controller. Returns true if any message was sent this round,
        /// so callers can tell an idle round from a busy one.
        /// </summary>
        public bool SendRequests()
        {
            // First synchronize line configurations
            Synchronize();

            // Set by every branch that sends, including sends that fail.
            bool exchange = false;
            Notification notification = Notification.Empty;

            // subscribe to line data
            if (this.ReadyToSendConfig)
            {
                exchange = true;
                int subscribed = 0;
                notification = this.atg.Socket.Send(this.SubscribeLineData());
                // The flag is cleared only after all three subscriptions succeed, so a failed
                // subscription is retried on the next call.
                if (!notification.IsError())
                {
                    subscribed++;
                    this.atg.Received(notification);
                }

                notification = this.atg.Socket.Send(this.SubscribeCalibrationStatus());
                if (!notification.IsError())
                {
                    subscribed++;
                    this.atg.Received(notification);
                }

                notification = this.atg.Socket.Send(this.SubscribeLeakTestStatus());
                if (!notification.IsError())
                {
                    subscribed++;
                    this.atg.Received(notification);
                }
                if (subscribed == 3)
                {
                    this.ReadyToSendConfig = false;
                }
            }

            // destroy removed lines
            if (this.removedLines.Count() > 0)
            {
                // For each removed number, the line's alarms are destroyed on the device first and
                // then the line itself. Responses go to atg.Received without error checks, and the
                // list is cleared even if a send failed.
                foreach (var lineId in this.removedLines)
                {
                    exchange = true;

                    sDeviceAddress deviceAddress = new()
                    {
                        Type = eClassIdentity.CLASS_LINE,
                        Address = lineId
                    };
                    notification = this.atg.Socket.Send(new Notification<sDeviceAddress>(
                        NotificationDispatchType.Post, eNotifierId.NID_DESTROY_DEVICE_ALARMS, deviceAddress));
                    this.atg.Received(notification);
                    notification = this.atg.Socket.Send(this.DestroyLine(lineId));
                    this.atg.Received(notification);
                }
                this.removedLines.Clear();
                this.LastStatusTime = DateTime.Now;
            }

            // send line requests
            long newLldAckStatus = -1;
            // Walks the snapshot from LineList, so lines added by other threads during the sends
            // wait until the next round.
            foreach (var line in LineList())
            {
                // Aggregated ack status for all lines: 1 wins over 2, and -1 is kept if no line
                // has 1 or 2. Example: lines with ack 2, 1, 0 give 1. The result is handed to
                // ActionManager at the end.
                if (line.Value.LineAlarm.AckStatus == 1) newLldAckStatus = 1;
                if (line.Value.LineAlarm.AckStatus == 2 && newLldAckStatus != 1) newLldAckStatus = 2;

                // Full configuration of one line, sent in order: create line, alarms, relays,
                // shutdowns, data request. Any error makes continue skip to the next line with
                // ReadyToSendConfig still true, so the whole chain is repeated next round.
                // continue also skips this line's other pending requests for this round.
                if (line.Value.ReadyToSendConfig)
                {
                    var alarm = line.Value.LineAlarm;
                    // The alarm state is first set to OK or Disabled, within the Disabled bits, by
                    // the enabled flag. Only if that changed the state is a row saved, started
                    // without awaiting.
                    EventIdentity d = line.Value.Setup.LineEnabled ? DeviceConstants.DeviceStatusOK : DeviceConstants.DeviceStatusDisabled;
                    EventIdentity c = DeviceConstants.DeviceStatusDisabled;
                    bool eventUpdated = alarm.UpdateAlarmStatus(d, c, new DateTimeOffset(DateTime.Now).ToUniversalTime().ToUnixTimeSeconds()); // LLD has no HW alarms INCONSISTENT_TYPE
                    if (eventUpdated)
                    {
                        this.SaveLldAlarmToDb(line.Key);
                    }
                    LastStatusTime = DateTime.Now;

                    exchange = true;
                    notification = this.atg.Socket.Send(this.CreateLine(line.Value));
                    if (notification.IsError()) continue;
                    this.atg.Received(notification);

                    notification = this.atg.Socket.Send(this.CreateLineAlarms(line.Value));
                    if (notification.IsError()) continue;
                    this.atg.Received(notification);

                    // The relay and shutdown responses are checked for errors but not passed to
                    // atg.Received.
                    notification = this.atg.Socket.Send(this.ListOfRelayActions(line.Value));
                    if (notification.IsError()) continue;

                    notification = this.atg.Socket.Send(this.ListOfLldShutdowns(line.Value));
                    if (notification.IsError()) continue;

                    notification = this.atg.Socket.Send(this.RequestLineData(line.Key));
                    if (notification.IsError()) continue;
                    this.atg.Received(notification);
                    // Cleared only when all five sends returned no error.
                    line.Value.ReadyToSendConfig = false;
                }

                // This block and the following request blocks each clear their own flag only when
                // the send returned no error, so a failed request is sent again next round.
                if (line.Value.ReadyToSendStpActivation)
                {
                    exchange = true;
                    notification = this.atg.Socket.Send(this.StpActivationRequest(line.Key, line.Value.StpActivationTime));
                    if (!notification.IsError())
                    {
                        line.Value.ReadyToSendStpActivation = false;
                        this.atg.Received(notification);
                    }
                }

                if (line.Value.ReadyToSendStartCalibration)
                {
                    exchange = true;
                    notification = this.atg.Socket.Send(this.StartCalibrationRequest(line.Key, line.Value.CalibrationStart));
                    if (! notification.IsError())
                    {
                        line.Value.ReadyToSendStartCalibration = false;
                        this.atg.Received(notification);
                    }
                }

                if (line.Value.ReadyToSendStopCalibration)
                {
                    exchange = true;
                    notification = this.atg.Socket.Send(this.StopCalibrationRequest(line.Key));
                    if (!notification.IsError())
                    {
                        line.Value.ReadyToSendStopCalibration = false;
                        this.atg.Received(notification);
                    }
                }

                if (line.Value.ReadyToSendLeakStart > 0)
                {
                    exchange = true;
                    notification = this.atg.Socket.Send(this.StartLeakTestRequest(line.Key, line.Value.ReadyToSendLeakStart));
                    if (!notification.IsError())
                    {
                        line.Value.ReadyToSendLeakStart = 0;
                        this.atg.Received(notification);
                    }
                }

                if (line.Value.ReadyToSendLeakStop)
                {
                    exchange = true;
                    notification = this.atg.Socket.Send(this.StopLeakTestRequest(line.Key));
                    if (!notification.IsError())
                    {
                        line.Value.ReadyToSendLeakStop = false;
                        this.atg.Received(notification);
                    }
                }

                // send ACK to controller
                if (line.Value.ReadyToSendAlarmAcknowledge)
                {
                    // Unlike the other requests, the acknowledge flag is cleared before the send,
                    // so an acknowledge that fails is not retried.
                    line.Value.ReadyToSendAlarmAcknowledge = false;
                    sDeviceAddress deviceAddress = new()
                    {
                        Type = eClassIdentity.CLASS_LINE,
                        Address = line.Key
                    };
                    notification = this.atg.Socket.Send(new Notification<sDeviceAddress>(
                        NotificationDispatchType.Post, eNotifierId.NID_DEVICE_ALARMS_ACKNOWLEDGE, deviceAddress));
                    this.atg.Received(notification);
                }

            }

            // Called on every round, including with -1 when no line has ack status 1 or 2.
            this.atg.ActionManager.LldsAckUpdate(newLldAckStatus);

            return exchange;
        }


        /*
         * Create line object and alarm records accordingly
         */
        private void Synchronize()
        {
            // A pending config update becomes a pending subscription send; the flag is consumed
            // here so it fires once per request.
            if (this.updateConfig)
            {
                this.ReadyToSendConfig = true;
                this.updateConfig = false;
            }

            // Reloads all line settings from the database; the repository calls are blocked on
            // with .Result, so this runs synchronously inside SendRequests.
            if (this.updateLineConfigs)
            {
                var dbContext = this.atg.DbContext();

                NumberOfLines = (int) atg.ConfigRepository().NumberOfLlds().Result;
                var settings = atg.ConfigRepository().GetSettingsAsync().Result;

                // Relays and shutdowns are loaded with each row because the mappers below read
                // them to build the relay and shutdown setups.
                var llds = dbContext.Llds.Include(r => r.Relays).Include(r => r.LldShutdowns)
                    .OrderBy(r => r.LldNumber).ToList();
                // A new list replaces the old one on each reload; SendRequests drains it in the
                // same call.
                removedLines = [];

                if (settings.Feature.MaglinkType > 1)
                {
                    // remove lines in maglink+ if they are not in llds table,
                    foreach (var line in LineList())
                    {
                        bool remove = true;

                        // line with id from 1, do not delete first zero line
                        foreach (var dbLine in llds)
                        {
                            if (dbLine.LldNumber == line.Key)
                            {
                                remove = false;
                                break;
                            }
                        }
                        if (remove && line.Key != 0)
                        {
                            Logger.Log(7u, Logger.Level.Info, $"ATG: line to remove id:{line.Key} type:{settings.Feature.MaglinkType}");
                            removedLines.Add(line.Key);
                        }
                    }
                }
                else
                {
                    // remove all lines in maglink
                    foreach (var dbLine in llds)
                    {
                        // A null LldNumber is logged and queued as 0 in this branch.
                        Logger.Log(7u, Logger.Level.Info, $"ATG: line to remove id:{(uint)(dbLine.LldNumber ?? 0)} type:{settings.Feature.MaglinkType}");
                        removedLines.Add((uint)(dbLine.LldNumber ?? 0));
                    }
                }


                /*
                 * Update lines
                 */
                var dbRelaysSettings = dbContext.RelaysSettings.ToList();

                // For each database line, setup, alarm setup, relays and shutdowns are mapped and
                // passed to the in-memory line. The line is created here if it does not exist yet.
                if (settings.Feature.MaglinkType > 1)
                {
                    foreach (var dbLld in llds)
                    {
                        var lineSetup = this.atg.Mapper().Map<sLineSetupData>(dbLld);
                        var lineAlarmsSetup = this.atg.Mapper().Map<sLineAlarmsSetup>(dbLld);
                        var lineRelays = this.atg.Mapper().Map<cLldRelays>(dbLld);

                        foreach (var relay in lineRelays.Relays)
                        {
                            // Relay settings are matched on both number and location; the first
                            // match wins, and a null InvertPolarity counts as false.
                            var dbRelaySettings = dbRelaysSettings.Where(r => r.RelayNumber == relay.RelayNumber && r.Location == relay.Location).FirstOrDefault();
                            if (dbRelaySettings != null)
                            {
                                relay.OffAtEventEnd = dbRelaySettings.OffAtEventEnd;
                                relay.InvertPolarity = dbRelaySettings.InvertPolarity ?? false;
                                relay.AutoResetTime = dbRelaySettings.AutoResetTime;
                            }
                        }
                        var lineShutdowns = this.atg.Mapper().Map<cLldShutdowns>(dbLld);

                        // remove additional PB, use PLD,  external relays and OMD's for Maglink
                        lineRelays.Relays.RemoveAll(r => r.Location == 1 && r.RelayNumber > settings.Site.ExternalOM4Relays); // PB1
                        // Each RemoveAll keeps only relays numbered up to the limit for its
                        // location. Example: with ExternalOM4Relays2 = 2, relays 3 and up at
                        // location 2 are dropped, and location 4 keeps relays 1 to 4.
                        lineRelays.Relays.RemoveAll(r => r.Location == 2 && r.RelayNumber > settings.Site.ExternalOM4Relays2); // PB2
                        lineRelays.Relays.RemoveAll(r => r.Location == 3 && r.RelayNumber > settings.Site.ExternalOM4Relays3); // PNet
                        lineRelays.Relays.RemoveAll(r => r.Location == 4 && r.RelayNumber > 4); // four relays in LLD no POD or ALD
                        lineRelays.Relays.RemoveAll(r => r.Location == 5 && r.RelayNumber > settings.Site.ExternalRelays); // PLD
                        lineRelays.Relays.RemoveAll(r => r.Location == 11 && r.RelayNumber > 2); // PB1 OMD2
                        lineRelays.Relays.RemoveAll(r => r.Location == 12 && r.RelayNumber > 2); // PB2 OMD2


                        // After the numeric limits, whole locations are dropped when the hardware
                        // flag for them is false, including each board's OMD location.
                        if (!Helpers.HardwareConfig.IsPB1)
                        {
                            lineRelays.Relays.RemoveAll(r => r.Location == 1);
                            lineRelays.Relays.RemoveAll(r => r.Location == 11);
                        }
                        if (!Helpers.HardwareConfig.IsPB2)
                        {
                            lineRelays.Relays.RemoveAll(r => r.Location == 2);
                            lineRelays.Relays.RemoveAll(r => r.Location == 12);
                        }
                        if (!Helpers.HardwareConfig.IsPNetEth)
                        {
                            lineRelays.Relays.RemoveAll(r => r.Location == 3);
                        }



                        // The tank group comes from the matching tank row; with no such row the
                        // mapped value is kept, and a null group gives 0.
                        var dbTank = dbContext.Tanks.Where(r => r.TankNumber == dbLld.TankNumber).FirstOrDefault();
                        if (dbTank != null)
                        {
                            lineSetup.TankGroupNumber = (uint)(dbTank.TankGroup ?? 0);
                        }

                        // synchronize settings that are in database.
                        this.Line((uint)dbLld.LldNumber!).Synchronize(lineSetup, lineAlarmsSetup, lineRelays, lineShutdowns);
                    }
                }
                // Reached only if the reload did not throw, so a failed reload is attempted again
                // on the next call.
                this.updateLineConfigs = false;
            }
        }

        /*
         * Save line alarms into database. For each alarm a new record is generated. 
         * Status/validity of old records should be ensured by controller
         */
        private async Task<long> SaveLldAlarmToDb(long lldNumber)
        {
            // Writes a new row for each call rather than updating one, built from the current
            // reading and alarm state. Returns 0 without writing when the row has no MeasuredOn.
            DataContext dbContext = this.atg.DbContext();

            // GetLineData may itself start an alarm restore if the state is still NotValid.
            var lldReadout = this.GetLineData((uint)lldNumber);
            var dbLldAlarm = this.atg.Mapper().Map<LldAlarmModel>(lldReadout);

            // hw alarms
            this.atg.Mapper().Map(this.Line((uint)lldNumber).LineAlarm, dbLldAlarm);

            // add line test leak data
            if ((lldReadout.AtgLineStatus & 128) != 0 ||
                dbLldAlarm.LldStatusExSet == DeviceConstants.DeviceStatusLeak || dbLldAlarm.LldStatusExClear == DeviceConstants.DeviceStatusLeak )
            {
                // Test-leak data is added when the reading's status has the bit with value 128
                // set, or when the leak status is among the set or cleared bits.
                var testLeakStatus = GetLineTestLeakStatus((uint)lldNumber);
                this.atg.Mapper().Map(testLeakStatus, dbLldAlarm);
            }
            // For a large-leak row the leak rate, threshold and pressure fields are zeroed after
            // any test-leak data was copied in.
            if (dbLldAlarm.LldStatusExSet == DeviceConstants.DeviceStatusLargeLeak || dbLldAlarm.LldStatusExClear == DeviceConstants.DeviceStatusLargeLeak)
            {
                dbLldAlarm.UserLeakRateThreshold = 0;
                dbLldAlarm.LeakRateThreshold = 0;
                dbLldAlarm.LeakRate = 0;
                dbLldAlarm.RunningPressure = 0;
                dbLldAlarm.ReferencePressure = 0;
            }
            // For a low-pressure row, the threshold comes from the minimum idle or dispensing
            // pressure, chosen by status bits. If both bits 8192 and 2048 are set, the dispensing
            // value wins because it is assigned last.
            if (dbLldAlarm.LldStatusExSet == LldConstants.LineStatusLowPressure || dbLldAlarm.LldStatusExClear == LldConstants.LineStatusLowPressure)
            {
                var line = this.Line((uint)lldNumber);
                var setup = line.Setup;

                if ((lldReadout.AtgLineStatus & 8192) != 0)
                {
                    dbLldAlarm.UserLeakRateThreshold = setup.MinimumIdlePressure;
                }
                if ((lldReadout.AtgLineStatus & 2048) != 0)
                {
                    dbLldAlarm.UserLeakRateThreshold = setup.MinimumDispensingPressure;
                }
                dbLldAlarm.RunningPressure = lldReadout.Pressure;
            }

            // Set after all the mapping so that none of the mapped objects can override the line
            // number.
            dbLldAlarm.LldNumber = lldNumber;

            var dbLldAlarmEntity = this.atg.Mapper().Map<LldAlarms>(dbLldAlarm);
            // A reading that was never stamped by Received has MeasuredOn 0, so no row is written
            // and 0 is returned.
            if (dbLldAlarmEntity.MeasuredOn == 0)
            {
                return 0;
            }

            // Added before the try, so a failed save still leaves the entity tracked by this
            // context.
            dbContext.Add(dbLldAlarmEntity);

            // Concurrency errors are ignored and SQLite errors only logged. Either way ReloadLlds
            // runs and the entity's Id is returned, which EF Core fills only on a successful
            // insert.
            try
            {
                Logger.Log(Logger.MIdLineMng, Logger.Level.Info, $"save alarms for line {dbLldAlarmEntity.LldNumber}: {dbLldAlarmEntity.LldStatus} {dbLldAlarmEntity.LldStatus2} {dbLldAlarmEntity.LldStatus3} {dbLldAlarmEntity.AckStatus}");
                await dbContext.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException )
            {
            }
            catch (SqliteException ex)
            {
                Logger.Log(Logger.MIdLineMng, Logger.Level.Info, "Sqlite exception " + ex.Message);
            }

            // reload instance
            this.atg.ConfigRepository().ReloadLlds();

            // The Id of the new row, used by UpdateLldAlarm as the notification's event id.
            return dbLldAlarmEntity.Id;
        }

        /// <summary>
        /// The create request carries the line's whole setup and uses Send dispatch, while the
        /// alarm, relay and shutdown setups that follow it use Post.
        /// </summary>
        private Notification CreateLine(cLine line)
        {
            Logger.Log(Logger.MIdLineMng, Logger.Level.Info, $"ATG: create line {line.Setup.Id} in AtgLib");
            Notification<sLineSetupData> notification = new(
                NotificationDispatchType.Send, eNotifierId.NID_CREATE_LOGICAL_LINE, line.Setup);
            return notification;
        }

        /// <summary>
        /// Builds the destroy request for the given line number; SendRequests sends it after the
        /// request that destroys the device's alarms.
        /// </summary>
        private Notification DestroyLine(uint id)
        {
            Logger.Log(Logger.MIdLineMng, Logger.Level.Info, $"ATG: destroy line {id} in AtgLib");

            Notification<uint> n = new(NotificationDispatchType.Send, eNotifierId.NID_DESTROY_LOGICAL_LINE, id);
            return n;
        }

        /// <summary>
        /// Carries the alarm setup that the line received from Synchronize.
        /// </summary>
        private Notification CreateLineAlarms(cLine line)
        {
            Logger.Log(Logger.MIdLineMng, Logger.Level.Info, $"ATG: create line alarms {line.Setup.Id} in AtgLib");

            Notification<sLineAlarmsSetup> notification = new(
                NotificationDispatchType.Post, eNotifierId.NID_LINE_ALARMS_SETUP, line.AlarmsSetup);
            return notification;
        }

        /// <summary>
        /// Wraps the line's mapped relay list with the line address, so the controller knows which
        /// device the relays belong to.
        /// </summary>
        private Notification ListOfRelayActions(cLine line)
        {
            sDeviceRelaysSetup relaysConfiguration = new()
            {
                Device = new sDeviceAddress()
                {
                    Type = eClassIdentity.CLASS_LINE,
                    Address = line.Setup.Id,
                },

                Relays = this.atg.Mapper().Map<sDeviceRelaySetup[]>(line.RelaysSetup)
            };

            Logger.Log(Logger.MIdLineMng, Logger.Level.Info, $"Line: send relays of line {line.Setup.Id} to AtgLib");

            Notification<sDeviceRelaysSetup> notification = new(NotificationDispatchType.Post, eNotifierId.NID_DEVICE_RELAYS_SETUP,
                relaysConfiguration);

            return notification;
        }

        /// <summary>
        /// Builds the shutdown trigger list for the line from its mapped shutdown setup.
        /// </summary>
        private Notification ListOfLldShutdowns(cLine line)
        {
            sDeviceLldsShutdownSetup lldsShutdownConfiguration = new()
            {
                LldNumber = line.Setup.Id,
                TriggerSources = this.atg.Mapper().Map<sDeviceLldShutdownSetup[]>(line.LldShutdownsSetup)
            };
            // set appropriate types for shutdown sources
            foreach (var source in lldsShutdownConfiguration.TriggerSources)
            {
                // For sensor trigger sources, the event type is adjusted to the sensor's type,
                // looked up through SensorManager. Other device types keep their mapped event
                // type.
                if (source.Device.Type == eClassIdentity.CLASS_SENSOR)
                {
                    var sensor = atg.SensorManager.Sensor(source.Device.Address);
                    source.EventType = SensorConstants.AdjustAtgAlarm(source.EventType, (eSensorType)sensor.Setup.SensorType);
                }
            }

            Logger.Log(Logger.MIdLineMng, Logger.Level.Info, $"Line: send shutdowns of line {line.Setup.Id} to AtgLib");

            Notification<sDeviceLldsShutdownSetup> notification = new(NotificationDispatchType.Post, eNotifierId.NID_LINE_SHUTDOWNS_SETUP,
                lldsShutdownConfiguration);

            return notification;
        }

        /// <summary>
        /// Each subscription payload is the notifier id to subscribe to; Received handles the three
        /// ids subscribed here.
        /// </summary>
        private Notification SubscribeLineData()
        {
            Notification<uint> n = new(NotificationDispatchType.Post, eNotifierId.NID_REMOTE_SUBSCRIBE, (uint)eNotifierId.NID_LOGICAL_LINE_DATA);
            return n;
        }
        private Notification SubscribeCalibrationStatus()
        {
            Notification<uint> n = new(NotificationDispatchType.Post, eNotifierId.NID_REMOTE_SUBSCRIBE, (uint)eNotifierId.NID_LINE_CALIBRATION_STATUS);
            return n;
        }

        private Notification SubscribeLeakTestStatus()
        {
            Notification<uint> n = new(NotificationDispatchType.Post, eNotifierId.NID_REMOTE_SUBSCRIBE, (uint)eNotifierId.NID_LINE_LEAK_TEST_STATUS);
            return n;
        }

        /// <summary>
        /// Asks the controller for the line's current data; the last step of the configuration
        /// chain in SendRequests.
        /// </summary>
        private Notification RequestLineData(uint id)
        {
            Notification<uint> n = new(NotificationDispatchType.Post, eNotifierId.NID_LOGICAL_LINE_DATA_REQUEST, id);
            return n;
        }

        /// <summary>
        /// The time is already clamped to 0..30 seconds by ActivateStp.
        /// </summary>
        private Notification StpActivationRequest(uint id, long time)
        {
            sLineStpActivation r = new()
            {
                Id = id,
                Seconds = time
            };
            Logger.Log(Logger.MIdLineMng, Logger.Level.Info, $"Line: activate STP at line {id} for {time} seconds");

            Notification<sLineStpActivation> notification = new(
                NotificationDispatchType.Post, eNotifierId.NID_LINE_STP_ACTIVATE, r);
            return notification;
        }

        /// <summary>
        /// The request takes its line number from the configuration's LldNumber; the id argument is
        /// used only in the log.
        /// </summary>
        private Notification StartCalibrationRequest(uint id, LldCalibrationConfiguration configuration)
        {
            // Cycles is cast to uint and StartImmediately becomes a byte of 1 or 0.
            sLineCalibrationStart r = new()
            {
                Id = (uint)configuration.LldNumber,
                LeakGenerator = configuration.LeakGenerator,
                CyclesNumber = (uint)configuration.Cycles,
                StartImmediately = (byte)(configuration.StartImmediately ? 1 : 0)
            };
            Logger.Log(Logger.MIdLineMng, Logger.Level.Info, $"Line: start calibration at line {id}");

            Notification<sLineCalibrationStart> notification = new(
                NotificationDispatchType.Post, eNotifierId.NID_LINE_CALIBRATION_START, r);
            return notification;
        }

        private Notification StopCalibrationRequest(uint id)
        {
            Logger.Log(Logger.MIdLineMng, Logger.Level.Info, $"Line: stop calibration at line {id}");

            Notification<uint> notification = new(
                NotificationDispatchType.Post, eNotifierId.NID_LINE_CALIBRATION_STOP, id);
            return notification;
        }

        /// <summary>
        /// Writes the calibrated beta to the line's Llds row. Returns 0 when the row is missing or
        /// on a concurrency error. Otherwise it returns the line number, also after a logged SQLite
        /// error.
        /// </summary>
        private async Task<long> SaveCalibratedBetaToDB(long lldId, double calibratedBeta)
        {
            Logger.Log(Logger.MIdLineMng, Logger.Level.Info, $"Line: save calibrated beta {calibratedBeta:F0} at line {lldId}");

            var dbContext = this.atg.DbContext();
            // Only the first row with this number is changed.
            var dbLld = await dbContext.Llds.Where(r => r.LldNumber == lldId).FirstOrDefaultAsync();
            if (dbLld == null)
                return 0;
            dbLld.LineCalibratedBeta = calibratedBeta;

            try
            {
                await dbContext.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException )
            {
                return 0;
            }
            catch (SqliteException ex)
            {
                Logger.Log(Logger.MIdLineMng, Logger.Level.Info, "Sqlite exception " + ex.Message);
            }

            return dbLld.LldNumber ?? 0;
        }

        /// <summary>
        /// Builds the leak test start request for the given line from the queued type value.
        /// </summary>
        private Notification StartLeakTestRequest(uint id, int testType)
        {
            sLeakTestStartRequest r = new()
            {
                Device = new sDeviceAddress() { Type = eClassIdentity.CLASS_LINE, Address = id }
            };
            // Undoes the +1 from StartLeakTest. Example: queued 1 gives 0 and test type 12, queued
            // 2 gives 11, anything else gives 10.
            testType--;
            if (testType == 0)
            {
                r.TestType = 12u;
            }
            else if ( testType == 1 )
            {
                r.TestType = 11u;
            }
            else 
            {
                r.TestType = 10u;
            }
            Logger.Log(Logger.MIdLineMng, Logger.Level.Info, $"ATG: start leak {r.TestType} at line {id} in AtgLib");

            Notification<sLeakTestStartRequest> notification = new(NotificationDispatchType.Send, eNotifierId.NID_RUN_LEAK_TEST, r);
            return notification;
        }



        /// <summary>
        /// Stops the leak test on the line addressed by id, using Send dispatch like the start
        /// request.
        /// </summary>
        private Notification StopLeakTestRequest(uint id)
        {
            sDeviceAddress r = new()
            {
                Type = eClassIdentity.CLASS_LINE,
                 Address = id
            };
            Logger.Log(Logger.MIdLineMng, Logger.Level.Info, $"ATG: stop leak at line {id} in AtgLib");

            Notification<sDeviceAddress> notification = new(
                NotificationDispatchType.Send, eNotifierId.NID_STOP_LEAK_TEST, r);
            return notification;
        }
    }
}
