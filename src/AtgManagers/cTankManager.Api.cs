using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Valdelio.AtgNotification;
using Valdelio.Models;
using Valdelio.Poses;
using Valdelio.Profiles;

namespace Valdelio.AtgManagers
{
    /// <summary>
    /// Public half of the tank manager: the entry points AtgTask, AtgService and the event buffer
    /// manager call. As in cSensorManager and cLineManager, API members only set request flags or
    /// queue data; the send loop (RunSendCycle) sends them.
    /// </summary>
    public partial class cTankManager
    {
        // set by every step of the send loop that sent something
        private bool bSent;

        /// <summary>
        /// One pass of the send loop. Returns true if anything was sent.
        /// </summary>
        public bool SendRequests()
        {
            bSent = false;
            RunSendCycle(CancellationToken.None).GetAwaiter().GetResult();
            return bSent;
        }

        public async void Received(Notification notification)
        {
            await HandleTankNotification(notification);
        }

        /// <summary>
        /// Stores live data for its tank and stamps the time it was measured.
        /// </summary>
        public cTank SetTankData(sTankLogicalData data)
        {
            cTank tank = Tank(data.Id);
            tank.Data = data;
            tank.MeasuredOn = DateTimeOffset.Now.ToUniversalTime().ToUnixTimeSeconds();
            LastDataTime = DateTime.Now;
            return tank;
        }

        /// <summary>
        /// Loads the most recent stored alarm of the tank into the in-memory alarm. With no stored
        /// row the tank starts as OK with ack 0.
        /// </summary>
        public async void RestoreTankAlarmStatus(long tankNumber)
        {
            await RestoreTankAlarmStatusAsync(tankNumber);
        }

        private async Task RestoreTankAlarmStatusAsync(long tankNumber)
        {
            Dbsch.DataContext db = atg.DbContext();
            var lastAlarm = await db.TankAlarms.Where(r => r.TankNumber == tankNumber).OrderByDescending(r => r.UpdatedAt).FirstOrDefaultAsync();

            if (lastAlarm != null)
            {
                Tank((uint)tankNumber).TankAlarm.SetAlarmStatus(new EventIdentity(lastAlarm.ProbeStatus.GetValueOrDefault(), lastAlarm.ProbeStatus2.GetValueOrDefault(), lastAlarm.ProbeStatus3.GetValueOrDefault())
                    , lastAlarm.AckStatus.GetValueOrDefault(), lastAlarm.MeasuredOn.GetValueOrDefault());
                LastStatusTime = DateTime.Now;
            }
            else
            {
                Tank((uint)tankNumber).TankAlarm.SetAlarmStatus(DeviceConstants.DeviceStatusOK, 0, 0);
            }
        }

        /// <summary>
        /// Applies an alarm event from the controller. Returns the stored alarm id, or 0 when the
        /// state did not change.
        /// </summary>
        public async Task<long> UpdateTankAlarm(DeviceAlarmEventModel alarm)
        {
            cTank tank = Tank((uint)alarm.DeviceNumber);
            if (tank.TankAlarm.AlarmStatusEx == DeviceConstants.DeviceStatusNotValid)
            {
                await RestoreTankAlarmStatusAsync((uint)alarm.DeviceNumber);
            }
            bool somethingChanged = tank.TankAlarm.UpdateAlarmStatus(alarm.FinalTime > 0 ? DeviceConstants.DeviceStatusOK : alarm.DeviceStatusEx, alarm.DeviceStatusEx, alarm.FinalTime > 0 ? alarm.FinalTime : alarm.InitialTime);

            if (somethingChanged)
            {
                var id = await SaveTankAlarmToDb(alarm.DeviceNumber);

                LastStatusTime = DateTime.Now;
                // Type 2 is the tank alarm notification; a sudden loss that was just set also
                // sends its own type 7.
                var types = new List<int> { 2 };
                if ((tank.TankAlarm.LastSetEx & DeviceConstants.DeviceStatusSuddenLoss) != DeviceConstants.DeviceStatusOK)
                {
                    types.Add(7);
                }
                var notification = new NotificationFilters()
                {
                    NotificationType = types,
                    NotificationMethod = new List<int> { (int)Reports.Report.MethodEmail, (int)Reports.Report.MethodPrint },
                    EventId = id
                };
                atg.ReportService().SendNotification(notification, false, null);
                return id;
            }

            return 0;
        }

        public async Task ClearActiveTankAlarms()
        {
            await PutTanksAlarmAcknowledgeInNormalStateAsync();
        }

        public async Task AckTankAlarms(long tankNumber)
        {
            await TankAlarmAckAndDb(tankNumber);
        }

        /// <summary>
        /// The type is stored plus one because 0 in ReadyToSendLeakStart means nothing is pending.
        /// Returns false for a tank the controller does not know.
        /// </summary>
        public bool StartLeakTest(long tankId, int testType)
        {
            if (!tanks.ContainsKey((uint)tankId))
            {
                return false;
            }
            Tank((uint)tankId).ReadyToSendLeakStart = testType + 1;
            return true;
        }

