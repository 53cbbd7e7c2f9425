/*
 * Builds the outgoing notifications that the tank manager hands to the ATG library for tank setup,
 * scheduling, leak tests, calibration, probe commands, discovery, line-leak and stock data. Each
 * method creates an AtgNotification.Notification with a dispatch type (Send or Post), a notifier
 * id and usually one payload, and returns it; none of them dispatches it. Payloads come either
 * from the arguments or from fields of the class such as controllerData, productLabels,
 * managerData, siteMapSetup, ScheduledOpenCloseSettings and csldDataResetConfiguration. Several
 * builders take lock(this) while constructing, and CsldSegmentsRequest also locks sldSegments.
 * ShiftStopRequest also sets LastShiftClosed.
 */
using System;
using System.Linq;
using Valdelio.AtgManagers;

namespace Valdelio.AtgManagers
{
    public partial class cTankManager
    {
        /// <summary>
        /// Sends NID_DESTROY_LOGICAL_TANK with the raw id as a UInt32 payload. The id is not
        /// checked against any known tank here, so any value is passed through unchanged.
        /// </summary>
        private AtgNotification.Notification DestroyTank(uint id)
        {
            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info, string.Format("ATG: destroy tank id:{0} in AtgLib", id));
            var ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Send, AtgNotification.eNotifierId.NID_DESTROY_LOGICAL_TANK, id);
            return ret;
        }

        /// <summary>
        /// Posts the tank's AlarmsSetup as it stands when this is called. The log reads
        /// tank.Setup.Id first, so a null tank or a null Setup throws before any notification is
        /// built.
        /// </summary>
        private AtgNotification.Notification CreateTankAlarms(cTank tank)
        {
            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info, string.Format("ATG: create tank id:{0} alarms in AtgLib", tank.Setup.Id));
            var ret = new AtgNotification.Notification<AtgNotification.sTankAlarmsSetup>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_TANK_ALARMS_SETUP, tank.AlarmsSetup);
            return ret;
        }

        /// <summary>
        /// Every Subscribe builder in this class posts the same notifier id, NID_REMOTE_SUBSCRIBE.
        /// They differ only in the Communication.Profile.E value, cast to uint, that names the data
        /// stream. This one uses Tank_data.
        /// </summary>
        private AtgNotification.Notification SubscribeTankData()
        {
            var ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_REMOTE_SUBSCRIBE, (uint)Communication.Profile.E.Tank_data);
            return ret;
        }

        /// <summary>
        /// Subscribes to probe command acknowledgements. Those acknowledgements are the answers to
        /// requests built by SpecialCommand and SpecialCommandGetAnswer.
        /// </summary>
        private AtgNotification.Notification SubscribeProbeCommandData()
        {
            var ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_REMOTE_SUBSCRIBE, (uint)Communication.Profile.E.Probe_command_ack);
            return ret;
        }

        private AtgNotification.Notification SubscribePumpStatus()
        {
            var ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_REMOTE_SUBSCRIBE, (uint)Communication.Profile.E.Pump_status);
            return ret;
        }

        private AtgNotification.Notification SubscribePumpTransaction()
        {
            var ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_REMOTE_SUBSCRIBE, (uint)Communication.Profile.E.Pump_tr);
            return ret;
        }

        private AtgNotification.Notification SubscribeCalibrationStrappingTable()
        {
            var ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_REMOTE_SUBSCRIBE, (uint)Communication.Profile.E.Strapping_table);
            return ret;
        }

        private AtgNotification.Notification SubscribeDiscoveryData()
        {
            var ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_REMOTE_SUBSCRIBE, (uint)Communication.Profile.E.Discovery_devices_list);
            return ret;
        }

        private AtgNotification.Notification SubscribeControllerData()
        {
            var ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_REMOTE_SUBSCRIBE, (uint)Communication.Profile.E.ValdelioController_data);
            return ret;
        }

        private AtgNotification.Notification SubscribeDipSwitchState()
        {
            var ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_REMOTE_SUBSCRIBE, (uint)Communication.Profile.E.Dip_Switch_State_Response);
            return ret;
        }

        /// <summary>
        /// Posts the controllerData field as it is at call time, under the
        /// NID_MAGLINK_CONTROLLER_SETUP id. ControllerDataRequest uses a different id with no
        /// payload.
        /// </summary>
        private AtgNotification.Notification MaglinkControllerData()
        {
            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info, "ATG: send controller data to AtgLib");
            var ret = new AtgNotification.Notification<AtgNotification.sValdelioControllerData>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_MAGLINK_CONTROLLER_SETUP, controllerData);
            return ret;
        }

        /// <summary>
        /// Builds the setup for one shift, identified by number, for the simple scheduler.
        /// </summary>
        private AtgNotification.Notification ShiftData(uint number, long time)
        {
            AtgNotification.sSimpleSchedulerShiftSetup p = new AtgNotification.sSimpleSchedulerShiftSetup();
            p.ShiftNumber = number;
            // A negative time is replaced by the fixed value 1441, and any other value is cast to
            // uint. For example, time -1 gives ShiftTime 1441 and time 360 gives 360.
            p.ShiftTime = time < 0 ? (uint)1441 : (uint)time;
            // The print flag is always false for shifts built here, whatever the caller wants.
            p.ShiftPrintFl = false;            
            var ret = new AtgNotification.Notification<AtgNotification.sSimpleSchedulerShiftSetup>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_SIMPLE_SCHEDULER_SHIFT_SETUP, p);
            return ret;
        }

        /// <summary>
        /// Unlike ShiftData, the end-of-day time is stored as a long with no substitution for
        /// negative values. The log line adds the local clock time, which shows when the request
        /// was built.
        /// </summary>
        private AtgNotification.Notification EodData(long time)
        {
            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info, "Send end day " + time.ToString() + " " + DateTime.Now.ToString());
            AtgNotification.sSimpleSchedulerSetup p = new AtgNotification.sSimpleSchedulerSetup();
            p.DailyTime = time;
            // The DataType marks this scheduler setup as end-of-day data. The notifier id alone
            // does not say which scheduled job the setup belongs to.
            p.DataType = (uint)Communication.Profile.ESimpleSchedulerData.Ssched_eod;
            var ret = new AtgNotification.Notification<AtgNotification.sSimpleSchedulerSetup>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_SIMPLE_SCHEDULER_SETUP, p);
            return ret;
        }

        /// <summary>
        /// Reads all four values from ScheduledOpenCloseSettings at the moment of the call.
        /// Settings changed later only reach the library if this is built and dispatched again.
        /// </summary>
        private AtgNotification.Notification OpenCloseData()
        {
            AtgNotification.sSimpleSchedulerOpenCloseSetup p = new AtgNotification.sSimpleSchedulerOpenCloseSetup();
            p.openTime = ScheduledOpenCloseSettings.OpenTime;
            p.closeTime = ScheduledOpenCloseSettings.CloseTime;
            p.daysOfWeek = ScheduledOpenCloseSettings.DaysOfWeek;
            p.siteOpen = ScheduledOpenCloseSettings.SiteOpen;
            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info, String.Format("ATG: send Scheduled Open/close site. Open {0} close {1}, days {2}, state {3}",
                p.openTime, p.closeTime, p.daysOfWeek , p.siteOpen ));
            var ret = new AtgNotification.Notification<AtgNotification.sSimpleSchedulerOpenCloseSetup>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_SIMPLE_SCHEDULER_OPEN_CLOSE_SETUP, p);
            return ret;
        }

        /// <summary>
        /// Carries only the current siteOpen flag, under NID_SITE_OPEN_CLOSE_REQUEST. OpenCloseData
        /// sends the full schedule under its own id.
        /// </summary>
        private AtgNotification.Notification OpenCloseRequest()
        {
            AtgNotification.sOpenCloseSite p = new AtgNotification.sOpenCloseSite();
            p.siteOpen = ScheduledOpenCloseSettings.SiteOpen;
            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info, 
                String.Format("ATG: send Open/close site {0}",p.siteOpen));
            var ret = new AtgNotification.Notification<AtgNotification.sOpenCloseSite>(AtgNotification.NotificationDispatchType.Post,
                AtgNotification.eNotifierId.NID_SITE_OPEN_CLOSE_REQUEST, p);
            return ret;
        }

        /// <summary>
        /// Uses the Send dispatch type, like the other setup data for the manager and tanks. The
        /// subscriptions and scheduler setups use Post.
        /// </summary>
        private AtgNotification.Notification ProductLabelsData()
        {
            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info, "ATG: send product labels to AtgLib");
            var ret = new AtgNotification.Notification<AtgNotification.sProductLabels>(AtgNotification.NotificationDispatchType.Send, AtgNotification.eNotifierId.NID_PRODUCT_LABELS_CREATE, productLabels);
            return ret;
        }

        private AtgNotification.Notification TankManagerData()
        {
            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info, "ATG: send tank manager data to AtgLib");
            var ret = new AtgNotification.Notification<AtgNotification.sManagerData>(AtgNotification.NotificationDispatchType.Send, AtgNotification.eNotifierId.NID_SETUP_TANK_MANAGER, managerData);
            return ret;
        }

        /// <summary>
        /// Sends tank.CorrTable under NID_TANK_CORRECTION_TABLE_DATA. A null tank throws in the log
        /// call, as it does in CreateTankAlarms.
        /// </summary>
        private AtgNotification.Notification TankStrappingTable(cTank tank)
        {
            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info, string.Format("ATG: set tank strapping table {0} in AtgLib", tank.Setup.Id));
            var ret = new AtgNotification.Notification<AtgNotification.sTankCorrectionTableSetup>(AtgNotification.NotificationDispatchType.Send, AtgNotification.eNotifierId.NID_TANK_CORRECTION_TABLE_DATA, tank.CorrTable);
            return ret;
        }

        /// <summary>
        /// Targets the tank by a device address of class CLASS_TANK whose Address is tankId.
        /// </summary>
        private AtgNotification.Notification StartLeakTest(uint tankId, int testType)
        {
            AtgNotification.sLeakTestStartRequest parameters = new AtgNotification.sLeakTestStartRequest();
            parameters.Device = new AtgNotification.sDeviceAddress();
            parameters.Device.Type = AtgNotification.eClassIdentity.CLASS_TANK;
            parameters.Device.Address = tankId;
            // Only testType 1 selects MT_LT. Every other value, including 0, 2 and negatives,
            // selects ST_LT.
            parameters.TestType = 1 == testType ? (uint)AtgNotification.ProfileTankDiagnostics.ELeakTestType.MT_LT : (uint)AtgNotification.ProfileTankDiagnostics.ELeakTestType.ST_LT;

            // The log shows TestType as the numeric uint code, not the enum name.
            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info,
                string.Format("ATG: start leak {0} at tank {1} in AtgLib", parameters.TestType, tankId));
            var ret = new AtgNotification.Notification<AtgNotification.sLeakTestStartRequest>(AtgNotification.NotificationDispatchType.Send, AtgNotification.eNotifierId.NID_RUN_LEAK_TEST, parameters);
            return ret;
        }

        /// <summary>
        /// Builds the same CLASS_TANK address shape that StartLeakTest uses. A stop for a given
        /// tankId therefore addresses the same device that a start with that id did.
        /// </summary>
        private AtgNotification.Notification StopLeakTest(uint tankId)
        {
            AtgNotification.sDeviceAddress parameters = new AtgNotification.sDeviceAddress();
            parameters.Type = AtgNotification.eClassIdentity.CLASS_TANK;
            parameters.Address = tankId;

            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info,
                string.Format("ATG: stop leak at tank {0} in AtgLib", tankId));
            var ret = new AtgNotification.Notification<AtgNotification.sDeviceAddress>(AtgNotification.NotificationDispatchType.Send, AtgNotification.eNotifierId.NID_STOP_LEAK_TEST, parameters);
            return ret;
        }

        /// <summary>
        /// Start and stop share NID_TANK_CALIBRATION_CTRL and differ only in RequestType. startType
        /// is cast to uint without checks. Under unchecked conversion, -1 becomes 4294967295. A
        /// startType of 0 builds a request identical to StopCalibration's.
        /// </summary>
        private AtgNotification.Notification StartCalibration(uint tankId, int startType)
        {
            AtgNotification.sTankCalibrationRequest parameters = new AtgNotification.sTankCalibrationRequest();
            parameters.TankId = tankId;
            parameters.RequestType = (uint)startType;

            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info,
                string.Format("ATG: start ({0}) calibration at tank {1} in AtgLib", startType, tankId));
            var ret = new AtgNotification.Notification<AtgNotification.sTankCalibrationRequest>(AtgNotification.NotificationDispatchType.Send, AtgNotification.eNotifierId.NID_TANK_CALIBRATION_CTRL, parameters);
            return ret;
        }

        private AtgNotification.Notification StopCalibration(uint tankId)
        {
            AtgNotification.sTankCalibrationRequest parameters = new AtgNotification.sTankCalibrationRequest();
            parameters.TankId = tankId;
            // RequestType 0 is what makes this request a stop rather than a start.
            parameters.RequestType = 0;

            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info,
                string.Format("ATG: stop calibration at tank {0} in AtgLib", tankId));
            var ret = new AtgNotification.Notification<AtgNotification.sTankCalibrationRequest>(AtgNotification.NotificationDispatchType.Send, AtgNotification.eNotifierId.NID_TANK_CALIBRATION_CTRL, parameters);
            return ret;
        }

        /// <summary>
        /// Posts a free-text command to a probe, using the TANK_PROBE_CMD_POST request type.
        /// SpecialCommandGetAnswer later fetches the answer with a token.
        /// </summary>
        private AtgNotification.Notification SpecialCommand(string serial, string text)
        {
            AtgNotification.sTankProbeCmdRequest parameters = new AtgNotification.sTankProbeCmdRequest();
            parameters.Type = AtgNotification.eTankProbeCmdType.TANK_PROBE_CMD_POST;
            // UInt32.Parse throws in three cases: ArgumentNullException for a null serial,
            // FormatException for non-digits such as "12a", and OverflowException above
            // 4294967295. Nothing here catches these exceptions.
            parameters.Address = UInt32.Parse(serial);
            parameters.Command = text;

            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info,
                string.Format("ATG: special command request {0} {1} ", parameters.Address, text));
            var ret = new AtgNotification.Notification<AtgNotification.sTankProbeCmdRequest>(AtgNotification.NotificationDispatchType.Send, AtgNotification.eNotifierId.NID_TANK_PROBE_CMD_REQUEST, parameters);
            return ret;
        }

        /// <summary>
        /// Fetches the answer to an earlier probe command. It uses the same notifier id as
        /// SpecialCommand, with the request type GET and a token instead of command text.
        /// </summary>
        private AtgNotification.Notification SpecialCommandGetAnswer(string serial, string token)
        {
            // A null or empty serial or token returns Notification.Empty instead of a request, so
            // callers must expect that value. A serial that is present but not numeric still
            // throws at the Parse below.
            if (String.IsNullOrEmpty(serial) || String.IsNullOrEmpty(token))
            {
                return AtgNotification.Notification.Empty;
            }

            AtgNotification.sTankProbeCmdRequest parameters = new AtgNotification.sTankProbeCmdRequest();
            parameters.Type = AtgNotification.eTankProbeCmdType.TANK_PROBE_CMD_GET;
            parameters.Address = UInt32.Parse(serial);
            parameters.Token = token;

            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info,
                string.Format("ATG: special command get answer {0}", parameters.Address));
            var ret = new AtgNotification.Notification<AtgNotification.sTankProbeCmdRequest>(AtgNotification.NotificationDispatchType.Send, AtgNotification.eNotifierId.NID_TANK_PROBE_CMD_REQUEST, parameters);
            return ret;
        }

        /// <summary>
        /// Ends the current shift with a payload-free notification.
        /// </summary>
        private AtgNotification.Notification ShiftStopRequest()
        {
            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info, "ATG: shift end request");
            // LastShiftClosed is stamped when the request is built, not when it is dispatched or
            // acknowledged. Building without dispatching still moves the timestamp.
            LastShiftClosed = DateTime.Now;
            var ret = new AtgNotification.Notification(AtgNotification.NotificationDispatchType.Send, AtgNotification.eNotifierId.NID_SHIFT_END_REQUEST);
            return ret;
        }

        /// <summary>
        /// Posts the siteMapSetup field as it is at call time, under NID_CREATE_SITE_MAP.
        /// </summary>
        private AtgNotification.Notification SiteMapConfig()
        {
            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info, "ATG: send site map");
            var ret = new AtgNotification.Notification<AtgNotification.sSiteMapSetup>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_CREATE_SITE_MAP, siteMapSetup);
            return ret;
        }

        /// <summary>
        /// Passes serverRequested through unchanged as the UInt32 payload of the discovery list
        /// request.
        /// </summary>
        private AtgNotification.Notification DiscoveryDataRequest(uint serverRequested)
        {
            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info, string.Format("ATG: request discovery list s:{0}", serverRequested));

            var ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Send, AtgNotification.eNotifierId.NID_AUTODISCOVERY_LIST_REQUEST, serverRequested);
            return ret;
        }

        /// <summary>
        /// Logs all five parts of the Pnet module address, then sends the whole address as the
        /// payload.
        /// </summary>
        private AtgNotification.Notification DiscoveryPnetRequest(AtgNotification.sPnetModuleAddress detectionPnetRequestAddress)
        {
            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info, string.Format("ATG: request Pnet discovery of devices s:{0} mt:{1} ma:{2} p:{3} s:{4}", detectionPnetRequestAddress.DeviceServer, detectionPnetRequestAddress.ModType, detectionPnetRequestAddress.ModAddr, detectionPnetRequestAddress.PosAddr, detectionPnetRequestAddress.SubAddr));
            AtgNotification.Notification<AtgNotification.sPnetModuleAddress> ret;

            // lock(this) takes the same monitor used by the other locked builders and by any other
            // code locking this instance. It is held only while the notification is constructed.
            lock (this)
            {
                ret = new AtgNotification.Notification<AtgNotification.sPnetModuleAddress>(AtgNotification.NotificationDispatchType.Send, AtgNotification.eNotifierId.NID_AUTODISCOVERY_REQUEST, detectionPnetRequestAddress);
            }
            return ret;
        }

        /// <summary>
        /// Sends the csldDataResetConfiguration field as a UInt32 payload. The log reads that field
        /// before the lock is taken, and the payload reads it inside the lock.
        /// </summary>
        private AtgNotification.Notification CsldDataResetRequest()
        {
            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info, $"ATG: CSld data reset, tank={csldDataResetConfiguration}");

            AtgNotification.Notification<UInt32> ret;

            lock (this)
            {
                ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Send, AtgNotification.eNotifierId.NID_SLD_DATA_RESET, csldDataResetConfiguration);
            }
            return ret;
        }

        /// <summary>
        /// Sends the tank number as the payload of a test-vend position request. The answer arrives
        /// through the Test_vend subscription.
        /// </summary>
        private AtgNotification.Notification TestVendPosRequest(uint tankNumber)
        {
            AtgNotification.Notification<UInt32> ret;
            lock (this)
            {
                ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Send, AtgNotification.eNotifierId.NID_TANK_TESTVEND_P_REQUEST, tankNumber);
            }
            return ret;
        }

        /// <summary>
        /// Sends the caller's test-vend structure as given, without inspecting it.
        /// </summary>
        private AtgNotification.Notification TestVendPosSet(AtgNotification.sTestVendPos testvend)
        {
            AtgNotification.Notification<AtgNotification.sTestVendPos> ret;
            lock (this)
            {
                ret = new AtgNotification.Notification<AtgNotification.sTestVendPos>(AtgNotification.NotificationDispatchType.Send, AtgNotification.eNotifierId.NID_TANK_TESTVEND_P_SET, testvend);
                
            }
            return ret;
        }

        /// <summary>
        /// Requests the bookstock position for one tank number. The answer arrives through the
        /// Bookstock subscription.
        /// </summary>
        private AtgNotification.Notification BookstockPosRequest(uint tankNumber)
        {
            AtgNotification.Notification<UInt32> ret;
            lock (this)
            {
                ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Send, AtgNotification.eNotifierId.NID_TANK_BOOKSTOCK_POS_REQUEST, tankNumber);
            }
            return ret;
        }

        /// <summary>
        /// Sends the caller's bookstock structure under NID_TANK_DELIVERY_SET_BOOKSTOCK, without
        /// inspecting it.
        /// </summary>
        private AtgNotification.Notification BookstockSet(AtgNotification.sDeliveryTankBookstock bookstock)
        {
            AtgNotification.Notification<AtgNotification.sDeliveryTankBookstock> ret;
            lock (this)
            {
                ret = new AtgNotification.Notification<AtgNotification.sDeliveryTankBookstock>(AtgNotification.NotificationDispatchType.Send, AtgNotification.eNotifierId.NID_TANK_DELIVERY_SET_BOOKSTOCK, bookstock);
            }
            return ret;
        }

        /// <summary>
        /// Collects the line-leak segment ids that belong to one tank into a request. For example,
        /// if sldSegments holds segments 3 and 7 for tank 2, the request for tank 2 has
        /// NumberOfItems 2 and Segments {3, 7}.
        /// </summary>
        private AtgNotification.Notification CsldSegmentsRequest(uint tankNumber)
        {
            AtgNotification.Notification<AtgNotification.sSldSegmentListRequest> ret;
            AtgNotification.sSldSegmentListRequest req = new AtgNotification.sSldSegmentListRequest();
            // The request carries the tank id as a UInt16, while the filter below compares each
            // segment against the full uint tankNumber.
            req.TankId = (UInt16)tankNumber;

            // Locking sldSegments keeps the list stable while the lazy query below is enumerated.
            // The query is enumerated three times: by Count, by the log's Count and by the
            // foreach. Because all three run inside the lock, they see the same items and the
            // index never passes the array's length.
            lock (sldSegments)
            {
                var segments = sldSegments.Where(x => x.TankId == tankNumber);
                // The second Where condition repeats the first, so this count is simply the number
                // of matching segments. If no segment matches, the request has zero items and an
                // empty array, and it is still built and posted.
                req.NumberOfItems = (UInt16)(segments.Count(x => x.TankId == tankNumber));
                req.Segments = new UInt16[req.NumberOfItems];
                Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info, $"CsldSegmentsRequest tank:{tankNumber}, segcount:{segments.Count()}");
                int i = 0;
                foreach(var s in segments)
                {
                    req.Segments[i++] = (UInt16)s.SegmentId;
                }
            }

            // This lock is separate from the one on sldSegments and is taken only after that one
            // is released.
            lock (this)
            {
                ret = new AtgNotification.Notification<AtgNotification.sSldSegmentListRequest>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_SLD_TEST_SEGMENTS_REQUEST, req);
            }
            return ret;
        }

        /// <summary>
        /// Posts a counters request for one tank. The results arrive through the SldCounters
        /// subscription.
        /// </summary>
        private AtgNotification.Notification CsldCountersRequest(uint tankNumber)
        {
            AtgNotification.Notification<UInt32> ret;
            lock (this)
            {
                ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_SLD_COUNTERS_REQUEST, tankNumber);
            }
            return ret;
        }

        /// <summary>
        /// Takes no argument and sends the detectionDovnetRequestAddress field, read inside
        /// lock(this).
        /// </summary>
        private AtgNotification.Notification DiscoveryDovnetRequest()
        {
            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info, "ATG: request Dovnet discovery of devices");

            AtgNotification.Notification<UInt32> ret;

            lock (this)
            {
                ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Send, AtgNotification.eNotifierId.NID_DOVNET_DISCOVERY_REQUEST, detectionDovnetRequestAddress);
            }
            return ret;
        }

        /// <summary>
        /// Posts a recirculation data request for one tank. The data arrives through the
        /// Recirculation subscription.
        /// </summary>
        private AtgNotification.Notification RecirculationDataRequest(uint tankNumber)
        {
            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info, $"ATG: request tank:{tankNumber} recirculation");
            AtgNotification.Notification<UInt32> ret;
            lock (this)
            {
                ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_TANK_RECIRCULATION_DATA_REQUEST, tankNumber);

            }
            return ret;
        }

        /// <summary>
        /// Uses the payload-free Notification constructor. The controller data it asks for comes
        /// back through the ValdelioController_data subscription.
        /// </summary>
        private AtgNotification.Notification ControllerDataRequest()
        {
            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info, "ATG: request controller data");
            var ret = new AtgNotification.Notification(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_MAGLINK_CONTROLLER_DATA_REQUEST);
            return ret;
        }

        /// <summary>
        /// The mask is passed through unchanged and logged in hex; for example, 255 is logged as
        /// 0xFF. The answer arrives through the Dip_Switch_State_Response subscription.
        /// </summary>
        private AtgNotification.Notification DipSwitchStateRequest(uint mask)
        {
            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info, $"ATG: request dip switch state mask: 0x{mask:X}");
            AtgNotification.Notification<UInt32> ret;
            lock (this)
            {
            ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_DIP_SWITCH_STATE_REQUEST, mask);
        }
            return ret;
        }

        /// <summary>
        /// Posts the whole scheduled test, including its leak-test parameters and time, under
        /// NID_SCHEDULER_LEAK_TEST_SETUP.
        /// </summary>
        private AtgNotification.Notification CreateScheduledTest(Valdelio.AtgNotification.sScheduledLeakTestStart testStart)
        {
            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info, $"ATG: create scheduled static test {testStart.LeakTestParameters.Device.Address}-{testStart.Time}");
            var ret = new AtgNotification.Notification<AtgNotification.sScheduledLeakTestStart>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_SCHEDULER_LEAK_TEST_SETUP, testStart);
            return ret;
        }
        /// <summary>
        /// Only the device address of testStart goes into the delete notification. The scheduled
        /// entry is therefore identified by device alone, and Time appears only in the log.
        /// </summary>
        private AtgNotification.Notification DeleteScheduledTest(Valdelio.AtgNotification.sScheduledLeakTestStart testStart)
        {
            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info, $"ATG: delete scheduled static test {testStart.LeakTestParameters.Device.Address}-{testStart.Time}");
            var ret = new AtgNotification.Notification<AtgNotification.sDeviceAddress>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_SCHEDULER_LEAK_TEST_DELETE, testStart.LeakTestParameters.Device);
            return ret;
        }

        /// <summary>
        /// Sends the caller's offline data unchanged under NID_OFFLINE_PROCESS_REQUEST.
        /// </summary>
        private AtgNotification.Notification OfflineProcessRequest(AtgNotification.sOfflineData offlineData)
        {
            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info, "ATG: request Offline processing");
            AtgNotification.Notification<AtgNotification.sOfflineData> ret = new AtgNotification.Notification<AtgNotification.sOfflineData>(AtgNotification.NotificationDispatchType.Send, AtgNotification.eNotifierId.NID_OFFLINE_PROCESS_REQUEST, offlineData);
            return ret;
        }

        /// <summary>
        /// Wraps the controllerFeatureSetData field in an sFeatureFileContent and sends it under
        /// NID_CONTROLLER_FEATURE_SET. The log line calls this operation a license update.
        /// </summary>
        private AtgNotification.Notification ControllerFeatureSetRequest()
        {
            AtgNotification.sFeatureFileContent fileContent=new AtgNotification.sFeatureFileContent();
            fileContent.FileContent = controllerFeatureSetData;            
            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info, "ATG: update license");
            AtgNotification.Notification<Valdelio.AtgNotification.sFeatureFileContent> ret = new AtgNotification.Notification<AtgNotification.sFeatureFileContent>(AtgNotification.NotificationDispatchType.Send, AtgNotification.eNotifierId.NID_CONTROLLER_FEATURE_SET, fileContent );
            return ret;
        }


        /// <summary>
        /// Subscribes to offline processing results, which are produced in answer to
        /// OfflineProcessRequest.
        /// </summary>
        private AtgNotification.Notification SubscribeOfflineProcessData()
        {
            var ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_REMOTE_SUBSCRIBE, (uint)Communication.Profile.E.Offline_Process_Data);
            return ret;
        }

        private AtgNotification.Notification SubscribeSldLeakTestData()
        {
            var ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_REMOTE_SUBSCRIBE, (uint)Communication.Profile.E.Sscp_test_result);
            return ret;
        }

        private AtgNotification.Notification SubscribeManifoldBrokenData()
        {
            var ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_REMOTE_SUBSCRIBE, (uint)Communication.Profile.E.Manifold_Broken_Data);
            return ret;
        }

        /// <summary>
        /// Subscribes to segment lists and counters. These subscriptions pair with
        /// CsldSegmentsRequest and CsldCountersRequest.
        /// </summary>
        private AtgNotification.Notification SubscribeSldSegmentsData()
        {
            var ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_REMOTE_SUBSCRIBE, (uint)Communication.Profile.E.SldSegmentList);
            return ret;
        }

        private AtgNotification.Notification SubscribeSldCountersData()
        {
            var ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_REMOTE_SUBSCRIBE, (uint)Communication.Profile.E.SldCounters);
            return ret;
        }

        private AtgNotification.Notification SubscribePosCommands()
        {
            var ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_REMOTE_SUBSCRIBE, (uint)Communication.Profile.E.Pos_command);
            return ret;
        }
        
        private AtgNotification.Notification SubscribeTestVendData()
        {
            var ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_REMOTE_SUBSCRIBE, (uint)Communication.Profile.E.Test_vend);
            return ret;
        }

        private AtgNotification.Notification SubscribeBookstockData()
        {
            var ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_REMOTE_SUBSCRIBE, (uint)Communication.Profile.E.Bookstock);
            return ret;
        }

        private AtgNotification.Notification SubscribeRecirculationData()
        {
            var ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_REMOTE_SUBSCRIBE, (uint)Communication.Profile.E.Recirculation);
            return ret;
        }
        private AtgNotification.Notification SubscribeDiagnostic()
        {
            var ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_REMOTE_SUBSCRIBE, (uint)Communication.Profile.E.Diagnostic);
            return ret;
        }
        /// <summary>
        /// Of all the Subscribe builders in this class, this is the only one that writes a log
        /// line.
        /// </summary>
        private AtgNotification.Notification SubscribeStockEodData()
        {
            Logger.Log((uint)Messages.MessageType.MT_JOB, Logger.Level.Info, "Subscribe to Inventory eod");
            var ret = new AtgNotification.Notification<UInt32>(AtgNotification.NotificationDispatchType.Post, AtgNotification.eNotifierId.NID_REMOTE_SUBSCRIBE, (uint)Communication.Profile.E.Inventory_eod);
            return ret;
        }
    }

}
