/*
 * Runs one pass of the tank manager's outgoing traffic. It may first reload tanks and then calls
 * Synchronize. Then it walks a fixed order of pending-work flags, queues and lists, and for each
 * one that is set it sends a notification on atg.Socket and passes the reply to atg.Received. The
 * flags are shared fields of the class. Some are cleared before sending, so the request is tried
 * once; others are cleared only when the reply is not an error, so it is retried on a later pass.
 * The SldOfflineMode setting is read fresh each pass and suppresses most leak-test, discovery,
 * open/close and scheduling traffic.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Valdelio.AtgNotification;
using Valdelio.Dbsch;
using Valdelio.Models;
using Valdelio.Profiles;

namespace Valdelio.AtgManagers
{
    public partial class cTankManager
    {
        /// <summary>
        /// Every Send call in this method passes the same 2000 argument, and the sends run one
        /// after another, so a pass takes as long as all its round trips together. Sections that
        /// are set early in the pass are consumed later in the same pass, so the order of the
        /// blocks below matters.
        /// </summary>
        private async Task RunSendCycle(CancellationToken token)
        {
            Notification notification;

            // Reloads the tank configuration once a POS command sequence has gone on too long or
            // has gone quiet. PosCommandTicksStart of 0 means no sequence is running. TickCount64
            // counts milliseconds. For example, with start 10000, last 15000 and now 23000, the
            // gap since the last command is 8000, which is over 7000, so the tanks are reloaded.
            // The same happens when more than 60000 ms have passed since the start.
            lock (PosCommandLock)
            {
                long posCommandTicksNow = Environment.TickCount64;
                if (PosCommandTicksStart > 0)
                {
                    if (posCommandTicksNow - PosCommandTicksStart > 60000 || posCommandTicksNow - PosCommandTicksLast > 7000)
                    {
                        atg.ConfigRepository().ReloadTanks();
                        // Raises updateTankConfigs after the reload; this method does not read
                        // that field itself.
                        updateTankConfigs = true;
                        // Zeroing both tick values ends the sequence, so the reload runs only once
                        // per sequence.
                        PosCommandTicksLast = PosCommandTicksStart = 0;
                    }
                }
            }

            // Runs before any send in this pass and is awaited to completion first.
            await Synchronize();

            notification = Notification.Empty;

            // The settings are fetched every pass, so a change to SldOfflineMode takes effect on
            // the next cycle without a restart.
            SettingsModel settings = await atg.ConfigRepository().GetSettingsAsync();

            // Sends the full startup sequence: hello, subscriptions, controller and dip-switch
            // requests, labels, shifts and end of day.
            if (ReadyToSendConfig)
            {
                // bSent records that this pass put something on the socket; it is set by most
                // sending sections below.
                bSent = true;



                //Send hello
                notification = atg.Socket.Send(TankManagerData(), 2000);
                // Only a successful hello clears ReadyToSendConfig. On an error, the rest of this
                // block is still sent, and the whole sequence is sent again on the next pass.
                if (!notification.IsError())
                {
                    ReadyToSendConfig = false;
                    atg.Received(notification);
                }



                if (settings.System.SldOfflineMode)
                {
                    // In offline mode this arms the offline process request that is sent near the
                    // end of this same pass, with ProcessState 1 in the mapped data.
                    OfflineData.ProcessState = 1;
                    ReadyToSendOfflineRequest = true;
                }


                //Subscribe controller
                notification = atg.Socket.Send(SubscribeControllerData(), 2000);
                atg.Received(notification);

                //Request for controller data
                notification = atg.Socket.Send(ControllerDataRequest(), 2000);
                atg.Received(notification);


                //Subscribe dipswitch state
                notification = atg.Socket.Send(SubscribeDipSwitchState(), 2000);
                atg.Received(notification);

                //Request for sw state
                notification = atg.Socket.Send(DipSwitchStateRequest(255), 2000);
                atg.Received(notification);


                notification = atg.Socket.Send(MaglinkControllerData(), 2000);
                atg.Received(notification);


                //Send product labels
                notification = atg.Socket.Send(ProductLabelsData(), 2000);
                atg.Received(notification);

                //Subscribe discovery pnet
                notification = atg.Socket.Send(SubscribeDiscoveryData(), 2000);
                atg.Received(notification);

                //Subscribe tank
                notification = atg.Socket.Send(SubscribeTankData(), 2000);
                atg.Received(notification);

                //Subscribe probe commands
                notification = atg.Socket.Send(SubscribeProbeCommandData(), 2000);
                atg.Received(notification);

                //Subscribe pump status request
                notification = atg.Socket.Send(SubscribePumpStatus(), 2000);
                atg.Received(notification);

                //Subscribe pump transaction request
                notification = atg.Socket.Send(SubscribePumpTransaction(), 2000);
                atg.Received(notification);

                //Subscribe periodical stock and eod
                notification = atg.Socket.Send(SubscribeStockEodData(), 2000);
                atg.Received(notification);

                // Sends the four shift definitions in order 1 to 4, and then the end of day, all
                // taken from shiftSettings.
                notification = atg.Socket.Send(ShiftData(1, shiftSettings.Shift1), 2000);
                atg.Received(notification);

                notification = atg.Socket.Send(ShiftData(2, shiftSettings.Shift2), 2000);
                atg.Received(notification);

                notification = atg.Socket.Send(ShiftData(3, shiftSettings.Shift3), 2000);
                atg.Received(notification);

                notification = atg.Socket.Send(ShiftData(4, shiftSettings.Shift4), 2000);
                atg.Received(notification);


                notification = atg.Socket.Send(EodData(shiftSettings.EndOfDay), 2000);
                atg.Received(notification);

                //Send SLD
                //Subscribe sld leak test status
                notification = atg.Socket.Send(SubscribeSldLeakTestData(), 2000);
                atg.Received(notification);

                //Subscribe manifold broken request
                notification = atg.Socket.Send(SubscribeManifoldBrokenData(), 2000);
                atg.Received(notification);

                //Subscribe SLD segment request
                notification = atg.Socket.Send(SubscribeSldSegmentsData(), 2000);
                atg.Received(notification);

                //Subscribe SLD counters request
                notification = atg.Socket.Send(SubscribeSldCountersData(), 2000);
                atg.Received(notification);

                //Subscribe POS commands
                notification = atg.Socket.Send(SubscribePosCommands(), 2000);
                atg.Received(notification);

                //Subscribe recirculation
                notification = atg.Socket.Send(SubscribeRecirculationData(), 2000);
                atg.Received(notification);

                notification = atg.Socket.Send(SubscribeDiagnostic(), 2000);
                atg.Received(notification);


                // Only in online mode: opens the open/close state and arms discovery on five
                // buses. The five Ready flags set here are consumed further down in this same
                // pass.
                if (!settings.System.SldOfflineMode)
                {
                    notification = atg.Socket.Send(OpenCloseRequest(), 2000);
                    atg.Received(notification);


                    notification = atg.Socket.Send(OpenCloseData(), 2000);
                    atg.Received(notification);

                    //initial detection status = update start
                    detectionStatus.Updated = false;

                    //pnet
                    ReadyToSendDiscoveryPnetDataRequest = true;
                    detectionStatus.PnetStatus = 1;
                    discoveryPnetDataTimeout.Restart();

                    //dovnet
                    ReadyToSendDiscoveryDovnetDataRequest = true;
                    detectionStatus.DovnetStatus = 1;
                    discoveryDovnetDataTimeout.Restart();

                    //pnet2
                    ReadyToSendDiscoveryPnet2DataRequest = true;
                    detectionStatus.Pnet2Status = 1;
                    discoveryPnet2DataTimeout.Restart();

                    //pnetu
                    ReadyToSendDiscoveryPnetUDataRequest = true;
                    detectionStatus.PnetUStatus = 1;
                    discoveryPnetUDataTimeout.Restart();

                    //io
                    ReadyToSendDiscoveryIoDataRequest = true;
                    detectionStatus.IoStatus = 1;
                    discoveryIoDataTimeout.Restart();
                }


                notification = atg.Socket.Send(SubscribeCalibrationStrappingTable(), 2000);
                atg.Received(notification);

                // The offline process subscription is sent only in offline mode, which is the
                // mirror of the online-only block above.
                if (settings.System.SldOfflineMode)
                {
                    //Subscribe offline process data
                    notification = atg.Socket.Send(SubscribeOfflineProcessData(), 2000);
                    atg.Received(notification);
                }

                //Test vend
                //Subscribe test vend data
                notification = atg.Socket.Send(SubscribeTestVendData(), 2000);
                atg.Received(notification);

                //Subscribe bookstock data
                notification = atg.Socket.Send(SubscribeBookstockData(), 2000);
                atg.Received(notification);
            }

            // In offline mode these global requests are discarded on every pass, so anything set
            // elsewhere is dropped here before the sections below can send it.
            if (settings.System.SldOfflineMode)
            {
                ReadyToSendShiftStop = false;
                ReadyToSendOpenClose = false;
                ReadyToSendScheduledOpenClose = false;
                // Emptying the list drops every queued detection request, not just the first one.
                ReadyToSendDetectionRequest.Clear();
                ReadyToSendDovnetDetectionRequest = false;
                ReadyToSendScheduledTests = false;
                ReadyToSendSpecialCommand = false;
            }

            // The discovery requests send DiscoveryDataRequest with index 0 for pnet, 2 for pnet2,
            // 3 for pnetu, 1 for dovnet and 4 for io, in that order. Each flag is cleared before
            // the send, so a failed request is not retried.
            if (ReadyToSendDiscoveryPnetDataRequest)
            {
                bSent = true;
                ReadyToSendDiscoveryPnetDataRequest = false;

                notification = atg.Socket.Send(DiscoveryDataRequest(0), 2000);
                atg.Received(notification);
            }

            if (ReadyToSendDiscoveryPnet2DataRequest)
            {
                bSent = true;
                ReadyToSendDiscoveryPnet2DataRequest = false;

                notification = atg.Socket.Send(DiscoveryDataRequest(2), 2000);
                atg.Received(notification);

            }

            if (ReadyToSendDiscoveryPnetUDataRequest)
            {
                bSent = true;
                ReadyToSendDiscoveryPnetUDataRequest = false;

                notification = atg.Socket.Send(DiscoveryDataRequest(3), 2000);
                atg.Received(notification);

            }

            if (ReadyToSendDiscoveryDovnetDataRequest)
            {
                bSent = true;
                ReadyToSendDiscoveryDovnetDataRequest = false;

                notification = atg.Socket.Send(DiscoveryDataRequest(1), 2000);
                atg.Received(notification);

            }

            if (ReadyToSendDiscoveryIoDataRequest)
            {
                bSent = true;
                ReadyToSendDiscoveryIoDataRequest = false;

                notification = atg.Socket.Send(DiscoveryDataRequest(4), 2000);
                atg.Received(notification);

            }

            // ShiftStop keeps its flag on an error and is retried on the next pass. The reply is
            // forwarded only on success.
            if (ReadyToSendShiftStop)
            {
                bSent = true;

                notification = atg.Socket.Send(ShiftStopRequest(), 2000);
                if (!notification.IsError())
                {
                    ReadyToSendShiftStop = false;
                    atg.Received(notification);
                }
            }

            // The open/close request and the scheduled open/close data are cleared before sending
            // and are attempted once.
            if (ReadyToSendOpenClose)
            {
                bSent = true;
                ReadyToSendOpenClose = false;

                notification = atg.Socket.Send(OpenCloseRequest(), 2000);
                atg.Received(notification);
            }

            if (ReadyToSendScheduledOpenClose)
            {
                bSent = true;
                ReadyToSendScheduledOpenClose = false;

                notification = atg.Socket.Send(OpenCloseData(), 2000);
                atg.Received(notification);
            }

            // At most one bookstock entry is sent per pass. The logged ql value is the count left
            // after the dequeue, so 0 means the queue is now empty.
            if (bookstockQueue.Count > 0)
            {
                sDeliveryTankBookstock bookstock = bookstockQueue.Dequeue();

                Logger.Log(Logger.MIdTankMng, Logger.Level.Info, String.Format("ATG: New bookstock set - tank id:{0} st:{1} b:{2} bn:{3} bt:{4} bd:{5} bdt:{6} ql:{7}",
                                                        bookstock.TankId,
                                                        bookstock.DeliveryStartUserTime,
                                                        bookstock.Bookstock,
                                                        bookstock.BookstockNet,
                                                        bookstock.BookstockTemperature,
                                                        bookstock.BookstockDensity,
                                                        bookstock.BookstockDensityTemperature,
                                                        bookstockQueue.Count
                                    ));

                notification = atg.Socket.Send(BookstockSet(bookstock), 2000);
                atg.Received(notification);
            }

            // For each removed tank, its device alarms are destroyed first and then the tank
            // itself. The list is cleared after all sends, whatever their replies were.
            if (removedTanks.Count() > 0)
            {
                foreach (uint tankId in removedTanks)
                {
                    //destroy alarms

                    bSent = true;

                    sDeviceAddress da = new sDeviceAddress();
                    da.Type = eClassIdentity.CLASS_TANK;
                    da.Address = tankId;


                    notification = atg.Socket.Send(new Notification<sDeviceAddress>(NotificationDispatchType.Post, eNotifierId.NID_DESTROY_DEVICE_ALARMS, da), 2000);
                    atg.Received(notification);

                    notification = atg.Socket.Send(DestroyTank(tankId), 2000);
                    atg.Received(notification);
                }

                removedTanks.Clear();
            }

            // Collects one acknowledge status over all tanks, which is passed to TanksAckUpdate
            // after the loop. The value -1 means no tank reported 1 or 2. A 1 from any tank wins
            // over 2. For example, statuses 2, 1, 2 give 2, then 1, and it stays 1. With no tanks
            // it stays -1.
            long anyAckStatus = -1;
                // The tanks are walked in a copy taken under the lock: other threads add tanks
                // (Tank()) while this loop waits for the engine's answers.
                foreach (var item in TankList())
                {
                    if (item.Value.TankAlarm.AckStatus == 1)
                        anyAckStatus = 1;
                    if (item.Value.TankAlarm.AckStatus == 2 && anyAckStatus != 1)
                        anyAckStatus = 2;

                    // In offline mode every per-tank request flag is cleared, so none of the
                    // per-tank sections below send anything for this tank.
                    if (settings.System.SldOfflineMode)
                    {
                        item.Value.ReadyToSendLeakStart = 0;
                        item.Value.ReadyToSendLeakStop = false;
                        item.Value.ReadyToSendCalibrationStart = 0;
                        item.Value.ReadyToSendCalibrationStop = false;
                        item.Value.ReadyToSendCalibrationRequest = false;
                        item.Value.ReadyToSendSldStatusRequest = false;
                        item.Value.ReadyToSendManifBrokenRequest = false;
                        item.Value.ReadyToSendCsldSegmentRequest = false;
                        item.Value.ReadyToSendCsldCountersRequest = false;
                        item.Value.ReadyToTestVendPosRequest = false;
                        item.Value.ReadyToSendTestVendPosSet = false;
                        item.Value.ReadyToSendBookstockPosRequest = false;
                        item.Value.ReadyToSendBookstockPosSet = false;
                        item.Value.ReadyToSendRecirculationDataRequest = false;
                    }

                    // Sends the tank definition, its strapping table and, in online mode only, its
                    // alarms. If any of these returns an error, continue skips the rest of this
                    // tank's handling for this pass and leaves ReadyToSendConfig set, so the whole
                    // sequence repeats on the next pass.
                    if (item.Value.ReadyToSendConfig)
                    {
                        // The alarm status becomes Disabled when the tank is switched off or the
                        // system is offline, and OK otherwise. The timestamp passed in is the
                        // current time in Unix seconds (UTC).
                        bool bTankDisabled = (!item.Value.Setup.TankEnabled || settings.System.SldOfflineMode) ? true : false;
                        bool statusChanged = item.Value.TankAlarm.UpdateAlarmStatus(bTankDisabled ? DeviceConstants.DeviceStatusDisabled : DeviceConstants.DeviceStatusOK, DeviceConstants.DeviceStatusDisabled, new DateTimeOffset(DateTime.Now).ToUniversalTime().ToUnixTimeSeconds());

                        //save alarms every time with status change
                        if (statusChanged)
                            SaveTankAlarmToDb(item.Key);

                        LastStatusTime = DateTime.Now;

                        bSent = true;

                        // Copies the product group from the database onto the probe setup before
                        // CreateTank builds the message. When no product type matches, the
                        // previous ProductGroup value is kept.
                        var product = atg.DbContext().ProductTypes.FirstOrDefault(p => p.Key == (long)item.Value.Setup.ProbeSetup.ProductType);
                        if (product != null)
                        {
                            item.Value.Setup.ProbeSetup.ProductGroup = (byte)product.ProductGroup;
                        }

                        notification = atg.Socket.Send(CreateTank(item.Value), 2000);
                        if (notification.IsError())
                            continue;

                        atg.Received(notification);

                        notification = atg.Socket.Send(TankStrappingTable(item.Value), 2000);
                        if (notification.IsError())
                            continue;

                        atg.Received(notification);
                        if (!settings.System.SldOfflineMode)
                        {
                            notification = atg.Socket.Send(CreateTankAlarms(item.Value), 2000);
                            if (notification.IsError())
                                continue;

                            atg.Received(notification);
                        }

                        // Reached only when every config send succeeded.
                        item.Value.ReadyToSendConfig = false;

                        // Arms the follow-up requests. They are handled by the blocks below in
                        // this same iteration, right after the tank is created.
                        if (!settings.System.SldOfflineMode)
                        {
                            item.Value.ReadyToSendSldStatusRequest = true;
                            item.Value.ReadyToSendManifBrokenRequest = true;
                            item.Value.ReadyToSendCsldSegmentRequest = true;
                            item.Value.ReadyToSendCsldCountersRequest = true;
                            // Test vend and bookstock POS data are requested only when the stored
                            // value is negative.
                            if (item.Value.TestVendPos.VolumeEntered < 0)
                            {
                                item.Value.ReadyToTestVendPosRequest = true;
                            }
                            if (item.Value.BookstockPos.Bookstock < 0)
                            {
                                item.Value.ReadyToSendBookstockPosRequest = true;
                            }
                            item.Value.ReadyToSendRecirculationDataRequest = true;
                        }
                    }

                    // The nonzero value itself is passed to StartLeakTest. It is reset to 0 only
                    // after a successful send, so a failed start is retried on the next pass.
                    if (item.Value.ReadyToSendLeakStart > 0)
                    {
                        notification = atg.Socket.Send(StartLeakTest(item.Key, item.Value.ReadyToSendLeakStart), 2000);
                        if (!notification.IsError())
                        {
                            item.Value.ReadyToSendLeakStart = 0;

                            atg.Received(notification);
                        }
                    }

                    if (item.Value.ReadyToSendLeakStop)
                    {
                        notification = atg.Socket.Send(StopLeakTest(item.Key), 2000);
                        if (!notification.IsError())
                        {
                            item.Value.ReadyToSendLeakStop = false;

                            atg.Received(notification);
                        }
                    }

                    // The acknowledge flag is cleared before sending, so a failed acknowledge is
                    // not repeated.
                    if (item.Value.ReadyToSendAlarmAcknowledge)
                    {
                        item.Value.ReadyToSendAlarmAcknowledge = false;

                        sDeviceAddress da = new sDeviceAddress();
                        da.Type = eClassIdentity.CLASS_TANK;
                        da.Address = item.Key;

                        notification = atg.Socket.Send(new Notification<sDeviceAddress>(NotificationDispatchType.Post, eNotifierId.NID_DEVICE_ALARMS_ACKNOWLEDGE, da), 2000);
                        atg.Received(notification);
                    }

                    // After a successful start or stop of calibration, a strapping table request
                    // is armed. The block below sends it in this same iteration.
                    if (item.Value.ReadyToSendCalibrationStart > 0)
                    {
                        notification = atg.Socket.Send(StartCalibration(item.Key, item.Value.ReadyToSendCalibrationStart), 2000);
                        if (!notification.IsError())
                        {
                            item.Value.ReadyToSendCalibrationStart = 0;

                            atg.Received(notification);

                            //Request for calibration data
                            item.Value.ReadyToSendCalibrationRequest = true;
                        }
                    }

                    if (item.Value.ReadyToSendCalibrationStop)
                    {
                        notification = atg.Socket.Send(StopCalibration(item.Key), 2000);
                        if (!notification.IsError())
                        {
                            item.Value.ReadyToSendCalibrationStop = false;

                            atg.Received(notification);

                            //Request for calibration data
                            item.Value.ReadyToSendCalibrationRequest = true;
                        }
                    }

                    // Asks for the tank's strapping table by tank id. The flag is cleared before
                    // the send, so it is a single attempt.
                    if (item.Value.ReadyToSendCalibrationRequest)
                    {
                        item.Value.ReadyToSendCalibrationRequest = false;

                        notification = atg.Socket.Send(new Notification<uint>(NotificationDispatchType.Post, eNotifierId.NID_TANK_STRAPPING_TABLE_DATA_REQUEST, item.Key), 2000);
                        atg.Received(notification);
                    }

                    // This and the following request blocks clear their flag even when the tank
                    // does not qualify. A request for a disabled or non-SLD tank is dropped, not
                    // postponed.
                    if (item.Value.ReadyToSendSldStatusRequest)
                    {
                        // The SLD status request goes only to enabled tanks whose automatic leak
                        // test type is SLD, with request Type 0.
                        if ((item.Value.Setup.TankEnabled && item.Value.Setup.AutoLeakTestType == eAutoLeakTestType.AUTO_LEAK_TEST_SLD))
                        {
                            sSldLeakTestReq ecDp = new sSldLeakTestReq();
                            ecDp.TankId = item.Key;
                            ecDp.Type = 0;

                            notification = atg.Socket.Send(new Notification<sSldLeakTestReq>(NotificationDispatchType.Send, eNotifierId.NID_SLD_LEAK_STATUS_REQUEST, ecDp), 2000);
                            atg.Received(notification);

                            Logger.Log(Logger.MIdTankMng, Logger.Level.Info, String.Format("ATG: SLD test status request - tank id {0}", ecDp.TankId));
                        }

                        item.Value.ReadyToSendSldStatusRequest = false;
                    }

                    if (item.Value.ReadyToSendManifBrokenRequest)
                    {
                        // The manifold request also needs a nonzero GroupId, so a tank outside a
                        // group never sends it.
                        if ((item.Value.Setup.TankEnabled && item.Value.Setup.AutoLeakTestType == eAutoLeakTestType.AUTO_LEAK_TEST_SLD && item.Value.Setup.GroupId != 0))
                        {
                            notification = atg.Socket.Send(new Notification<uint>(NotificationDispatchType.Post, eNotifierId.NID_MANIF_BROKEN_REQUEST, item.Key), 2000);
                            atg.Received(notification);

                            Logger.Log(Logger.MIdTankMng, Logger.Level.Info, String.Format("ATG: SLD manifold status request - tank id {0}", item.Key));
                        }

                        item.Value.ReadyToSendManifBrokenRequest = false;
                    }

                    if (item.Value.ReadyToSendCsldCountersRequest)
                    {
                        if ((item.Value.Setup.TankEnabled && item.Value.Setup.AutoLeakTestType == eAutoLeakTestType.AUTO_LEAK_TEST_SLD))
                        {
                            notification = atg.Socket.Send(CsldCountersRequest(item.Key), 2000);
                            atg.Received(notification);

                            Logger.Log(Logger.MIdTankMng, Logger.Level.Info, String.Format("ATG: SLD counters request - tank id {0}", item.Key));
                        }

                        item.Value.ReadyToSendCsldCountersRequest = false;
                    }

                    // The test vend request and set need both TankEnabled and UsePumpData.
                    if (item.Value.ReadyToTestVendPosRequest)
                    {
                        if ((item.Value.Setup.TankEnabled && item.Value.Setup.UsePumpData))
                        {
                            notification = atg.Socket.Send(TestVendPosRequest(item.Key), 2000);
                            atg.Received(notification);

                            Logger.Log(Logger.MIdTankMng, Logger.Level.Info, String.Format("ATG: testvend par. request - tank id {0}", item.Key));

                        }

                        item.Value.ReadyToTestVendPosRequest = false;
                    }

                    if (item.Value.ReadyToSendTestVendPosSet)
                    {
                        if ((item.Value.Setup.TankEnabled && item.Value.Setup.UsePumpData))
                        {
                            notification = atg.Socket.Send(TestVendPosSet(item.Value.TestVendPos), 2000);
                            atg.Received(notification);
                        }

                        item.Value.ReadyToSendTestVendPosSet = false;
                    }

                    if (item.Value.ReadyToSendBookstockPosRequest)
                    {
                        // The bookstock POS request needs only TankEnabled, while the bookstock
                        // set below also needs UsePumpData.
                        if ((item.Value.Setup.TankEnabled))
                        {
                            notification = atg.Socket.Send(BookstockPosRequest(item.Key), 2000);
                            atg.Received(notification);

                            Logger.Log(Logger.MIdTankMng, Logger.Level.Info, String.Format("ATG: bookstock POS par. request - tank id {0}", item.Key));
                        }

                        item.Value.ReadyToSendBookstockPosRequest = false;
                    }

                    if (item.Value.ReadyToSendBookstockPosSet)
                    {
                        if ((item.Value.Setup.TankEnabled && item.Value.Setup.UsePumpData))
                        {
                            notification = atg.Socket.Send(BookstockSet(item.Value.BookstockPos), 2000);
                            atg.Received(notification);
                        }

                        item.Value.ReadyToSendBookstockPosSet = false;
                    }

                    if (item.Value.ReadyToSendCsldSegmentRequest)
                    {
                        if ((item.Value.Setup.TankEnabled && item.Value.Setup.AutoLeakTestType == eAutoLeakTestType.AUTO_LEAK_TEST_SLD))
                        {
                            notification = atg.Socket.Send(CsldSegmentsRequest(item.Key), 2000);
                            atg.Received(notification);

                            Logger.Log(Logger.MIdTankMng, Logger.Level.Info, String.Format("ATG: SLD segments request - tank id {0}", item.Key));
                        }

                        item.Value.ReadyToSendCsldSegmentRequest = false;
                    }

                    // When recirculation is not requested, the stored recirculation data is still
                    // stamped with this tank's id.
                    if (item.Value.ReadyToSendRecirculationDataRequest)
                    {
                        if ((item.Value.Setup.TankEnabled && item.Value.Setup.RecirculationEnabled))
                        {
                            notification = atg.Socket.Send(RecirculationDataRequest(item.Key), 2000);
                            atg.Received(notification);
                        }
                        else
                        {
                            item.Value.RecirculationData.TankId = item.Key;
                        }

                        item.Value.ReadyToSendRecirculationDataRequest = false;
                    }
                }
                //Acknowledge tank alarms
                atg.ActionManager.TanksAckUpdate(anyAckStatus);

            // The site map config keeps its flag on an error and is retried on the next pass.
            if (ReadyToSendSiteConfig)
            {
                bSent = true;

                notification = atg.Socket.Send(SiteMapConfig(), 2000);
                if (!notification.IsError())
                {
                    ReadyToSendSiteConfig = false;

                    atg.Received(notification);
                }
            }

            if (ReadyToSendDetectionRequest.Count > 0)
            {
                bSent = true;

                // Walks the list from the end, so RemoveAt(i) only shifts entries that have
                // already been visited. For example, with 3 entries it visits 2, 1 and 0, and
                // removing entry 2 leaves entries 0 and 1 where they were. Failed entries stay in
                // the list for the next pass.
                for (int i = ReadyToSendDetectionRequest.Count - 1; i >= 0; i--)
                {
                    notification = atg.Socket.Send(DiscoveryPnetRequest(ReadyToSendDetectionRequest[i]), 2000);
                    if (!notification.IsError())
                    {
                        atg.Received(notification);
                        ReadyToSendDetectionRequest.RemoveAt(i);
                    }
                }
            }

            // The dovnet detection request keeps its flag on an error and is retried on the next
            // pass.
            if (ReadyToSendDovnetDetectionRequest)
            {
                bSent = true;
                notification = atg.Socket.Send(DiscoveryDovnetRequest(), 2000);
                if (!notification.IsError())
                {
                    ReadyToSendDovnetDetectionRequest = false;

                    atg.Received(notification);
                }
            }

            if (ReadyToSendScheduledTests)
            {
                bSent = true;

                // timeNow is the current time in Unix seconds (UTC), compared against each test's
                // Time.
                DateTimeOffset tz = new DateTimeOffset(DateTime.Now);
                long timeNow = tz.ToUniversalTime().ToUnixTimeSeconds();

                foreach (ScheduledTestModel item in scheduledStaticTests)
                {
                    sScheduledLeakTestStart scheduledTestStart = atg.Mapper().Map<sScheduledLeakTestStart>(item);

                    // A nonzero Id creates the test, but only if its start is less than 120 s in
                    // the past. For example, with Time 1000, now 1100 sends it because 1120 >
                    // 1100, while now 1130 skips it. An Id of 0 sends a delete instead.
                    if (item.Id != 0)
                    {
                        if (item.Time + 120 > timeNow)
                        {
                            notification = atg.Socket.Send(CreateScheduledTest(scheduledTestStart), 2000);
                            if (!notification.IsError())
                            {
                                atg.Received(notification);
                            }
                        }
                    }
                    else
                    {
                        notification = atg.Socket.Send(DeleteScheduledTest(scheduledTestStart), 2000);
                        if (!notification.IsError())
                        {
                            atg.Received(notification);
                        }
                    }
                }

                // After the deletes, only entries with Id 0 and an active flag are removed.
                // Inactive zero-Id entries stay, and their delete is sent again the next time
                // scheduled tests are flagged.
                scheduledStaticTests.RemoveAll((el) => { return el.Id == 0 && el.Flags.Active == true; });

                // The LLD list follows the same create, delete and prune rules as the static list
                // above.
                foreach (ScheduledTestModel item in scheduledLldTests)
                {
                    sScheduledLeakTestStart scheduledTestStart = atg.Mapper().Map<sScheduledLeakTestStart>(item);

                    if (item.Id != 0)
                    {
                        if (item.Time + 120 > timeNow)
                        {
                            notification = atg.Socket.Send(CreateScheduledTest(scheduledTestStart), 2000);
                            if (!notification.IsError())
                            {
                                atg.Received(notification);
                            }
                        }
                    }
                    else
                    {
                        notification = atg.Socket.Send(DeleteScheduledTest(scheduledTestStart), 2000);
                        if (!notification.IsError())
                        {
                            atg.Received(notification);
                        }
                    }
                }

                scheduledLldTests.RemoveAll((el) => { return el.Id == 0 && el.Flags.Active == true; });

                // Cleared whatever the individual replies were, so failed creates or deletes are
                // not retried until the flag is set again.
                ReadyToSendScheduledTests = false;
            }

            if (ReadyToSendSpecialCommand)
            {
                ProbeCommand specCmd = null;

                // Under the lock, the first command at DATA_SERIAL_SENT is claimed by moving it to
                // REQUEST_SENT, so no later pass picks it again. Only one command is sent per
                // pass.
                lock (this)
                {
                    specCmd = probeCommands.Where(el => el.NotificationAckLevel == eProbeCommandNotificationAckLevel.DATA_SERIAL_SENT).FirstOrDefault();
                    if (specCmd != null)
                    {
                        specCmd.NotificationAckLevel = eProbeCommandNotificationAckLevel.REQUEST_SENT;
                    }
                }

                if (specCmd != null)
                {
                    notification = atg.Socket.Send(SpecialCommand(specCmd.Serial, specCmd.Command), 2000);
                    bSent = true;
                    atg.Received(notification);
                }

                // The flag stays set while commands are waiting. The first pass that finds none
                // clears it.
                if (specCmd == null)
                {
                    ReadyToSendSpecialCommand = false;
                }
            }

            // SpecialCommandTimeout is used as a stopwatch that paces answer polling. After Reset
            // and Stop its elapsed time stays 0, so this block is skipped until it is restarted.
            if (SpecialCommandTimeout.Elapsed.TotalMilliseconds > 2000)
            {
                ProbeCommand specCmd = null;

                lock (this)
                {
                    // Picks the first acknowledged command. One older than 60 s is marked
                    // DATA_READY, but its get-answer request is still sent this time.
                    specCmd = probeCommands.Where(el => el.NotificationAckLevel == eProbeCommandNotificationAckLevel.REQUEST_SENT_ACK).FirstOrDefault();
                    if (specCmd != null && ElapsedUnixSeconds(specCmd.CreatedOn) > 60)
                    {
                        specCmd.NotificationAckLevel = eProbeCommandNotificationAckLevel.DATA_READY;
                    }
                }

                if (specCmd != null)
                {
                    // Restarting the stopwatch makes the next poll wait another 2000 ms.
                    SpecialCommandTimeout.Restart();

                    notification = atg.Socket.Send(SpecialCommandGetAnswer(specCmd.Serial, specCmd.AtgToken), 2000);
                    bSent = true;
                    atg.Received(notification);
                }

                // With nothing left to poll, the stopwatch is zeroed and stopped, which switches
                // this block off.
                if (specCmd == null)
                {
                    SpecialCommandTimeout.Reset();
                    SpecialCommandTimeout.Stop();
                }
            }

            if (ReadyToSendOfflineRequest)
            {
                bSent = true;

                // Maps OfflineData, including the ProcessState set during startup in offline mode,
                // into the sOfflineData struct. The flag is kept on an error, so the request is
                // retried.
                sOfflineData of = atg.Mapper().Map<sOfflineData>(OfflineData);

                notification = atg.Socket.Send(OfflineProcessRequest(of), 2000);
                if (!notification.IsError())
                {
                    ReadyToSendOfflineRequest = false;

                    atg.Received(notification);
                }
            }

            // The CSLD data reset request keeps its flag on an error and is retried on the next
            // pass.
            if (ReadyToSendCsldDataResetRequest)
            {
                bSent = true;

                notification = atg.Socket.Send(CsldDataResetRequest(), 2000);
                if (!notification.IsError())
                {
                    ReadyToSendCsldDataResetRequest = false;

                    atg.Received(notification);
                }
            }

            // The feature set request is retried on every pass until it succeeds, and each failure
            // is logged.
            if (ReadyToSendControllerFeatureSetRequest)
            {
                bSent = true;

                notification = atg.Socket.Send(ControllerFeatureSetRequest(), 2000);
                if (!notification.IsError())
                {
                    ReadyToSendControllerFeatureSetRequest = false;

                    atg.Received(notification);
                }
                else
                {
                    Logger.Log(Logger.MIdTankMng, Logger.Level.Info, String.Format("Error sending feature set request"));
                }
            }

            // The set-time request is sent once: the flag is cleared whether or not the reply is
            // an error.
            if (ReadyToSendSetTime)
            {
                bSent = true;

                notification = atg.Socket.Send(SetTimeRequest(), 2000);
                atg.Received(notification);

                ReadyToSendSetTime = false;
            }
        }
    }
}
