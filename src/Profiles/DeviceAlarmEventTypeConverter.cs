/*
 * Turns an alarm record into a DeviceAlarmEventModel. The device class goes through
 * DeviceConstants.MapToMaglinkDeviceType, and the event id is translated into a status by the
 * constants class matching that device class. Begin and end times are scaled down by 1000. A
 * passed-in destination is filled in place.
 */
using System;
using Valdelio.Models;
using AutoMapper;
using Valdelio.AtgNotification;

namespace Valdelio.Profiles {
    public class DeviceAlarmEventTypeConverter : ITypeConverter<sAlarmData, DeviceAlarmEventModel> {
        public DeviceAlarmEventModel Convert(sAlarmData alarmData, DeviceAlarmEventModel alarmEvent, ResolutionContext context) {
            if (alarmEvent == null) {
                alarmEvent = new DeviceAlarmEventModel();
            }

            // destination
            alarmEvent.DeviceType = DeviceConstants.MapToMaglinkDeviceType(alarmData.Event.m_Event.Device.Type);
            alarmEvent.DeviceNumber = alarmData.Event.m_Event.Device.Address;
            // Status starts as OK and is replaced only for tank, sensor and line devices, so a
            // pump or site alarm, for example, keeps DeviceStatusOK.
            alarmEvent.DeviceStatusEx = DeviceConstants.DeviceStatusOK;
            if (alarmData.Event.m_Event.Device.Type == eClassIdentity.CLASS_TANK) {
                alarmEvent.DeviceStatusEx = TankConstants.MapToMaglinkAlarm((eEventId)alarmData.Event.m_Event.Id);
            } else if (alarmData.Event.m_Event.Device.Type == eClassIdentity.CLASS_SENSOR) {
                alarmEvent.DeviceStatusEx = SensorConstants.MapToMaglinkAlarm((eEventId)alarmData.Event.m_Event.Id);
            } else if (alarmData.Event.m_Event.Device.Type == eClassIdentity.CLASS_LINE) {
                alarmEvent.DeviceStatusEx = LldConstants.MapToMaglinkAlarm((eEventId)alarmData.Event.m_Event.Id);
            }

            // Integer division drops the remainder, so a User value of 12345 gives 12.
            alarmEvent.InitialTime = alarmData.BeginTime.User / 1000;
            // FinalTime is taken from EndTime only once the alarm is inactive (ended); an alarm
            // still on gives 0, which the managers read as not ended.
            alarmEvent.FinalTime = (alarmData.State == eEventState.EVENT_INACTIVE) ? alarmData.EndTime.User / 1000L : 0;
            alarmEvent.Overstep = alarmData.Overstep;

            return alarmEvent;
        }
    }
}
