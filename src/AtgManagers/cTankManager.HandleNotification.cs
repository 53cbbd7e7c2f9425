/*
 * Takes one incoming device notification, checks which notifier id it carries, and handles the
 * matching typed payload. The settings are loaded once at the start and shared by several
 * branches. Each branch does one of three things: updates in-memory tank and detection state,
 * writes records through the Save* helpers and the config repository, or raises ReadyToSend flags
 * instead of sending requests itself. The id checks are independent if statements run in sequence.
 * Shared lists such as probeCommands, sldSegments and sldCounters are changed only inside locks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Net.NetworkInformation;
using AutoMapper;
using Scriban.Syntax;
using System.Runtime.CompilerServices;
using System.Security.Policy;
using FluentFTP.Proxy;

using Valdelio.AtgNotification;
using Valdelio.Dbsch;
using Valdelio.Models;
using Valdelio.Profiles;
using Valdelio.Helpers;
using Microsoft.EntityFrameworkCore;

namespace Valdelio.AtgManagers
{
    public partial class cTankManager
    {
        /// <summary>
        /// Does nothing for a null or invalid notification. Otherwise the settings are read once,
        /// synchronously via Result, so every branch below compares against the same snapshot even
        /// if a branch writes new settings.
        /// </summary>
        async Task HandleTankNotification(Notification notification)
        {
            if (notification != null && notification.IsValid())
            {
                // tank logical manager inventory data
                SettingsModel settings = atg.ConfigRepository().GetSettingsAsync().Result;
                // Logical tank data is ignored entirely while SldOfflineMode is set, so no
                // inventory, alarm or timeout work happens in that mode.
                if (notification.IsValid(eNotifierId.NID_LOGICAL_TANK_DATA) && !settings.System.SldOfflineMode)
                {
                    // The cast throws if the payload is not a sTankLogicalData, so it depends on
                    // the id check above matching the payload type.
                    var notifData = ((Notification<sTankLogicalData>)notification).Data;
                    // The tank returned after the payload is applied is the one the status, alarm
                    // and timeout checks below read. pos is fetched separately by id and is what
                    // gets saved as inventory.
                    cTank tank = SetTankData(notifData);
                    MeasurementModel pos = GetTankData(notifData.Id);

                    // The no-link alarm logic runs only when neither the Available bit nor the
                    // LeakCheckRunning bit is set in the tank status. If either bit is set,
                    // nothing is done here.
                    if ((tank.Data.Status & ProcessStatus.ProcessStatusAvailable) != 0 || (tank.Data.Status & ProcessStatus.ProcessStatusLeakCheckRunning) != 0)
                    {
                    }
                    else
                    {
                        // we have detected device type, but still no connection
                        if (updatedAlarmsRecordsTank.Elapsed.TotalSeconds > 600 &&   // we have no connection for 10 min
                            tank.TankAlarm.AlarmStatusEx != DeviceConstants.DeviceStatusNotValid &&           // device is just installed, alarm status has just begun
                            (tank.TankAlarm.AlarmStatusEx & DeviceConstants.DeviceStatusNoLink) != DeviceConstants.DeviceStatusOK)  // no link
                        {
                            // Clears to OK and sets NoLink, stamped with the current time as UTC
                            // Unix seconds.
                            tank.TankAlarm.UpdateAlarmStatus(DeviceConstants.DeviceStatusOK, DeviceConstants.DeviceStatusNoLink, (new DateTimeOffset(DateTime.Now)).ToUniversalTime().ToUnixTimeSeconds());
                            // The alarm is persisted before the stopwatch restarts, so a failing
                            // save leaves the stopwatch running and the write is attempted again
                            // on the next notification.
                            await SaveTankAlarmToDb(notifData.Id);
                            LastStatusTime = DateTime.Now;
                            // Restarting the shared stopwatch limits these writes to one per 600
                            // s. For example, the stopwatch reads 601 s, the alarm is written and
                            // the stopwatch drops to 0. Notifications for the next ten minutes
                            // then skip this block, for every tank.
                            updatedAlarmsRecordsTank.Restart();
                        }
                    }

                    // Inventory saving and the follow-up request flags happen only when the tank
                    // reports its inventory interval has elapsed, not on every data notification.
                    if (tank.InventoryTimeout())
                    {
                        await SaveTankInventoryToDb(pos);

                        // Asks for SLD status only for an enabled tank using SLD auto leak testing
                        // whose test result is still undefined. Once a result arrives through
                        // NID_SLD_LEAK_TEST_DATA, this stops firing.
                        if (tank.Setup.TankEnabled && tank.Setup.AutoLeakTestType == eAutoLeakTestType.AUTO_LEAK_TEST_SLD && tank.SldTestStatus.Status == (byte)eSldTestResult.TEST_RESULT_UNDEFINED)
                            tank.ReadyToSendSldStatusRequest = true;

                        // A detection status of 1 is the value the autodiscovery branch stores
                        // while a server reports status 1. Each such server gets its discovery
                        // request flag raised again on every inventory timeout.
                        if (detectionStatus.PnetStatus == 1) this.ReadyToSendDiscoveryPnetDataRequest = true;
                        if (detectionStatus.Pnet2Status == 1) this.ReadyToSendDiscoveryPnet2DataRequest = true;
                        if (detectionStatus.PnetUStatus == 1) this.ReadyToSendDiscoveryPnetUDataRequest = true;
                        if (detectionStatus.DovnetStatus == 1) this.ReadyToSendDiscoveryDovnetDataRequest = true;
                        if (detectionStatus.IoStatus == 1) this.ReadyToSendDiscoveryIoDataRequest = true;
                    }

                    // Calibration is not requested directly here; raising the flag is all that
                    // happens.
                    if (tank.CalibrationTimeout())
                    {
                        tank.ReadyToSendCalibrationRequest = true;
                    }
                }

                // Offline process data is handled even in offline mode.
                if (notification.IsValid(eNotifierId.NID_OFFLINE_PROCESS_DATA))
                {
                    var notifData = ((Notification<sOfflineData>)notification).Data;
                    // Each notification replaces the whole OfflineData object rather than merging
                    // into it.
                    OfflineData = atg.Mapper().Map<OfflineModel>(notifData);

                    // A process reported as running with zero records is rewritten as terminated.
                    // For example, state RUNNING with RecordsCount 0 becomes TERMINATED, and the
                    // log below shows the rewritten state.
                    if(OfflineData.ProcessState == (byte)eOfflineProcessStatus.OFFLINE_PROCESS_RUNNING && OfflineData.RecordsCount == 0)
                    {
                        OfflineData.ProcessState = (byte)eOfflineProcessStatus.OFFLINE_PROCESS_TERMINATED;
                    }

                    Logger.Log(eLogSrc.SRC_SLD, string.Format("ATG: {0} SLD offline status {1} {2}/{3}",
                        DateTime.Now, 
                        OfflineData.ProcessState, OfflineData.CurrentRecordIdx, OfflineData.RecordsCount));
                }

                // Probe command replies are matched to commands held in probeCommands.
                if (notification.IsValid(eNotifierId.NID_TANK_PROBE_CMD_DATA))
                {
                    var notifData = ((Notification<sTankProbeCmdData>)notification).Data;
                    var received = atg.Mapper().Map<ProbeCommand>(notifData);

                    // Replies whose response is empty or a single space are not logged, but they
                    // are still matched below.
                    if (received.Response != " " && received.Response != "")
                        Logger.Log(eLogSrc.SRC_SLD, string.Format("ATG: special command answer {0} {1} {2}", received.Serial, received.Command, received.Response));

                    ProbeCommand cmd = null;
                    // The lookup and the changes to the matched command share one lock on this
                    // instance, so two replies cannot bind the same command at once.
                    lock (this)
                    {
                        // First tries an exact match on token, serial and command. This finds
                        // commands that already took a token from an earlier pending reply.
                        cmd = probeCommands.Where(c => c.AtgToken == received.AtgToken && c.Serial == received.Serial && c.Command == received.Command).FirstOrDefault();
                        // Falls back to a command with no token yet, the same serial and command,
                        // and no execution time. The first reply for a fresh command therefore
                        // binds it.
                        if (cmd == null)
                            cmd = probeCommands.Where(c => c.AtgToken == null && c.Serial == received.Serial && c.Command == received.Command && !(c.ExecutedOn > 0)).FirstOrDefault();

                        if (cmd != null)
                        {
                            // A reply with ExecutedOn above 0 carries the result. The command is
                            // marked DATA_READY, keeps the token and is completed with the reply.
                            if (received.ExecutedOn > 0)
                            {
                                cmd.NotificationAckLevel = eProbeCommandNotificationAckLevel.DATA_READY;
                                cmd.AtgToken = received.AtgToken;
                                cmd.Complete(received);
                            }
                            // if command is in pending state, save token to ack the next notification that command result is ready 
                            else
                            {
                                // A pending reply only stores the token, so the later result reply
                                // is found by the exact-token lookup.
                                cmd.NotificationAckLevel = eProbeCommandNotificationAckLevel.DATA_PENDING;
                                cmd.AtgToken = received.AtgToken;
                            }
                        }
                    }
                    // The timeout restarts outside the lock and only when a reply matched a
                    // command; unmatched replies leave it running.
                    if (cmd != null)
                    {
                        SpecialCommandTimeout.Restart();
                    }
                }

                if (notification.IsValid(eNotifierId.NID_SALE_PUMP_STATUS))
                {
                    var notifData = ((Notification<sSalePumpStatus>)notification).Data;
                    // Only a pump status of 0 is saved; other status values are dropped.
                    if (notifData.PumpStatus == 0)
                    {
                        // When DispenserIndexOffset is 1 the id is left as is, otherwise 1 is
                        // added. For example, pump 0 with offset 0 becomes pump 1. The payload is
                        // changed before mapping, so the SaleModel carries the shifted id.
                        notifData.Hose.PumpId += (uint)((siteMapSetup.DispenserIndexOffset == 1) ? 0 : 1);     //move to 1 index

                        SaleModel saleStatus = atg.Mapper().Map<SaleModel>(notifData);

                        await SaveSaleStatusToDb(saleStatus);
                    }
                }

                if (notification.IsValid(eNotifierId.NID_SALE_PUMP_TRANSACTION))
                {
                    var notifData = ((Notification<sSalePumpTransaction>)notification).Data;

                    // Transactions shift both the pump id and the hose id, each by its own offset
                    // setting. For example, pump 2 and hose 0 with both offsets 0 become pump 3
                    // and hose 1.
                    notifData.Hose.PumpId += (uint)((siteMapSetup.DispenserIndexOffset == 1) ? 0 : 1);     //move to 1 index
                    notifData.Hose.HoseId += (uint)((siteMapSetup.NozzleIndexOffset == 1) ? 0 : 1);       //move to 1 index

                    SaleModel saleTransaction = atg.Mapper().Map<SaleModel>(notifData);

                    await TransactionAsync(saleTransaction);
                }

                // store calibration coefficients to db
                if(notification.IsValid(eNotifierId.NID_TANK_STRAPPING_TABLE_DATA_STATUS))
                {   
                    // TankId is cast to Int64 to match the key type passed to FindAsync.
                    var data = ((Notification<sTankCalibrationStrappingTable>)notification).Data;

                    Tanks tank = await atg.DbContext().Tanks.FindAsync((Int64)data.TankId);
                    // If no Tanks row exists for the id, the coefficients are dropped without a
                    // log.
                    if (tank != null)
                    {
                        // The model is built from the database row first and then overlaid with
                        // the notification. Where both map a field, the notification's value wins;
                        // swapping the two calls would reverse that.
                        AutocalibrationStatusModel cal = atg.Mapper().Map<AutocalibrationStatusModel>(tank);
                        atg.Mapper().Map(data, cal);

                        await SaveCalibrationToDb(cal);
                    }
                }

                // Autodiscovery results are ignored in offline mode, like logical tank data.
                if (notification.IsValid(eNotifierId.NID_AUTODISCOVERY_LIST_DATA) && settings.System.SldOfflineMode == false)
                    {
                    var data = ((Notification<sAutoDiscoveryList>)notification).Data;
                    // The list is mapped once and reused for saving and for the device counts
                    // below.
                    List<DetectionModel> list = atg.Mapper().Map<List<DetectionModel>>(data);

                    // Saves when the server reports any status other than 1. Server 0 also saves
                    // while detection is not yet Available. For example, status 1 from server 2
                    // with Available true saves nothing.
                    if (data.Status != 1 || (detectionStatus.Available == false && data.DeviceServer == 0u))
                    {
                        await SaveDetectedDevicesToDb(list, data.DeviceServer);
                    }

                    if (data.DeviceServer == 0u) // PNET;
                    {
                        // Status 1 is kept as 1 and every other value becomes 0.
                        this.detectionStatus.PnetStatus = data.Status == 1u ? 1u : 0u;
                        // Caps discovery at 900 s. If the status is still 1 past that, the status
                        // is forced to 0 and logged. Reset zeroes the elapsed time, so this cannot
                        // fire again until the stopwatch is started anew.
                        if (this.detectionStatus.PnetStatus > 0u &&
                        this.discoveryPnetDataTimeout.Elapsed.TotalSeconds > 900.0D)
                        {
                            this.discoveryPnetDataTimeout.Reset();
                            this.discoveryPnetDataTimeout.Stop();
                            this.detectionStatus.PnetStatus = 0u;

                            Logger.Log(eLogSrc.SRC_SLD,
                            "ATG: DEVICE_SERVER_PNET discovery forced to finish");
                        }

                        // Available is only ever set to true here; an empty list does not clear
                        // it.
                        if (list.Count > 0) {
                            this.detectionStatus.Available = true;
                        }

                        // IsPB1 is true exactly when this list holds at least one Device 0x41
                        // entry on server 0. A later list for server 0 without one sets it back to
                        // false.
                        int countOfDevice65 = list.Where(r => r.Device == 0x41 && r.DeviceServer == 0).Count();
                        Helpers.HardwareConfig.IsPB1 = (countOfDevice65 > 0);
                    }

                    if (data.DeviceServer == 2u) // PNET2;
                    {
                        // Same status and 900 s cap as server 0, applied with server 2's own
                        // stopwatch.
                        this.detectionStatus.Pnet2Status = data.Status == 1u ? 1u : 0u;
                        if (this.detectionStatus.Pnet2Status > 0u &&
                        this.discoveryPnet2DataTimeout.Elapsed.TotalSeconds > 900.0D)
                        {
                            this.discoveryPnet2DataTimeout.Reset();
                            this.discoveryPnet2DataTimeout.Stop();
                            this.detectionStatus.Pnet2Status = 0u;

                            Logger.Log(eLogSrc.SRC_SLD,
                            "ATG: DEVICE_SERVER_PNET2 discovery forced to finish");
                        }

                        if (list.Count > 0) {
                            this.detectionStatus.Available = true;
                        }

                        // IsPB2 follows the same rule as IsPB1, counting Device 0x41 entries on
                        // server 2.
                        int countOfDevice65 = list.Where(r => r.Device == 0x41 && r.DeviceServer == 2).Count();
                        Helpers.HardwareConfig.IsPB2 = (countOfDevice65 > 0);
                    }

                    if (data.DeviceServer == 3u) // PNETU;
                    {
                        // Server 3 gets the same status handling but does not set Available.
                        this.detectionStatus.PnetUStatus = data.Status == 1u ? 1u : 0u;
                        if (this.detectionStatus.PnetUStatus > 0u &&
                        this.discoveryPnetUDataTimeout.Elapsed.TotalSeconds > 900.0D)
                        {
                            this.discoveryPnetUDataTimeout.Reset();
                            this.discoveryPnetUDataTimeout.Stop();
                            this.detectionStatus.PnetUStatus = 0u;

                            Logger.Log(eLogSrc.SRC_SLD,
                            "ATG: DEVICE_SERVER_PNETU discovery forced to finish");
                        }
                        // This count has no DeviceServer filter, so any Device 0x55 entry in this
                        // list sets IsPNetEth.
                        int countOfDevice85 = list.Where(r => r.Device == 0x55).Count();
                        Helpers.HardwareConfig.IsPNetEth = (countOfDevice85 > 0);
                    }

                    if (data.DeviceServer == 1u) // DOVNET;
                    {
                        // Server 1 only tracks status and the 900 s cap; no hardware flag is
                        // derived from its list.
                        this.detectionStatus.DovnetStatus = data.Status == 1u ? 1u : 0u;
                        if (this.detectionStatus.DovnetStatus > 0u &&
                        this.discoveryDovnetDataTimeout.Elapsed.TotalSeconds > 900.0D)
                        {
                            this.discoveryDovnetDataTimeout.Reset();
                            this.discoveryDovnetDataTimeout.Stop();
                            this.detectionStatus.DovnetStatus = 0u;

                            Logger.Log(eLogSrc.SRC_SLD,
                            "ATG: DEVICE_SERVER_DOVNET discovery forced to finish");
                        }
                    }

                    if (data.DeviceServer == 4u) // IO;
                    {
                        // Server 4 follows the same status and cap pattern with its own stopwatch.
                        this.detectionStatus.IoStatus = data.Status == 1u ? 1u : 0u;
                        if (this.detectionStatus.IoStatus > 0u &&
                        this.discoveryIoDataTimeout.Elapsed.TotalSeconds > 900.0D)
                        {
                            this.discoveryIoDataTimeout.Reset();
                            this.discoveryIoDataTimeout.Stop();
                            this.detectionStatus.IoStatus = 0u;

                            Logger.Log(eLogSrc.SRC_SLD,
                            "ATG: DEVICE_SERVER_IO discovery forced to finish");
                        }

                        // IsR4 is true when this list holds any Device 0x52 entry, again without a
                        // server filter.
                        int countOfDevice82 = list.Where(r => r.Device == 0x52).Count();
                        Helpers.HardwareConfig.IsR4 = (countOfDevice82 > 0);
                    }

                    // Runs once: when servers 0 and 2 both report status 0, PbMaxTankCheck is
                    // latched true. Tank and line config updates are then flagged, and later calls
                    // skip this block.
                    if (!this.PbMaxTankCheck && (this.detectionStatus.PnetStatus == 0u && this.detectionStatus.Pnet2Status == 0u))
                    {
                        Logger.Log(eLogSrc.SRC_SLD, "Detection ok, check tank max number");
                        this.PbMaxTankCheck = true;
                        this.updateTankConfigs = true;
                        atg.LineManager.updateLineConfigs = true;
                    }

                    // Updated is set only when all five servers report status 0. It is never
                    // cleared in this method.
                    if (this.detectionStatus.PnetStatus == 0u &&
                        this.detectionStatus.Pnet2Status == 0u &&
                        this.detectionStatus.PnetUStatus == 0u &&
                        this.detectionStatus.DovnetStatus == 0u &&
                        this.detectionStatus.IoStatus == 0u)
                    {
                        this.detectionStatus.Updated = true;
                    }
                }

                if (notification.IsValid(eNotifierId.NID_VALDELIO_CONTROLLER_DATA))
                {
                    Logger.Log(eLogSrc.SRC_SLD, "ATG: Received controller data");

                    var data = ((Notification<sValdelioControllerData>)notification).Data;
                    // A difference in any of the four feature fields against the loaded settings
                    // triggers one write of all four.
                    if (settings.Feature.MaglinkType != data.MaglinkType ||
                        settings.Feature.WeightsMeasuresLock != data.WeightsMeasuresLock ||
                        settings.Feature.SerialNumber != data.SerialNumber ||
                        settings.Feature.Feature != data.Feature)
                    {
                        Logger.Log(eLogSrc.SRC_SLD, string.Format("Feature changed 0x{0:X}", data.Feature));
                        // Only the Feature section is filled in on the model passed to
                        // SetSettingsAsync.
                        SettingsModel settingsModel = new SettingsModel();
                        settingsModel.Feature = new FeatureSettingsModel();
                        settingsModel.Feature.MaglinkType = data.MaglinkType;
                        settingsModel.Feature.WeightsMeasuresLock = data.WeightsMeasuresLock;
                        settingsModel.Feature.SerialNumber = data.SerialNumber;
                        settingsModel.Feature.Feature = data.Feature;

                        await atg.ConfigRepository().SetSettingsAsync(settingsModel);
                    }

                    // SiteOpen is stored as an integer, so any nonzero value counts as open when
                    // it is compared with the controller's flag.
                    if (Convert.ToBoolean(settings.ScheduledOpenClose.SiteOpen) != data.SiteOpened)
                    {
                        SettingsModel settingsModel = new SettingsModel();
                        settingsModel.ScheduledOpenClose = new ScheduledOpenCloseSettingsModel();
                        // Open time, close time and days are copied from
                        // ScheduledOpenCloseSettings, not from the settings loaded above. Only
                        // SiteOpen comes from the notification.
                        settingsModel.ScheduledOpenClose.OpenTime = ScheduledOpenCloseSettings.OpenTime;
                        settingsModel.ScheduledOpenClose.CloseTime = ScheduledOpenCloseSettings.CloseTime;
                        settingsModel.ScheduledOpenClose.DaysOfWeek = ScheduledOpenCloseSettings.DaysOfWeek;
                        // The controller's flag is stored back as 1 for open and 0 for closed.
                        settingsModel.ScheduledOpenClose.SiteOpen = Convert.ToInt32(data.SiteOpened);

                        Logger.Log(eLogSrc.SRC_SLD, string.Format("ATG: New Open/close site status. Open {0} close {1}, days {2}, state {3}",
                            settingsModel.ScheduledOpenClose.OpenTime,
                            settingsModel.ScheduledOpenClose.CloseTime,
                            settingsModel.ScheduledOpenClose.DaysOfWeek,
                            settingsModel.ScheduledOpenClose.SiteOpen));

                        await atg.ConfigRepository().SetSettingsAsync(settingsModel);
                    }
                }

                if (notification.IsValid(eNotifierId.NID_DIP_SWITCH_STATE))
                {
                    // The payload is a bare UInt32 bit field.
                    var data = ((Notification<UInt32>)notification).Data;
                    Logger.Log(eLogSrc.SRC_SLD, string.Format("ATG: Received DIP SW state 0x{0:X}", data));
                    SettingsModel settingsModel = new SettingsModel();

                    settingsModel.Dipswitches = new List<DipswitchModel>();
                    // Only the low 8 bits are read, one DipswitchModel per bit, with Row equal to
                    // the bit index. For example, 0x81 enables rows 0 and 7 and disables the rest;
                    // bits above 7 are ignored.
                    for (int i = 0; i < 8; i++)
                    {
                        uint mask = (UInt32)(1 << i);
                        DipswitchModel dip = new DipswitchModel();
                        dip.Enabled = (data & mask) != 0;
                        dip.Row = i;
                        settingsModel.Dipswitches.Add(dip);
                    }
                    // Only rows 0, 1 and 7 get names; the other rows keep whatever default Name
                    // the model has.
                    settingsModel.Dipswitches[0].Name = ("Inverted relays");
                    settingsModel.Dipswitches[1].Name = ("Internal inputs");
                    settingsModel.Dipswitches[7].Name = ("W&M");

                    await atg.ConfigRepository().SetSettingsAsync(settingsModel);
                }

                //SLD manager
                if (notification.IsValid(eNotifierId.NID_SLD_LEAK_TEST_DATA))
                {
                    var msg = ((Notification<sSldTestLeakStatus>)notification).Data;
                    // The stored test status is replaced as a whole by the new message.
                    cTank tank = Tank(msg.TankId);
                    tank.SldTestStatus = msg;

                    Logger.Log(eLogSrc.SRC_SLD, string.Format("ATG: New SLD test status - tank id {0}", msg.TankId));
                    // Both the segment and the counter request flags are raised on every new test
                    // status.
                    tank.ReadyToSendCsldSegmentRequest = true;
                    tank.ReadyToSendCsldCountersRequest = true;
                }

                // store/monitor manifold broken alarms
                if (notification.IsValid(eNotifierId.NID_MANIF_BROKEN_DATA))
                {
                    var msg = ((Notification<sManifoldBrokenData>)notification).Data;
                    // The tank's manifold record is replaced by the latest message; it is only
                    // logged, not saved here.
                    cTank tank = Tank(msg.TankId);
                    tank.ManifoldBroken = msg;

                    Logger.Log(eLogSrc.SRC_SLD, string.Format("ATG: New manifold status - tank id {0} ht2:{1}", msg.TankId, msg.HtCode2));
                }
                
                if (notification.IsValid(eNotifierId.NID_SLD_TEST_SEGMENTS_DATA))
                {
                    // Errors are caught and logged, so a bad segment payload does not stop the
                    // branches after this one.
                    try
                    {
                        var msg = ((Notification<sSldSegmentList>)notification).Data;
                        UInt32 tankId = msg.TankNumber;

                        Logger.Log(eLogSrc.SRC_SLD, $"ATG: New SLD segments for tank id:{tankId}");
                        // The list itself is the lock object, so other code must lock sldSegments
                        // the same way.
                        lock (this.sldSegments)
                        {
                            // Old segments for this tank are removed before the new ones are
                            // added, so the list holds only the latest set per tank. An empty
                            // message clears the tank's segments.
                            this.sldSegments.RemoveAll((s) => s.TankId == tankId);
                            foreach (var item in msg.List)
                            {
                                // Each item is stamped with the message's TankNumber so that the
                                // RemoveAll filter finds it on the next update.
                                item.TankId = tankId;
                                this.sldSegments.Add(item);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Log(eLogSrc.SRC_SLD, $"Error when processing NID_SLD_TEST_SEGMENTS_DATA! Exception: {e}");
                    }
                }
              
                if (notification.IsValid(eNotifierId.NID_SLD_COUNTERS_DATA))
                {
                    try
                    {
                        var msg = ((Notification<sSldCounterList>)notification).Data;
                        UInt32 tankId = msg.TankNumber;

                        Logger.Log(eLogSrc.SRC_SLD, $"ATG: New SLD counters for tank id:{tankId}");
                        // Counters follow the same lock, replace-per-tank and error-logging
                        // pattern as segments.
                        lock (this.sldCounters)
                        {
                            this.sldCounters.RemoveAll((s) => s.TankId == tankId);
                            foreach (var item in msg.List)
                            {
                                item.TankId = tankId;
                                // Time is divided by 1000 before storing, so a received value of
                                // 120000 is kept as 120.
                                item.Time = item.Time / 1000;
                                this.sldCounters.Add(item);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Log(eLogSrc.SRC_SLD, "SldGetCounters Error : " + e.Message);
                    }
                }

                // update tanks from eod cycle stock data, send inventory report
                if (notification.IsValid(eNotifierId.NID_STOCK_EOD_DATA))
                {
                    var data = ((Notification<sTankStockEodData>)notification).Data;

                    // Each tank entry in the end-of-day stock data is applied in order. The
                    // returned tank is not used, and no inventory is saved here.
                    for (int idx = 0; idx < data.TankData.Length; idx++)
                    {
                        sTankLogicalData pos = data.TankData[idx];
                        SetTankData(pos);
                    }
                    
                    Logger.Log(eLogSrc.SRC_SLD, "Print inventory report");
                    // The report filter selects inventory notifications for the email and FTP
                    // methods, with All set.
                    NotificationFilters report = new NotificationFilters()
                    {
                        NotificationType = new List<int>() { (int)Models.NotificationType.INVENTORY },
                        NotificationMethod = new List<int>() { (int)Models.NotificationMethod.EMAIL, (int)Models.NotificationMethod.FTP },
                        All = true
                    };
                    atg.ReportService().SendNotification(report);
                }

                if (notification.IsValid(eNotifierId.NID_TANK_TESTVEND_P_DATA))
                {
                    var notifData = ((Notification<sTestVendPos>)notification).Data;

                    TestVendPosModel vendPar = atg.Mapper().Map<TestVendPosModel>(notifData);

                    // Data for a tank number not in tanks is dropped without a log.
                    if (tanks.ContainsKey(notifData.TankNumber))
                    {
                        cTank tank = Tank(notifData.TankNumber);
                        // The log prints the new value before the stored one, so it reads
                        // received->current before the update.
                        Logger.Log(eLogSrc.SRC_SLD,
                            string.Format("ATG: New testvend par data received - tank id {0} th:{1}->{2} val:{3}->{4}",
                            vendPar.TankNumber, vendPar.Threshold, tank.TestVendPos.Threshold, vendPar.VolumeEntered, tank.TestVendPos.VolumeEntered));

                        // Only VolumeEntered is copied onto the in-memory tank here; the rest goes
                        // through SetTankTestVendPos.
                        tank.TestVendPos.VolumeEntered = notifData.VolumeEntered;
                        await SetTankTestVendPos(vendPar);
                    }
                }

                // tank recirc data from tank manager
                if (notification.IsValid(eNotifierId.NID_TANK_RECIRCULATION_DATA))
                {
                    var data = ((Notification<sTankRecirculationData>)notification).Data;

                    // Recirculation data for unknown tanks is dropped; for known tanks the stored
                    // data is replaced.
                    if (tanks.ContainsKey(data.TankId))
                    {
                        cTank tank = Tank(data.TankId);
                        tank.RecirculationData = data;
                    }
                }

                if (notification.IsValid(eNotifierId.NID_TANK_DELIVERY_SET_BOOKSTOCK_DATA))
                {
                    var data = ((Notification<sDeliveryTankBookstock>)notification).Data;

                    if (tanks.ContainsKey(data.TankId))
                    {
                        cTank tank = Tank(data.TankId);
                        // Logged before the assignment so that each pair shows the received value
                        // next to the previous stored one.
                        Logger.Log(eLogSrc.SRC_SLD,
                            string.Format("ATG: New bookstock data received - tank id {0} b:{1}->{2} bn:{3}->{4} bt:{5}->{6} bd:{7}->{8} bdt:{9}->{10}",
                            data.TankId, 
                            data.Bookstock, tank.BookstockPos.Bookstock,
                            data.BookstockNet, tank.BookstockPos.BookstockNet,
                            data.BookstockTemperature, tank.BookstockPos.BookstockTemperature,
                            data.BookstockDensity, tank.BookstockPos.BookstockDensity,
                            data.BookstockDensityTemperature, tank.BookstockPos.BookstockDensityTemperature));

                        // The received bookstock replaces the stored one. Negative Bookstock and
                        // BookstockNet are then clamped to 0, for example -12.5 becomes 0.
                        // Temperature and density values are kept as received.
                        tank.BookstockPos = data;
                        if (tank.BookstockPos.Bookstock < 0)
                            tank.BookstockPos.Bookstock = 0;

                        if (tank.BookstockPos.BookstockNet < 0)
                            tank.BookstockPos.BookstockNet = 0;

                    }
                }

                // process received special event/action requests
                if (notification.IsValid(eNotifierId.NID_POS_COMMAND_REQUEST))
                {
                    var data = ((Notification<sPosCommand>)notification).Data;
                    // The settings snapshot loaded at the start is passed along with the command.
                    ProcessPosCommand(settings, data);
                }

                if (notification.IsValid(eNotifierId.NID_DIAGNOSTIC_DATA))
                {
                    var data = ((Notification<sDiagnostic>)notification).Data;
                    // The mapped model replaces the stored diagnostic. It is serialized to JSON
                    // only to log it at the Debug6 level.
                    this.modbusDiagnostic = atg.Mapper().Map<DiagnosticModbusModel>(data);

                    string str = System.Text.Json.JsonSerializer.Serialize(this.modbusDiagnostic);
                    Logger.Log(eLogSrc.SRC_SLD, Logger.Level.Debug6, "New Modbus diagnostic: " + str);
                }
            }
        }
    }
}
