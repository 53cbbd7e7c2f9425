/*
 * Keeps an in-memory table of sensors keyed by sensor number, mirrors their configuration from the
 * database into the ATG library over a socket, and stores alarm state changes as database rows.
 * SendRequests first calls Synchronize, which reloads sensors, relays and settings when
 * updateSensorConfigs is set and marks sensors no longer in the database for removal. SendRequests
 * then sends subscriptions, destroy requests, per-sensor setup messages and pending acknowledges.
 * Received takes in live sensor data and end-of-day reports. Alarm changes go through each
 * sensor's cDeviceAlarm and SaveSensorAlarmToDb. The dictionary is guarded by lock(this), and
 * loops walk a copied list of it.
 */
using Valdelio.AtgNotification;
using Valdelio.Models;
using Microsoft.EntityFrameworkCore;

namespace Valdelio.AtgManagers
{
    public class cSensorManager 
    {
        /// <summary>
        /// Source of the mapper, database context, socket, report service and action manager used
        /// throughout.
        /// </summary>
        private AtgTask atg;

        /// <summary>
        /// Filled on demand by Sensor(id) and emptied of ids by SendRequests. Every access to the
        /// dictionary itself takes lock(this).
        /// </summary>
        Dictionary<uint, cSensor> sensors = new Dictionary<uint, cSensor>();
        /// <summary>
        /// Written by Synchronize with ids held in memory but absent from the database.
        /// SendRequests destroys each one in the ATG library, then clears the list.
        /// </summary>
        List<uint> removedSensors = new List<uint>();
        /// <summary>
        /// When true, the next Synchronize sets ReadyToSendConfig so both subscriptions are sent
        /// again, then resets this flag.
        /// </summary>
        public bool updateConfig { get; set; }
        /// <summary>
        /// When true, the next Synchronize reloads every sensor from the database, then resets this
        /// flag.
        /// </summary>
        public bool updateSensorConfigs { get; set; }
        public DateTime LastDataTime { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Set to now whenever alarm state is restored, changed or stored.
        /// </summary>
        public DateTime LastStatusTime { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Set by Synchronize. SendRequests clears it only once the sensor data subscription
        /// succeeds.
        /// </summary>
        public bool ReadyToSendConfig { get; set; }
        /// <summary>
        /// Taken from the site settings on each configuration reload.
        /// </summary>
        public int NumberOfSensors { get; set; }

        /// <summary>
        /// Latest end-of-day report, replaced whole by Received. GetSensorEodData removes each
        /// entry it returns.
        /// </summary>
        private AtgNotification.sSensorEodReport sensorEodReport = new sSensorEodReport();

        public cSensorManager(AtgTask atgTask)
        {
            atg = atgTask;
        }

        /// <summary>
        /// Limits the no-link clearing in Received to runs at least 600 s apart. It only runs after
        /// Initialize starts it; before that Elapsed stays zero and the clearing never happens.
        /// </summary>
        private System.Diagnostics.Stopwatch updatedAlarmsRecordsSensor = new System.Diagnostics.Stopwatch();
        /// <summary>
        /// Both flags start true, so the first SendRequests subscribes and loads the full
        /// configuration.
        /// </summary>
        public void Initialize()
        {
            updateConfig = true;
            updateSensorConfigs = true;
            updatedAlarmsRecordsSensor.Start();
        }

        /// <summary>
        /// Get-or-create: an unknown id adds an empty sensor whose Setup.Id is that id. Any lookup
        /// of a number not in the database thus adds an entry, which the next configuration reload
        /// schedules for removal unless the number is 0.
        /// </summary>
        public cSensor Sensor(UInt32 id)
        {
            lock (this)
            {
                if (sensors.ContainsKey(id))
                {
                    return sensors[id];
                }
                sensors.Add(id, new cSensor());
                sensors[id].Setup.Id = id;
            }
            return sensors[id];
        }

        /// <summary>
        /// A copy of the sensors taken under the lock, to walk while other threads add sensors.
        /// </summary>
        private List<KeyValuePair<UInt32, cSensor>> SensorList()
        {
            lock (this)
            {
                // The list holds the same cSensor objects as the dictionary, so changes made
                // through it reach the stored sensors.
                return sensors.ToList();
            }
        }

        /// <summary>
        /// Maps the raw logical data through the mapper, then overwrites number and time from the
        /// sensor. Status comes in order of precedence: mapped value, then the live alarm status,
        /// then the disabled status.
        /// </summary>
        public SensorMeasurementModel GetSensorData(UInt32 sensorId)
        {
            cSensor sensor = Sensor(sensorId);
            sSensorLogicalData data = sensor.Data;
            var result = atg.Mapper().Map<SensorMeasurementModel>(data);
            result.SensorNumber = sensor.Setup.Id;
            result.MeasuredOn = sensor.MeasuredOn;
            long sensorType = Profiles.SensorConstants.MapToValdelioSensorType((eSensorType)sensor.Setup.SensorType);
            // Values and the first two reading channels are scaled by ten, e.g. 12.5 becomes 125.
            // Further channels are left as mapped.
            if (sensorType == 2 ||
                sensorType == 3)  /// USONIC in mm (not in Atg format!)
            {
                result.SensorValue *= 10;
                if (result.ReadingChannels.Length > 0)
                    result.ReadingChannels[0].Value *= 10;
                if (result.ReadingChannels.Length > 1)
                    result.ReadingChannels[1].Value *= 10;
            }
            // RestoreSensorAlarmStatus returns at its first await. The check below may still see
            // the not-valid status on this call and keep the mapped status, with the restored
            // status used on later calls.
            if(sensor.SensorAlarm.AlarmStatusEx == Profiles.DeviceConstants.DeviceStatusNotValid)
            {
                RestoreSensorAlarmStatus(sensorId);
            }
            if (sensor.SensorAlarm.AlarmStatusEx != Profiles.DeviceConstants.DeviceStatusNotValid)
            {
                result.SensorStatusEx = sensor.SensorAlarm.AlarmStatusEx;  /// atg is running, use existing status
                result.SensorStatus = sensor.SensorAlarm.AlarmStatusEx.EventMask1;
                result.AckStatus = sensor.SensorAlarm.AckStatus; 
            }
            // A disabled sensor always reports the disabled status, whatever its alarm holds.
            // AckStatus stays as set above.
            if(!sensor.Setup.SensorEnabled)
            {
                result.SensorStatusEx = Profiles.DeviceConstants.DeviceStatusDisabled;
                result.SensorStatus = Profiles.DeviceConstants.DeviceStatusDisabled.EventMask1;
            }
            return result;
        }

        /// <summary>
        /// Looks the number up in the last end-of-day report and takes the live status from
        /// GetSensorData. Read once: the matched entry is removed, so a second call for the same
        /// number returns only Id and status.
        /// </summary>
        public SensorEodReportDetailModel GetSensorEodData(long sensorNumber)
        {
            AtgNotification.sSensorEodDetail? item = null;
            // Without a received report, SensorEod may be null and every call takes the fallback
            // path.
            if (sensorEodReport.SensorEod != null)
                item = sensorEodReport.SensorEod.Where(s => s.Id == sensorNumber).FirstOrDefault();

            SensorEodReportDetailModel sensorEodReportDetail = new SensorEodReportDetailModel();

            var sensorValue = GetSensorData((uint)sensorNumber);

            if (item != null)
            {
                sensorEodReportDetail.Id = item.Id;
                sensorEodReportDetail.SensorDescription = item.SensorName;
                sensorEodReportDetail.SensorStatusEx = sensorValue.SensorStatusEx;
                sensorEodReportDetail.Enabled = item.SensorEnabled;
                sensorEodReportDetail.LocationNumber = item.LocationNumber;
                sensorEodReportDetail.LocationType = item.LocationType;

                sensorEodReport.SensorEod = sensorEodReport.SensorEod.Where(s => s.Id != sensorNumber).ToArray();

                return sensorEodReportDetail;
            }

            sensorEodReportDetail.Id = sensorNumber;
            sensorEodReportDetail.SensorStatusEx = sensorValue.SensorStatusEx;
            return sensorEodReportDetail;
        }

        /// <summary>
        /// Lets synchronous callers such as GetSensorData start the restore without waiting for it.
        /// </summary>
        public async void RestoreSensorAlarmStatus(long sensorNumber)
        {
            await RestoreSensorAlarmStatusAsync(sensorNumber);
        }

        /// <summary>
        /// Reads the newest stored alarm row for the sensor by UpdatedAt. Null status parts, ack or
        /// time become 0.
        /// </summary>
        private async Task RestoreSensorAlarmStatusAsync(long sensorNumber)
        {
            Dbsch.DataContext db = atg.DbContext();
            var lastAlarm = await db.SensorAlarms.Where(r => r.SensorNumber == sensorNumber).OrderByDescending(r => r.UpdatedAt).FirstOrDefaultAsync();

            if(lastAlarm != null)
            {
                Sensor((uint)sensorNumber).SensorAlarm.SetAlarmStatus(new EventIdentity(lastAlarm.SensorStatus.GetValueOrDefault(), lastAlarm.SensorStatus2.GetValueOrDefault(), lastAlarm.SensorStatus3.GetValueOrDefault())
                    , lastAlarm.AckStatus.GetValueOrDefault(), lastAlarm.MeasuredOn.GetValueOrDefault());
                LastStatusTime = DateTime.Now;
            }
            else
            {
                // With no stored row the sensor starts OK, with ack status 0 and time 0.
                // LastStatusTime is not touched in this branch.
                Sensor((uint)sensorNumber).SensorAlarm.SetAlarmStatus(Profiles.DeviceConstants.DeviceStatusOK, 0, 0);
            }
        }

        /// <summary>
        /// Restores state first if needed, so the update is applied to the last stored status
        /// rather than the not-valid one. Returns the new row id, or 0 when the alarm did not
        /// change.
        /// </summary>
        public async Task<long> UpdateSensorAlarm(DeviceAlarmEventModel alarm)
        {
            cSensor sensor = Sensor((uint)alarm.DeviceNumber);
            if (sensor.SensorAlarm.AlarmStatusEx == Profiles.DeviceConstants.DeviceStatusNotValid)
            {
                await RestoreSensorAlarmStatusAsync((uint)alarm.DeviceNumber);
            }
            cDeviceAlarm sensorAlarm = sensor.SensorAlarm;
            // A FinalTime above zero means the event ended. OK is passed as the new status, with
            // the event's bits as the second argument and FinalTime as the time. Otherwise
            // DeviceStatusEx itself is passed, timed at InitialTime.
            bool somethingChanged = sensorAlarm.UpdateAlarmStatus(alarm.FinalTime > 0 ? Profiles.DeviceConstants.DeviceStatusOK : alarm.DeviceStatusEx, alarm.DeviceStatusEx, alarm.FinalTime > 0 ? alarm.FinalTime : alarm.InitialTime);

            if (somethingChanged)
            {
                // The id can be 0 when the save skipped the row for lacking a measurement time.
                // The notification below is sent with it either way.
                var id = await SaveSensorAlarmToDb(alarm.DeviceNumber);
                
                LastStatusTime = DateTime.Now;
                // Asks the report service for email and print delivery, tied to the stored alarm
                // row's id.
                var notification = new NotificationFilters()
                {
                    NotificationType = new List<int> { 8 },
                    NotificationMethod = new List<int> { (int)Reports.Report.MethodEmail, (int)Reports.Report.MethodPrint },
                    EventId = id
                };
                atg.ReportService().SendNotification(notification, false, null);
                return id;
            }

            return 0;
        }

        /// <summary>
        /// Keys are copied under the lock, then each sensor is handled outside it, so the database
        /// awaits do not hold the lock.
        /// </summary>
        public async Task ClearActiveSensorAlarms()
        {
            List<uint> clearedSensors = new List<uint>();
            lock (this)
            {
                foreach (KeyValuePair<UInt32, cSensor> pair in sensors)
                {
                    clearedSensors.Add(pair.Key);
                }
            }

            foreach (var clearedSensor in clearedSensors)
            {
                cDeviceAlarm alarm = Sensor(clearedSensor).SensorAlarm;
                // The target is OK for enabled sensors and Disabled for disabled ones. Sensors
                // already at their target are skipped and nothing is saved for them.
                var status = Sensor(clearedSensor).Setup.SensorEnabled ? Profiles.DeviceConstants.DeviceStatusOK : Profiles.DeviceConstants.DeviceStatusDisabled;
                if (alarm.AlarmStatusEx != status)
                {
                    // Keeps only the bits that are set now but not in the target. If the current
                    // status holds bits A and B and the target holds B, relayStatus holds A alone.
                    var relayStatus = ~status & alarm.AlarmStatusEx;
                    alarm.UpdateAlarmStatus(Profiles.DeviceConstants.DeviceStatusOK, relayStatus, DateTimeOffset.Now.ToUniversalTime().ToUnixTimeSeconds());
                    await SaveSensorAlarmToDb(clearedSensor);
                    LastStatusTime = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// SetAckStatus reports whether the ack actually changed. Only then is a row stored and the
        /// sensor flagged, so SendRequests forwards NID_DEVICE_ALARMS_ACKNOWLEDGE. LastStatusTime
        /// is updated even when nothing changed.
        /// </summary>
        public async Task AckSensorAlarms(long sensorNumber)
        {
            bool changed = Sensor((uint)sensorNumber).SensorAlarm.SetAckStatus(DateTimeOffset.Now.ToUniversalTime().ToUnixTimeSeconds());
            Logger.Log(Logger.MIdSensorMng, Logger.Level.Info, $"ATG: Alarm ACK for sensor {sensorNumber}, state {(changed ? "" : "not ")}changed");
            if (changed)
            {
                await SaveSensorAlarmToDb(sensorNumber);
                Sensor((uint)sensorNumber).ReadyToSendAlarmAcknowledge = true;
            }
            LastStatusTime = DateTime.Now;
        }

        /// <summary>
        /// Builds the row in two mapping passes: measurement data from GetSensorData, then the
        /// sensor's alarm fields mapped over the same model. The second pass overwrites any fields
        /// both share.
        /// </summary>
        private async Task<long> SaveSensorAlarmToDb(long sensorNumber)
        {
            var db = atg.DbContext();
            var sensorData = GetSensorData((uint)sensorNumber);
            var sensorAlarmModel = atg.Mapper().Map<SensorAlarmModel>(sensorData);
            atg.Mapper().Map(Sensor((uint)sensorNumber).SensorAlarm, sensorAlarmModel);
            sensorAlarmModel.SensorNumber = sensorNumber;
            var dbSensorAlarm = atg.Mapper().Map<Dbsch.SensorAlarms>(sensorAlarmModel);
            // Rows whose measurement time is zero are never stored, and 0 is returned instead of
            // an id.
            if (dbSensorAlarm.MeasuredOn == 0)
            {
                // alarm without measure timestamp, avoid storing
                return 0;
            }
            db.Add(dbSensorAlarm);
            try
            {
                Logger.Log(Logger.MIdSensorMng, Logger.Level.Info, $"save alarms for sensor {dbSensorAlarm.SensorNumber}: {dbSensorAlarm.SensorStatus} {dbSensorAlarm.SensorStatus2} {dbSensorAlarm.SensorStatus3}{dbSensorAlarm.AckStatus}");
                await db.SaveChangesAsync();
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateConcurrencyException) { }
            catch (Microsoft.Data.Sqlite.SqliteException ex) { Logger.Log(Logger.MIdSensorMng, Logger.Level.Info, "Sqlite exception " + ex.Message); }
            return dbSensorAlarm.Id;
        }

        /// <summary>
        /// Handles two kinds of notification, each checked separately, so one notification is
        /// tested against both kinds.
        /// </summary>
        public async void Received(Notification notification)
        {
            if (notification is not null && notification.IsValid())
            {
                if (notification.IsValid(eNotifierId.NID_LOGICAL_SENSOR_DATA))
                {
                    sSensorLogicalData data = ((Notification<sSensorLogicalData>)notification).Data;
                    cSensor sensor = Sensor(data.Id);
                    sensor.Data = data;
                    // Bit 0 clear marks a valid measurement. A status of 0x04 passes and gets a
                    // fresh MeasuredOn, while 0x05 keeps the old timestamp.
                    if ((data.SensorStatus & 1u) == 0)
                    {
                        sensor.MeasuredOn = DateTimeOffset.Now.ToUniversalTime().ToUnixTimeSeconds();
                        var elapsed30Min = updatedAlarmsRecordsSensor.Elapsed;
                        // update alarm every 10 min
                        if (elapsed30Min.TotalSeconds > 600)
                        {
                            // valid measure received, clear a pending no-link alarm
                            if (sensor.SensorAlarm.AlarmStatusEx != Profiles.DeviceConstants.DeviceStatusNotValid)
                            {
                                // Acts only when the no-link bit is set. It is then cleared with
                                // OK as the new status, and the change is stored.
                                if ((sensor.SensorAlarm.AlarmStatusEx & Profiles.DeviceConstants.DeviceStatusNoLink) != Profiles.DeviceConstants.DeviceStatusOK)
                                {
                                    sensor.SensorAlarm.UpdateAlarmStatus(Profiles.DeviceConstants.DeviceStatusOK, Profiles.DeviceConstants.DeviceStatusNoLink, DateTimeOffset.Now.ToUniversalTime().ToUnixTimeSeconds());
                                    await SaveSensorAlarmToDb(data.Id);

                                    LastStatusTime = DateTime.Now;
                                    // The stopwatch restarts only after a clear. Once 600 s have
                                    // passed without one, every valid measurement repeats this
                                    // check until a no-link alarm is cleared.
                                    updatedAlarmsRecordsSensor.Restart();
                                }
                            }
                        }
                    }
                }
                if(notification.IsValid(eNotifierId.NID_SENSOR_EOD_DATA))
                {
                    // The new report replaces the previous one whole, including entries
                    // GetSensorEodData had not yet consumed.
                    sensorEodReport = ((Notification<sSensorEodReport>)notification).Data;

                    Logger.Log(Logger.MIdSensorMng, Logger.Level.Info, "Print sensor status report " + sensorEodReport.SensorEod.Length);

                    // Requests email and print delivery of the report for all targets, not one
                    // event.
                    var filter = new NotificationFilters()
                    {
                        NotificationType = new List<int> { 13 },
                        NotificationMethod = new List<int> { (int)Reports.Report.MethodEmail, (int)Reports.Report.MethodPrint },
                        All = true
                    };
                    atg.ReportService().SendNotification(filter, false, null);
                }
            }
        }

        private Valdelio.AtgNotification.Notification CreateSensor(cSensor sensor)
        {
            Logger.Log(Logger.MIdSensorMng, Logger.Level.Info, $"ATG: create sensor {sensor.Setup.Id} in AtgLib");
            // Sent with the Send dispatch type, unlike the alarm, relay and subscription messages
            // below, which are posted.
            return new AtgNotification.Notification<sSensorSetupData>(AtgNotification.NotificationDispatchType.Send, AtgNotification.eNotifierId.NID_CREATE_LOGICAL_SENSOR, sensor.Setup);
        }

        private AtgNotification.Notification DestroySensor(uint id)
        {
            Logger.Log(Logger.MIdSensorMng, Logger.Level.Info, $"ATG: destroy sensor {id} in AtgLib");
            return new AtgNotification.Notification<uint>(AtgNotification.NotificationDispatchType.Send, AtgNotification.eNotifierId.NID_DESTROY_LOGICAL_SENSOR, id);
        }

        private AtgNotification.Notification CreateSensorAlarms(cSensor sensor)
        {
            Logger.Log(Logger.MIdSensorMng, Logger.Level.Info, $"ATG: create sensor alarms {sensor.Setup.Id} in AtgLib");
            return new AtgNotification.Notification<sSensorAlarmsSetup>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_SENSOR_ALARMS_SETUP, sensor.AlarmsSetup);
        }

        /// <summary>
        /// Maps the sensor's relay setup into an array addressed to this sensor. Each relay's event
        /// type is then adjusted for the sensor's type before posting.
        /// </summary>
        private AtgNotification.Notification ListOfRelayActions(cSensor sensor)
        {
            var data = new sDeviceRelaysSetup();
            data.Device = new AtgNotification.sDeviceAddress();
            data.Device.Type = AtgNotification.eClassIdentity.CLASS_SENSOR;
            data.Device.Address = sensor.Setup.Id;

            data.Relays = atg.Mapper().Map<AtgNotification.sDeviceRelaySetup[]>(sensor.RelaysSetup);

            foreach (var relay in data.Relays)
            {
                relay.EventType = Profiles.SensorConstants.AdjustAtgAlarm(relay.EventType, (eSensorType)sensor.Setup.SensorType);
            }


            Logger.Log(Logger.MIdSensorMng, Logger.Level.Info, $"ATG: send relays of sensors {sensor.Setup.Id} to AtgLib");
            return new AtgNotification.Notification<sDeviceRelaysSetup>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_DEVICE_RELAYS_SETUP, data);
        }

        private AtgNotification.Notification SubscribeSensorData()
        {
            return new Notification<UInt32>(NotificationDispatchType.Post, eNotifierId.NID_REMOTE_SUBSCRIBE, (uint)eNotifierId.NID_LOGICAL_SENSOR_DATA);
        }

        private AtgNotification.Notification RequestSensorData(UInt32 id)
        {
            return new Notification<UInt32>(NotificationDispatchType.Post, eNotifierId.NID_LOGICAL_SENSOR_DATA_REQUEST, id);
        }

        private AtgNotification.Notification SubscribeSensorEodData()
        {
            Logger.Log(Logger.MIdSensorMng, Logger.Level.Info, "Subscribe NID_SENSOR_EOD_DATA");

            return new Notification<UInt32>(NotificationDispatchType.Post, eNotifierId.NID_REMOTE_SUBSCRIBE, (uint)eNotifierId.NID_SENSOR_EOD_DATA);
        }

        /// <summary>
        /// Returns true when any message was attempted this call, successful or not. The order is:
        /// subscriptions, removals, then per-sensor setup and acknowledges.
        /// </summary>
        public bool SendRequests()
        {
            Synchronize();
            bool sent = false;
            Notification notification = Notification.Empty;
            if (ReadyToSendConfig == true)
            {
                sent = true;
                // The data subscription is sent before the end-of-day subscription.
                // ReadyToSendConfig ends false only when the data subscription succeeded; the
                // second result never changes it. If the data subscription fails, both are sent
                // again on the next call.
                notification = atg.Socket.Send(SubscribeSensorData(), 2000);
                bool dataSubscribed = !notification.IsError();
                if (dataSubscribed)
                {
                    ReadyToSendConfig = false;
                    atg.Received(notification);
                }

                notification = atg.Socket.Send(SubscribeSensorEodData(), 2000);
                if (!notification.IsError())
                {
                    ReadyToSendConfig = !dataSubscribed;
                    atg.Received(notification);
                }

            }

            // Alarms are destroyed before the sensor itself. Results are passed on but not
            // checked, and each id leaves the dictionary whatever the replies.
            if (removedSensors.Count() > 0)
            {
                foreach (var id in removedSensors)
                {
                    sent = true;

                    AtgNotification.sDeviceAddress da = new AtgNotification.sDeviceAddress();
                    da.Type = AtgNotification.eClassIdentity.CLASS_SENSOR;
                    da.Address = id;
                    notification = atg.Socket.Send(new Notification<sDeviceAddress>(NotificationDispatchType.Post, eNotifierId.NID_DESTROY_DEVICE_ALARMS, da), 2000);
                    atg.Received(notification);

                    notification = atg.Socket.Send(DestroySensor(id), 2000);
                    atg.Received(notification);
                    lock (this)
                    {
                        sensors.Remove(id);
                    }
                }
                removedSensors.Clear();
                LastStatusTime = DateTime.Now;
            }

            // -1 means no sensor has an ack status of 1 or 2, and 1 outranks 2. Ack statuses 2, 1,
            // 2 give 1; statuses 2, 0 give 2; no sensors give -1.
            long worstStatus = -1;
            foreach (KeyValuePair<UInt32, cSensor> pair in SensorList())
            {
                if (pair.Value.SensorAlarm.AckStatus == 1)
                    worstStatus = 1;
                if (pair.Value.SensorAlarm.AckStatus == 2 && worstStatus != 1)
                    worstStatus = 2;

                if (pair.Value.ReadyToSendConfig == true)
                {
                    // when a sensor is removed, inactive alarms should be cleared
                    var alarm = pair.Value.SensorAlarm;
                    // Before a sensor's setup is sent, its alarm is set to OK when enabled or to
                    // Disabled otherwise. A row is stored only if that changed the status.
                    var status = pair.Value.Setup.SensorEnabled ? Profiles.DeviceConstants.DeviceStatusOK : Profiles.DeviceConstants.DeviceStatusDisabled;                    
                    if(alarm.UpdateAlarmStatus(status, Profiles.DeviceConstants.DeviceStatusDisabled, DateTimeOffset.Now.ToUniversalTime().ToUnixTimeSeconds()))
                    {
                        SaveSensorAlarmToDb(pair.Key);
                    }
                    LastStatusTime = DateTime.Now;

                    sent = true;
                    // The four sends go in order: create, alarms, relays, data request. An error
                    // skips the rest of this sensor's body, including its acknowledge, and leaves
                    // ReadyToSendConfig true, so the whole sequence runs again on the next call.
                    notification = atg.Socket.Send(CreateSensor(pair.Value), 2000);
                    if (notification.IsError())
                        continue;
                    atg.Received(notification);

                    notification = atg.Socket.Send(CreateSensorAlarms(pair.Value), 2000);
                    if (notification.IsError())
                        continue;
                    atg.Received(notification);

                    notification = atg.Socket.Send(ListOfRelayActions(pair.Value), 2000);
                    if (notification.IsError())
                        continue;
                    atg.Received(notification);

                    notification = atg.Socket.Send(RequestSensorData(pair.Key), 2000);
                    if (notification.IsError())
                        continue;
                    atg.Received(notification);

                    pair.Value.ReadyToSendConfig = false;
                }

                if (pair.Value.ReadyToSendAlarmAcknowledge == true)
                {
                    // Cleared before the send, so each acknowledge is sent once whatever the
                    // reply.
                    pair.Value.ReadyToSendAlarmAcknowledge = false;
                    AtgNotification.sDeviceAddress da = new AtgNotification.sDeviceAddress();
                    da.Type = AtgNotification.eClassIdentity.CLASS_SENSOR;
                    da.Address = pair.Key;
                    notification = atg.Socket.Send(new Notification<sDeviceAddress>(NotificationDispatchType.Post, eNotifierId.NID_DEVICE_ALARMS_ACKNOWLEDGE, da), 2000);
                    atg.Received(notification);
                }
            }
            // The combined ack status is passed on every call, even when no sensor changed.
            atg.ActionManager.SensorsAckUpdate(worstStatus);
            return sent;
        }

        void Synchronize()
        {
            if (updateConfig == true)
            {
                ReadyToSendConfig = true;
                updateConfig = false;
            }

            if (updateSensorConfigs == true)
            {
                /// Traduce database data to ATG data
                var db = atg.DbContext();
                // Blocks on the settings task; the configuration reload runs synchronously inside
                // SendRequests.
                var settings = atg.ConfigRepository().GetSettingsAsync().Result;
                NumberOfSensors = (int)settings.Site.NumberOfSensors;

                List<Dbsch.Sensors> sensorInDB = db.Sensors.Include(r => r.Relays).OrderBy(r => r.SensorNumber).ToList();
                // A fresh list replaces the old one, so ids from an earlier reload that
                // SendRequests has not yet processed are dropped here.
                removedSensors = new List<uint>();

                foreach (KeyValuePair<UInt32, cSensor> item in SensorList())
                {
                    // found stays true only when no database row has this key. Those keys are
                    // scheduled for removal.
                    bool found = true;
                    foreach (Dbsch.Sensors _sensor in sensorInDB)
                    {
                        if (_sensor.SensorNumber == item.Key)
                        {
                            found = false;
                            break;
                        }
                    }

                    if (found && item.Key != 0)    /// 0 is localProbe
                    {
                        removedSensors.Add(item.Key);
                    }
                }


                // Relay settings are loaded once per reload and matched to each sensor relay by
                // relay number and location.
                var relaysRecord = db.RelaysSettings.ToList();

                foreach (Dbsch.Sensors sensor in sensorInDB)
                {
                    AtgNotification.sSensorSetupData setup = atg.Mapper().Map<AtgNotification.sSensorSetupData>(sensor);
                    AtgNotification.sSensorAlarmsSetup sensorAlarmsSetup = atg.Mapper().Map<AtgNotification.sSensorAlarmsSetup>(sensor);
                    // The stored hysteresis is divided by ten, e.g. a setting of 25 becomes 2.5.
                    sensorAlarmsSetup.Hysteresis = settings.System.AlarmHysteresis / 10.0;
                    cSensorRelays sensorRelays = atg.Mapper().Map<cSensorRelays>(sensor);
                    foreach (var relay in sensorRelays.Relays)
                    {
                        var newSetting = relaysRecord.Where(r => r.RelayNumber == relay.RelayNumber && r.Location == relay.Location).FirstOrDefault();
                        if (newSetting is not null)
                        {
                            relay.OffAtEventEnd = newSetting.OffAtEventEnd;
                            // Unmatched relays keep their mapped values; a matched null polarity
                            // becomes false.
                            relay.InvertPolarity = newSetting.InvertPolarity ?? false;
                            relay.AutoResetTime = newSetting.AutoResetTime;
                        }
                    }
                    // Relays beyond each location's configured count are dropped. With
                    // ExternalOM4Relays set to 2, location-1 relays numbered 3 and up go.
                    // Locations 4, 11 and 12 have fixed caps of 4, 2 and 2.
                    sensorRelays.Relays.RemoveAll(r => r.Location == 1 && r.RelayNumber > (int)settings.Site.ExternalOM4Relays);
                    sensorRelays.Relays.RemoveAll(r => r.Location == 2 && r.RelayNumber > (int)settings.Site.ExternalOM4Relays2);
                    sensorRelays.Relays.RemoveAll(r => r.Location == 3 && r.RelayNumber > (int)settings.Site.ExternalOM4Relays3);
                    sensorRelays.Relays.RemoveAll(r => r.Location == 4 && r.RelayNumber > 4);
                    sensorRelays.Relays.RemoveAll(r => r.Location == 5 && r.RelayNumber > (int)settings.Site.ExternalRelays);
                    sensorRelays.Relays.RemoveAll(r => r.Location == 11 && r.RelayNumber > 2);
                    sensorRelays.Relays.RemoveAll(r => r.Location == 12 && r.RelayNumber > 2);

                    // Whole locations are dropped when the matching hardware flag is off, whatever
                    // their counts allowed above.
                    if(!Helpers.HardwareConfig.IsPB1)
                    {
                        sensorRelays.Relays.RemoveAll(r => r.Location == 1);
                        sensorRelays.Relays.RemoveAll(r => r.Location == 11);
                    }
                    if (!Helpers.HardwareConfig.IsPB2)
                    {
                        sensorRelays.Relays.RemoveAll(r => r.Location == 2);
                        sensorRelays.Relays.RemoveAll(r => r.Location == 12);
                    }
                    if (!Helpers.HardwareConfig.IsPNetEth)
                    {
                        sensorRelays.Relays.RemoveAll(r => r.Location == 3);
                    }

                    // Sensor() creates entries for database sensors not yet in memory. The three
                    // mapped parts are then handed to the sensor's own Synchronize.
                    cSensor _sensor = Sensor((uint)sensor.SensorNumber);
                    _sensor.Synchronize(setup, sensorAlarmsSetup, sensorRelays);
                }
                // Reached only if the whole reload completes; an exception earlier leaves the flag
                // set, so the next call reloads again.
                updateSensorConfigs = false;
            }
        }
    }
}
