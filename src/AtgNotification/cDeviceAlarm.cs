/*
 * Keeps one device's alarm bits as an EventIdentity together with an acknowledgement state and the
 * time of the last change. Here AckStatus becomes 0 on reset or when disabled, 1 when new alarm
 * bits are set, and 2 after SetAckStatus.
 */
using Valdelio.Models;
using Valdelio.Profiles;

namespace Valdelio.AtgNotification
{
    public class cDeviceAlarm : DeviceAlarmChangeModel
    {
        public void SetAlarmStatus(EventIdentity alarmStatus, long ackStatus, long timestamp)
        {
            AlarmStatusEx = alarmStatus;
            AckStatus = ackStatus;
            MeasuredOn = timestamp;
        }

        /// <summary>
        /// Merges into the status only the bits of state selected by mask, and returns true when
        /// the status changed, recording which bits rose and fell. Example: with bit A set, mask
        /// A|B and state B, the result is B, with LastSetEx B and LastClearEx A.
        /// </summary>
        public bool UpdateAlarmStatus(EventIdentity state, EventIdentity mask, long timestamp)
        {
            // A not-valid status is only marked not-initialized, and the update is skipped.
            if (AlarmStatusEx == DeviceConstants.DeviceStatusNotValid) // invalid
            {
                AlarmStatusEx |= DeviceConstants.DeviceStatusNotInitialized;
                return false;
            }
            AlarmStatusEx &= ~DeviceConstants.DeviceStatusNotInitialized;
            var lastAlarmStatusEx = new EventIdentity(AlarmStatusEx);

            AlarmStatusEx &= ~mask;
            AlarmStatusEx |= (state & mask);
            // Disabled replaces all other bits and clears the acknowledgement.
            if ((AlarmStatusEx & DeviceConstants.DeviceStatusDisabled) == DeviceConstants.DeviceStatusDisabled)
            {
                AckStatus = 0; // reset any previous alarm
                AlarmStatusEx = DeviceConstants.DeviceStatusDisabled;
            }

            bool bRet = false;
            if (AlarmStatusEx != lastAlarmStatusEx)
            {
                MeasuredOn = timestamp;
                LastSetEx = AlarmStatusEx & ~lastAlarmStatusEx;
                LastClearEx = lastAlarmStatusEx & ~AlarmStatusEx;
                if (LastSetEx != DeviceConstants.DeviceStatusOK)
                {
                    if ((AlarmStatusEx & DeviceConstants.DeviceStatusDisabled) == DeviceConstants.DeviceStatusOK)
                    {
                        AckStatus = 1;
                    }
                }

                bRet = true;
            }
            else
            {
                LastSetEx = DeviceConstants.DeviceStatusOK;
                LastClearEx = DeviceConstants.DeviceStatusOK;
            }
            if (AlarmStatusEx == DeviceConstants.DeviceStatusOK)
            {
                AckStatus = 0; // reset any previous alarm
            }

            return bRet;
        }

        /// <summary>
        /// Returns true only when an alarm in state 1 is acknowledged. In every case AckStatus
        /// becomes 2 and the set and clear bits are reset.
        /// </summary>
        public bool SetAckStatus(long timestamp)
        {
            long status = AckStatus;

            AckStatus = 2; // ack
            LastSetEx = DeviceConstants.DeviceStatusOK;
            LastClearEx = DeviceConstants.DeviceStatusOK;

            if (status == 1)
            {
                MeasuredOn = timestamp;
                return true;
            }

            return false;
        }
    }
}