        public bool StopLeakTest(long tankId)
        {
            if (!tanks.ContainsKey((uint)tankId))
            {
                return false;
            }
            Tank((uint)tankId).ReadyToSendLeakStop = true;
            return true;
        }

        /// <summary>
        /// The start type is sent as the request type, so 0 (the stop request) starts nothing.
        /// </summary>
        public bool StartCalibration(long tankId, int startType)
        {
            if (!tanks.ContainsKey((uint)tankId))
            {
                return false;
            }
            Tank((uint)tankId).ReadyToSendCalibrationStart = startType;
            return true;
        }

        public bool StopCalibration(long tankId)
        {
            if (!tanks.ContainsKey((uint)tankId))
            {
                return false;
            }
            Tank((uint)tankId).ReadyToSendCalibrationStop = true;
            return true;
        }

        public void StopShift()
        {
            ReadyToSendShiftStop = true;
        }

        /// <summary>
        /// Both re-read the open/close settings from the database before they are sent.
        /// </summary>
        public void UpdateOpenCloseSite()
        {
            updateOpenClose = true;
        }

        public void UpdateScheduledOpenCloseSite()
        {
            updateScheduledOpenClose = true;
        }

        /// <summary>
        /// Opens the ten-minute window that groups shift reports when a configured shift time
        /// (seconds after the beginning of the day) has just passed and no closure is pending.
        /// </summary>
        public void TrySetLastShiftClosed()
        {
            if (LastShiftClosed != DateTime.MinValue)
            {
                return;
            }
            long now = (long)DateTime.Now.TimeOfDay.TotalSeconds;
            foreach (long shift in new long[] { shiftSettings.Shift1, shiftSettings.Shift2, shiftSettings.Shift3, shiftSettings.Shift4 })
            {
                if (shift > 0 && now >= shift && now - shift < 60)
                {
                    LastShiftClosed = DateTime.Now;
                    Logger.Log(Logger.MIdTankMng, Logger.Level.Info, $"ATG: shift {shift} closed");
                    return;
                }
            }
        }

        /// <summary>
        /// Queues a detection of one module: Dovnet by its own request, the other device servers
        /// by module address. The server's discovery status goes back to running, so its list is
        /// requested again until it finishes.
        /// </summary>
        public bool StartAutodetection(DetectionAddressModel address)
        {
            lock (this)
            {
                detectionStatus.Updated = false;
                switch (address.DeviceServer)
                {
                    case 1:
                        detectionDovnetRequestAddress = (uint)address.ModuleAddress;
                        ReadyToSendDovnetDetectionRequest = true;
                        detectionStatus.DovnetStatus = 1;
                        discoveryDovnetDataTimeout.Restart();
                        return true;
                    case 0:
                        detectionStatus.PnetStatus = 1;
                        discoveryPnetDataTimeout.Restart();
                        break;
                    case 2:
                        detectionStatus.Pnet2Status = 1;
                        discoveryPnet2DataTimeout.Restart();
                        break;
                    case 3:
                        detectionStatus.PnetUStatus = 1;
                        discoveryPnetUDataTimeout.Restart();
                        break;
                    case 4:
                        detectionStatus.IoStatus = 1;
                        discoveryIoDataTimeout.Restart();
                        break;
                    default:
                        return false;
                }
                ReadyToSendDetectionRequest.Add(atg.Mapper().Map<sPnetModuleAddress>(address));
            }
            return true;
        }

        public DetectionStatusModel GetAutodetectionStatus()
        {
            return detectionStatus;
        }

        public List<DetectionModel> GetAutodetection()
        {
            lock (this)
            {
                return detectionDevices.ToList();
            }
        }

        public DetectionModel GetDeviceAutodetection(long deviceType, string serial)
        {
            lock (this)
            {
                return detectionDevices.Where(d => d.Device == deviceType && d.Serial == serial).FirstOrDefault();
            }
        }

        /// <summary>
        /// Only the one-wire DMP probe type marked "no EPA" lacks EPA leak test support.
        /// </summary>
        public bool IsTankWithEPAProbe(long tankNumber)
        {
            var tank = atg.ConfigRepository().GetTankAsync(tankNumber).Result;
            return tank != null && tank.ProbeType != TankConstants.ProbeTypeDMPOneWireNoEPA;
        }

        /// <summary>
        /// Fills the probe capability from the detected device with the tank's serial, when there
        /// is one, and the EPA flag from the probe type.
        /// </summary>
        public void UpdateProbeCapability(TankModel tank)
        {
            DetectionModel probe;
            lock (this)
            {
                probe = detectionDevices.Where(d => d.Serial == tank.Serial).FirstOrDefault();
            }
            if (probe != null)
            {
                tank.ProbeCapability = probe.Capability;
            }
            tank.TankWithEPAProbe = tank.ProbeType != TankConstants.ProbeTypeDMPOneWireNoEPA;
        }

