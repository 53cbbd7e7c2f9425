/*
 * Acknowledges a tank's alarm and moves every tank's alarm state back to a baseline, saving each
 * change with SaveTankAlarmToDb and refreshing LastStatusTime. TankAlarmAckAndDb stamps the
 * acknowledgement in UTC Unix seconds; only when that changes the state does it save the tank and
 * set ReadyToSendAlarmAcknowledge. PutTanksAlarmAcknowledgeInNormalStateAsync snapshots the tank
 * numbers, then updates each tank whose alarm state differs from its expected state.
 */
using Valdelio.AtgNotification;
using Valdelio.Dbsch;
using Valdelio.Models;
using Microsoft.EntityFrameworkCore;
using static Valdelio.AtgNotification.Notification;
using static Valdelio.Profiles.DeviceConstants;
using Valdelio.Profiles;
using System.Linq;

namespace Valdelio.AtgManagers
{
    public partial class cTankManager
    {
        //------------------------------------------------------------------------------------------------------------
        #region Methods
        
        private async Task TankAlarmAckAndDb(long tankNumber)
        {
                        bool changed = Tank((uint)(tankNumber)).TankAlarm.SetAckStatus(new DateTimeOffset(DateTime.Now).ToUniversalTime().ToUnixTimeSeconds());
            Logger.Log(Logger.WriteTo.Screen_AtgConfig, Logger.Level.Info,
                $"ATG: Alarm ACK for tank {tankNumber}, state {(changed ? "" : "not ")}changed");

            // Saving and flagging only on change keeps a repeated acknowledgement from rewriting
            // the database or being sent again.
            if (changed )
            {
                await SaveTankAlarmToDb(tankNumber);
                Tank((uint)(tankNumber)).ReadyToSendAlarmAcknowledge = true;
            }

            LastStatusTime = DateTime.Now;
        }

        #region Tank Alarms

        private async Task PutTanksAlarmAcknowledgeInNormalStateAsync()
        {
            // We can't block GetAlarmAcknowledge query from PC to update client alarm state
            List<uint> TankNumbers = new List<uint>();
            // Tank numbers are copied under the lock so the awaited saves below run without
            // holding it.
            lock (this)
                foreach (var item in tanks)
                    TankNumbers.Add(item.Key);

            SettingsModel settings = atg.ConfigRepository().GetSettingsAsync().Result;

            foreach (uint TankNumber in TankNumbers)
            {
                cDeviceAlarm DeviceStatus = Tank(TankNumber).TankAlarm;

                // The expected state is OK for an enabled tank while SLD offline mode is off,
                // otherwise disabled.
                EventIdentity AlarmStatus = new EventIdentity(Tank(TankNumber).Setup.TankEnabled && !settings.System.SldOfflineMode ? DeviceStatusOK : DeviceStatusDisabled);

                if (DeviceStatus.AlarmStatusEx != AlarmStatus)
                {
                    // Keeps only the bits that are set in the current status but not in the
                    // expected one; for example, current 0b0110 and expected 0b0010 leave 0b0100.
                    AlarmStatus = ~AlarmStatus & DeviceStatus.AlarmStatusEx;
                    DeviceStatus.UpdateAlarmStatus(DeviceStatusOK, AlarmStatus, new DateTimeOffset(DateTime.Now).ToUniversalTime().ToUnixTimeSeconds());
                    await SaveTankAlarmToDb(TankNumber);
                    LastStatusTime = DateTime.Now;
                }
            }
        }

        #endregion Tank Alarms

        #endregion Methods
    }
}
