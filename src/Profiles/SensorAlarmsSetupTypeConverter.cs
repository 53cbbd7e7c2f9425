/*
 * Builds the alarm-threshold setup for one sensor from its database row, as an AutoMapper type
 * converter. The stored type code is translated through SensorConstants and the two stored channel
 * thresholds are copied. Type-specific rules then rescale or replace those thresholds. A
 * destination passed in is filled in place; otherwise a new one is made.
 */
using AutoMapper;
using Valdelio.AtgNotification;
using Valdelio.Dbsch;
using System;
using System.Collections.Generic;

namespace Valdelio.Profiles
{
    public class SensorAlarmsSetupTypeConverter : ITypeConverter<Sensors, sSensorAlarmsSetup>
    {
        public sSensorAlarmsSetup Convert(Sensors dbSensor, sSensorAlarmsSetup sensorAlarms, ResolutionContext context)
        {
            if(sensorAlarms == null)
            {
                sensorAlarms = new sSensorAlarmsSetup();
            }

            sensorAlarms.SensorId = (uint)dbSensor.SensorNumber;
            // A null SensorType is read as 0 here, but the lifted comparisons below are all false
            // for null, so such a row keeps its raw thresholds.
            sensorAlarms.SensorType = SensorConstants.MapFromMaglinkSensorType(dbSensor.SensorType.GetValueOrDefault());

            // Null thresholds are read as 0.
            sensorAlarms.Threshold1 = dbSensor.ChannelAThreshold.GetValueOrDefault();
            sensorAlarms.Threshold2 = dbSensor.ChannelBThreshold.GetValueOrDefault();

            if(dbSensor.SensorType ==  SensorConstants.SensorWireless ||
               dbSensor.SensorType == SensorConstants.SensorWirelessNoWater)
            {
                // Wireless thresholds are stored at ten times their value, so a stored 25 becomes
                // 2.5.
                sensorAlarms.Threshold1 = sensorAlarms.Threshold1 / 10.0;
                sensorAlarms.Threshold2 = sensorAlarms.Threshold2 / 10.0;
            }

            if (dbSensor.SensorType == SensorConstants.SensorWiredNonDiscriminating)
            {
                sensorAlarms.Threshold1 = 1;
                sensorAlarms.Threshold2 = 0;
            }
            if (dbSensor.SensorType == SensorConstants.SensorWiredDiscriminating)
            {
                sensorAlarms.Threshold1 = 1;
                sensorAlarms.Threshold2 = 1.9;
            }
            // This tests codes 4 through 22 by numeric order, so code 23 keeps its stored
            // thresholds; Threshold3 is written only in this branch.
            if (dbSensor.SensorType >= SensorConstants.SensorOpwDiscriminatingDispenserSump  &&
                dbSensor.SensorType <= SensorConstants.SensorOpwVlldType2)
            {
                sensorAlarms.Threshold1 = 1;
                sensorAlarms.Threshold2 = 1;
                sensorAlarms.Threshold3 = 1;
            }

            return sensorAlarms;
        }
    }
}