        public OfflineModel GetOfflineStatus()
        {
            return OfflineData;
        }

        public DiagnosticModbusModel GetModbusDiagnostic()
        {
            return modbusDiagnostic;
        }

        public TankRecirculationModel GetTankRecirculationData(uint tankId)
        {
            if (!tanks.ContainsKey(tankId))
            {
                return null;
            }
            return atg.Mapper().Map<TankRecirculationModel>(Tank(tankId).RecirculationData);
        }

        /// <summary>
        /// Tank 0 resets the CSLD data of every tank.
        /// </summary>
        public bool CsldDataReset(uint tankNumber)
        {
            if (tankNumber != 0 && !tanks.ContainsKey(tankNumber))
            {
                return false;
            }
            lock (this)
            {
                csldDataResetConfiguration = tankNumber;
            }
            ReadyToSendCsldDataResetRequest = true;
            return true;
        }

        public bool ControllerFeatureSet(string licenseFileContent)
        {
            if (String.IsNullOrEmpty(licenseFileContent))
            {
                return false;
            }
            controllerFeatureSetData = licenseFileContent;
            ReadyToSendControllerFeatureSetRequest = true;
            return true;
        }

        public void SetTime(long newTime)
        {
            lock (this)
            {
                timetoSet = newTime;
            }
            ReadyToSendSetTime = true;
        }

        /// <summary>
        /// Queues a book stock for a delivery. Returns 1 when the delivery given by its start time
        /// is not stored, 2 while an earlier book stock of the same tank is still queued, 0 when
        /// queued.
        /// </summary>
        public async Task<int> SetTankBookstock(BookstockModel Data)
        {
            if (Data.DeliveryStart != 0)
            {
                var delivery = await atg.DbContext().Deliveries.Where(r => r.TankNumber == Data.TankNumber && r.InitialTime == Data.DeliveryStart).FirstOrDefaultAsync();
                if (delivery == null)
                {
                    return 1;
                }
            }
            var bookstock = atg.Mapper().Map<sDeliveryTankBookstock>(Data);
            lock (bookstockLock)
            {
                if (bookstockQueue.Any(b => b.TankId == bookstock.TankId))
                {
                    return 2;
                }
                bookstockQueue.Enqueue(bookstock);
            }
            return 0;
        }

        /// <summary>
        /// Queues a special command for the probe with this serial; the send loop posts it and
        /// polls its answer, which GetProbeCommand returns by token.
        /// </summary>
        public ProbeCommand SendProbeCommand(string serial, string text)
        {
            ProbeCommand cmd = new ProbeCommand();
            cmd.Create(serial, text);
            cmd.NotificationAckLevel = eProbeCommandNotificationAckLevel.DATA_SERIAL_SENT;
            lock (this)
            {
                probeCommands.Add(cmd);
            }
            ReadyToSendSpecialCommand = true;
            return cmd;
        }

        public ProbeCommand GetProbeCommand(string serial, string token)
        {
            lock (this)
            {
                return probeCommands.Where(c => c.Serial == serial && c.Token == token).FirstOrDefault();
            }
        }

        /// <summary>
        /// Answers a POS command the controller forwarded (333) with the protocol's reply (334).
        /// Threshold changes open the POS window that reloads the tanks once the commands stop; a
        /// system reset asks for a reboot and an alarm reset acknowledges all alarms.
        /// </summary>
        private void ProcessPosCommand(SettingsModel settings, sPosCommand command)
        {
            PosTls450 pos = new PosTls450();
            pos.Tanks = tanks;
            pos.Context = atg.DbContext();
            pos.Atg = atg;

            string response = pos.Execute(command.Command ?? "");
            Logger.Log(eLogDest.POS, Logger.Level.Info, $"POS {command.PosId}: {command.Command} -> {response}");

            sPosCommand reply = new sPosCommand();
            reply.PosId = command.PosId;
            reply.Command = response;
            reply.CommandLen = (uint)response.Length;
            var notification = atg.Socket.Send(new Notification<sPosCommand>(NotificationDispatchType.Response, eNotifierId.NID_POS_COMMAND_RESPONSE, reply), 2000);
            atg.Received(notification);

            if (pos.TankConfigChanged)
            {
                lock (PosCommandLock)
                {
                    PosCommandTicksLast = Environment.TickCount64;
                    if (PosCommandTicksStart == 0)
                    {
                        PosCommandTicksStart = PosCommandTicksLast;
                    }
                }
            }
            if (pos.SystemReset)
            {
                rebootSystem = true;
            }
            if (pos.RemoteAlarmReset)
            {
                atg.AckAlarms();
            }
        }
    }
}
