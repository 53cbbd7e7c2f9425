/*
 * Pushes relay configuration, per-tank relay actions and the speaker output state to the ATG
 * through atg.Socket, and feeds each reply back into atg.Received. The flags work in two stages:
 * Initialize sets updateConfig and updateActions, Synchronize turns them into the ReadyToSend
 * flags at the start of each SendRequests call, and SendRequests clears each flag once it has
 * sent. The three Ack update methods mark the speaker for resending whenever an acknowledgement
 * state changes. Work, which AtgTask.Received calls on every receive, marks it again once
 * SpeakerDuration seconds have passed. Initialize must run before any Ack update or SendRequests,
 * because it creates the SpeakerTimeout stopwatch they restart.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Valdelio.AtgNotification;
using Valdelio.Dbsch;
using Valdelio.Models;
using Valdelio.Profiles;
using Valdelio.Helpers;
using Valdelio.Repositories;

namespace Valdelio.AtgManagers
{
    public class cActionManager
    {
        private AtgTask atg;

        /// <summary>
        /// Setting either flag makes the next SendRequests resend the relay configuration or the
        /// per-tank actions; Synchronize consumes them.
        /// </summary>
        public bool updateConfig { get; set; }
        public bool updateActions { get; set; }

        /// <summary>
        /// Pending-send flags that SendRequests consumes and clears; ReadyToSendSpeaker is also set
        /// by the Ack updates, by Work and by every config send.
        /// </summary>
        public bool ReadyToSendConfig { get; set; }
        public bool ReadyToSendActions { get; set; }
        public bool ReadyToSendSpeaker { get; set; }

        /// <summary>
        /// Speaker state sent last; Work only times the speaker out while this is true.
        /// </summary>
        private bool bLastSpeakerState = false;
        private Stopwatch SpeakerTimeout;
        /// <summary>
        /// Durations of 255 seconds or more switch the time check off, so the speaker stays on
        /// until the ack states change; a duration of zero forces the speaker off on every send.
        /// </summary>
        private bool IsContinuousDuration() { return SpeakerDuration >= 255; }

        /// <summary>
        /// Each starts at -1, so the first update with any other value triggers a speaker send; a
        /// state of 1 in any of the three turns the speaker on.
        /// </summary>
        private long lastTanksAck = -1;
        private long lastSensorsAck = -1;
        private long lastLldsAck = -1;
        /// <summary>
        /// Stays long.MaxValue until the first config send loads AlarmDuration; that value also
        /// counts as continuous, so Work does nothing before then.
        /// </summary>
        private long SpeakerDuration = long.MaxValue;

        public cActionManager(AtgTask atgTask)
        {
            atg = atgTask;
        }

        public void Initialize()
        {
            updateConfig = true;
            updateActions = true;
            SpeakerTimeout = new Stopwatch();
            SpeakerTimeout.Start();
        }

        /// <summary>
        /// Only a change of state marks the speaker for sending and restarts its timer, so repeated
        /// identical reports do not extend the alarm period.
        /// </summary>
        public void TanksAckUpdate(long ackState)
        {
            if (lastTanksAck != ackState)
            {
                ReadyToSendSpeaker = true;
                lastTanksAck = ackState;
                SpeakerTimeout.Restart();
            }
        }

        public void SensorsAckUpdate(long ackState)
        {
            if (lastSensorsAck != ackState)
            {
                ReadyToSendSpeaker = true;
                lastSensorsAck = ackState;
                SpeakerTimeout.Restart();
            }
        }

        /// <summary>
        /// Like the tank and sensor updates, this restarts the speaker timer when the ack state
        /// changes.
        /// </summary>
        public void LldsAckUpdate(long ackState)
        {
            if (lastLldsAck != ackState)
            {
                ReadyToSendSpeaker = true;
                lastLldsAck = ackState;
                SpeakerTimeout.Restart();
            }
        }

        /// <summary>
        /// Blocks on the async settings read through .Result; SendRequests uses the count in Take,
        /// so only the first N tanks by tank number get action setups.
        /// </summary>
        private int NumberOfTanks()
        {
            // Number Tanks
            var dbSettings = atg.ConfigRepository().GetSettingsAsync().Result;
            // Number tanks
            return (int)dbSettings.Site.NumberOfTanks;
        }

        /// <summary>
        /// Marks the speaker for sending when it is on, the duration is finite and non-zero, and
        /// more than SpeakerDuration seconds have passed since the last restart. SendRequests then
        /// sees the same elapsed time and switches it off. Example: with a duration of 30 and an
        /// ack change at t=0, Work sets the flag at t=31 and the next send turns the speaker off.
        /// </summary>
        public void Work()
        {
            if (bLastSpeakerState == true && SpeakerDuration != 0 && !IsContinuousDuration())
            {
                if (SpeakerTimeout.Elapsed.TotalSeconds > SpeakerDuration)
                {
                    ReadyToSendSpeaker = true;
                }
            }
        }

        public void Received(Notification notification)
        {
            if (notification != null)
            {
                notification.IsValid();
            }
        }

        /// <summary>
        /// Sends in a fixed order within one call: config, then tank actions, then speaker. The
        /// config block does not set bSent, but it always sets ReadyToSendSpeaker, so the speaker
        /// block in the same call still makes the result true.
        /// </summary>
        public bool SendRequests()
        {
            Synchronize();
            bool bSent = false;
            Notification response = Notification.Empty;


            // Read once here for the offline check and AlarmDuration; ListOfRelays and
            // ListOfRelayActions each read the settings again.
            var dbSettings = atg.ConfigRepository().GetSettingsAsync().Result;

            if (ReadyToSendConfig)
            {
                // Loading the duration and restarting the timer before sending the relay list
                // starts a fresh alarm period with each config send and forces a speaker send
                // below.
                SpeakerDuration = dbSettings.System.AlarmDuration;
                SpeakerTimeout.Restart();
                ReadyToSendSpeaker = true;

                response = atg.Socket.Send(ListOfRelays());
                atg.Received(response);
                ReadyToSendConfig = false;
            }

            // In offline mode pending actions are dropped, not deferred; they are only sent again
            // once updateActions is set anew.
            if (dbSettings.System.SldOfflineMode)
            {
                ReadyToSendActions = false;
            }

            if (ReadyToSendActions)
            {
                // Tanks are ordered by number and limited to the site's tank count, and one setup
                // notification is sent and its reply handled per tank. An empty table leaves bSent
                // false for this block.
                List<Tanks> lstTanks = atg.DbContext().Tanks.OrderBy(r => r.TankNumber).Take(NumberOfTanks()).ToList();
                foreach (var tank in lstTanks)
                {
                    bSent = true;
                    // Requires TankNumber to have a value, since .Value is read directly.
                    response = atg.Socket.Send(ListOfRelayActions((uint)tank.TankNumber.Value));
                    atg.Received(response);
                }

                ReadyToSendActions = false;
            }

            if (ReadyToSendSpeaker)
            {
                bSent = true;
                // The speaker is on when any of the three latest ack states equals 1.
                bLastSpeakerState = false;
                if (lastTanksAck == 1)
                {
                    bLastSpeakerState = true;
                }
                if (lastSensorsAck == 1)
                {
                    bLastSpeakerState = true;
                }
                if (lastLldsAck == 1)
                {
                    bLastSpeakerState = true;
                }

                // A zero duration, or a finite duration that has run out, forces the speaker off
                // and restarts the timer. Example: with a duration of 60 and 61 s elapsed, the
                // speaker is sent off even while an ack state is still 1. Continuous durations
                // skip the time check.
                if (SpeakerDuration == 0 || (!IsContinuousDuration() && SpeakerTimeout.Elapsed.TotalSeconds > SpeakerDuration))
                {
                    SpeakerTimeout.Restart();
                    bLastSpeakerState = false;
                }

                response = atg.Socket.Send(SpeakerAction(bLastSpeakerState));
                atg.Received(response);
                ReadyToSendSpeaker = false;
            }

            return bSent;
        }

        private void Synchronize()
        {
            if (updateConfig)
            {
                ReadyToSendConfig = true;
                updateConfig = false;
            }
            if (updateActions)
            {
                Logger.Log(eLogModule.MODULE_ID_APP, Logger.Level.Info, "Actions: prepare actions for atg");
                ReadyToSendActions = true;
                updateActions = false;
            }
        }

        /// <summary>
        /// Builds the relay setup for one tank. Relays linked to the tank take their trigger masks
        /// from the Relays table, and polarity, off-at-end and auto-reset come from the
        /// RelaysSettings row with the same number and location. Relays with no trigger are
        /// dropped, then relays beyond each location's count or on absent hardware are removed
        /// before mapping.
        /// </summary>
        private Notification ListOfRelayActions(uint tankId)
        {
            var dbSettings = atg.ConfigRepository().GetSettingsAsync().Result;

            DataContext dataContext = atg.DbContext();
            // TanksId is compared with the tank number that SendRequests passes in.
            List<Relays> lstRelays = dataContext.Relays.Where(r => r.TanksId == tankId).ToList();
            // All settings rows are loaded once and searched in memory for each relay.
            List<RelaysSettings> lstSettings = dataContext.RelaysSettings.ToList();

            sDeviceRelaysSetup oDataRelaySetup = new sDeviceRelaysSetup();
            oDataRelaySetup.Device = new sDeviceAddress();
            oDataRelaySetup.Device.Type = eClassIdentity.CLASS_TANK;
            oDataRelaySetup.Device.Address = tankId;

            cTankRelays tankRelays = new cTankRelays();
            if (tankRelays.Relays == null)
            {
                tankRelays.Relays = new List<TankRelayModel>();
            }

            foreach (var rel in lstRelays)
            {
                TankRelayModel relay = new TankRelayModel();
                relay.RelayNumber = rel.RelayNumber.GetValueOrDefault();
                relay.Location = rel.Location;
                relay.TriggerStatusEx = new EventIdentity(rel.TriggerStatus.GetValueOrDefault(), rel.TriggerStatus2.GetValueOrDefault(), rel.TriggerStatus3.GetValueOrDefault());
                // If several rows match, the first is used; with no match the relay keeps
                // TankRelayModel's defaults.
                var dbRelaysSettings = lstSettings.Where(r => r.RelayNumber == relay.RelayNumber && r.Location == relay.Location).FirstOrDefault();
                if (dbRelaysSettings != null)
                {
                    relay.OffAtEventEnd = dbRelaysSettings.OffAtEventEnd;
                    relay.InvertPolarity = dbRelaysSettings.InvertPolarity.GetValueOrDefault();
                    relay.AutoResetTime = dbRelaysSettings.AutoResetTime;
                }

                if (relay.TriggerStatusEx != DeviceConstants.DeviceTiggerStatusNone)
                {
                    tankRelays.Relays.Add(relay);
                    Logger.Log(eLogModule.MODULE_ID_APP, Logger.Level.Debug6, string.Format("Action1: send relay:{0} trig:{1} trig2:{2} trig3:{3} int:{4} loc:{5} pol:{6}", relay.RelayNumber, relay.TriggerStatusEx.EventMask1, relay.TriggerStatusEx.EventMask2, relay.TriggerStatusEx.EventMask3, relay.Location, relay.OffAtEventEnd, relay.InvertPolarity));
                }
            }
            // Per-location limits: internal OM3 allows relay numbers up to 4 and each internal PS
            // OM location up to 2, while external locations use the counts in the site settings.
            // Example: with ExternalRelays = 3, an EXTERNAL_OM3 relay numbered 4 is removed.
            tankRelays.Relays.RemoveAll(r => r.Location == VectorConstants.VECTOR_LOCATION_EXTERNAL_OM4 && r.RelayNumber > dbSettings.Site.ExternalOM4Relays);
            tankRelays.Relays.RemoveAll(r => r.Location == VectorConstants.VECTOR_LOCATION_EXTERNAL_OM4_AUX1 && r.RelayNumber > dbSettings.Site.ExternalOM4Relays2);
            tankRelays.Relays.RemoveAll(r => r.Location == VectorConstants.VECTOR_LOCATION_EXTERNAL_OM4_AUX2 && r.RelayNumber > dbSettings.Site.ExternalOM4Relays3);
            tankRelays.Relays.RemoveAll(r => r.Location == VectorConstants.VECTOR_LOCATION_INTERNAL_OM3 && r.RelayNumber > 4);
            tankRelays.Relays.RemoveAll(r => r.Location == VectorConstants.VECTOR_LOCATION_EXTERNAL_OM3 && r.RelayNumber > dbSettings.Site.ExternalRelays);
            tankRelays.Relays.RemoveAll(r => r.Location == VectorConstants.VECTOR_LOCATION_INTERNAL_PS1_OM && r.RelayNumber > 2);
            tankRelays.Relays.RemoveAll(r => r.Location == VectorConstants.VECTOR_LOCATION_INTERNAL_PS2_OM && r.RelayNumber > 2);
            // Locations whose hardware flag is off lose all their relays. ListOfRelays applies the
            // same limits and flags, so both messages cover the same relays.
            if (!HardwareConfig.IsPB1)
            {
                tankRelays.Relays.RemoveAll(r => r.Location == VectorConstants.VECTOR_LOCATION_EXTERNAL_OM4);
                tankRelays.Relays.RemoveAll(r => r.Location == VectorConstants.VECTOR_LOCATION_INTERNAL_PS1_OM);
            }
            if (!HardwareConfig.IsPB2)
            {
                tankRelays.Relays.RemoveAll(r => r.Location == VectorConstants.VECTOR_LOCATION_EXTERNAL_OM4_AUX1);
                tankRelays.Relays.RemoveAll(r => r.Location == VectorConstants.VECTOR_LOCATION_INTERNAL_PS2_OM);
            }
            if (!HardwareConfig.IsPNetEth) tankRelays.Relays.RemoveAll(r => r.Location == VectorConstants.VECTOR_LOCATION_EXTERNAL_OM4_AUX2);

            // The mapper turns the filtered cTankRelays into the relay array; the message
            // addresses a CLASS_TANK device whose address is the tank number.
            oDataRelaySetup.Relays = atg.Mapper().Map<sDeviceRelaySetup[]>(tankRelays);

            Logger.Log(eLogModule.MODULE_ID_APP, Logger.Level.Info, string.Format("Action: send relays of tank {0} to AtgLib - num:{1}", tankId, tankRelays.Relays.Count));

            Notification<sDeviceRelaysSetup> notification = new Notification<sDeviceRelaysSetup>(NotificationDispatchType.Post, eNotifierId.NID_DEVICE_RELAYS_SETUP, oDataRelaySetup);
            return notification;
        }

        /// <summary>
        /// Builds the site-wide relay settings message with no owning device. The array is sized
        /// for all settings rows but only rows that pass the location filters are filled. Example:
        /// 10 rows with 2 skipped give 10 slots, with the first 8 filled and the last 2 left null,
        /// and i ends at 8.
        /// </summary>
        private Notification ListOfRelays()
        {
            var dbSettings = atg.ConfigRepository().GetSettingsAsync().Result;

            DataContext dataContext = atg.DbContext();
            List<RelaysSettings> lstRelays = dataContext.RelaysSettings.ToList();

            sDeviceRelaysSetup oDataRelaySetup = new sDeviceRelaysSetup();
            oDataRelaySetup.Device = new sDeviceAddress();
            oDataRelaySetup.Device.Type = eClassIdentity.NO_OWNER;
            oDataRelaySetup.Device.Address = 0;
            Int64 nRelays = lstRelays.Count;
            oDataRelaySetup.Relays = new sDeviceRelaySetup[nRelays];
            int i = 0;
            foreach (var rel in lstRelays)
            {
                if (rel.Location == VectorConstants.VECTOR_LOCATION_INTERNAL_PS2_OM && (rel.RelayNumber > 2 || !HardwareConfig.IsPB2))
                    continue;
                if (rel.Location == VectorConstants.VECTOR_LOCATION_INTERNAL_PS1_OM && (rel.RelayNumber > 2 || !HardwareConfig.IsPB1))
                    continue;
                if (rel.Location == VectorConstants.VECTOR_LOCATION_INTERNAL_OM3 && rel.RelayNumber > 4)
                    continue;
                if (rel.Location == VectorConstants.VECTOR_LOCATION_EXTERNAL_OM3 && rel.RelayNumber > dbSettings.Site.ExternalRelays)
                    continue;
                if (rel.Location == VectorConstants.VECTOR_LOCATION_EXTERNAL_OM4 && (rel.RelayNumber > dbSettings.Site.ExternalOM4Relays || !HardwareConfig.IsPB1))
                    continue;
                if (rel.Location == VectorConstants.VECTOR_LOCATION_EXTERNAL_OM4_AUX1 && (rel.RelayNumber > dbSettings.Site.ExternalOM4Relays2 || !HardwareConfig.IsPB2))
                    continue;
                if (rel.Location == VectorConstants.VECTOR_LOCATION_EXTERNAL_OM4_AUX2 && (rel.RelayNumber > dbSettings.Site.ExternalOM4Relays3 || !HardwareConfig.IsPNetEth))
                    continue;

                oDataRelaySetup.Relays[i] = new sDeviceRelaySetup();
                // RelayNumberConverter combines location and per-location number into the number
                // sent. EventType stays EID_NONE here; triggers go out per tank through
                // ListOfRelayActions.
                oDataRelaySetup.Relays[i].RelayNumber = RelayNumberConverter.Convert(rel.Location, rel.RelayNumber);
                oDataRelaySetup.Relays[i].EventType = eEventId.EID_NONE;
                // SilenceEnable is the inverse of OffAtEventEnd.
                oDataRelaySetup.Relays[i].SilenceEnable = !rel.OffAtEventEnd;
                oDataRelaySetup.Relays[i].PolarityChange = (rel.InvertPolarity == true) ? eOutputPolarity.POLARITY_NEGATIVE : eOutputPolarity.POLARITY_POSITIVE;
                oDataRelaySetup.Relays[i].AutoResetTime = (uint)rel.AutoResetTime;
                i++;
            }

            Logger.Log(eLogModule.MODULE_ID_APP, Logger.Level.Info, string.Format("Relays: send {0} relays to AtgLib", i));

            Notification<sDeviceRelaysSetup> notification = new Notification<sDeviceRelaysSetup>(NotificationDispatchType.Post, eNotifierId.NID_RELAYS_SETUP, oDataRelaySetup);
            return notification;
        }

        /// <summary>
        /// Posts a physical state change, ON or OFF, for output address 5.
        /// </summary>
        private Notification SpeakerAction(bool bActivate)
        {
            sChangeState oChangeStatus = new sChangeState();
            oChangeStatus.Address = 5;
            oChangeStatus.State = bActivate ? eOutputState.OUTPUT_STATE_ON : eOutputState.OUTPUT_STATE_OFF;
            Logger.Log(eLogModule.MODULE_ID_APP, Logger.Level.Info, string.Format("Action: send speaker {0} to AtgLib", bActivate ? "on" : "off"));

            Notification<sChangeState> notification = new Notification<sChangeState>(NotificationDispatchType.Post, eNotifierId.NID_OUTPUT_CHANGE_PHYSICAL_STATE, oChangeStatus);
            return notification;
        }
    }
}
