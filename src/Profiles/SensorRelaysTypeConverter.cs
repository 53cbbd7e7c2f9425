/*
 * Turns the relay rows attached to a sensor record into relay models, with trigger statuses
 * normalized for the sensor's type, as an AutoMapper type converter. The three stored trigger
 * parts of each relay form one EventIdentity. Relays whose trigger equals SensorStatusOK are
 * dropped, and the rest are appended to the destination's list, which is created if it is missing.
 */
using AutoMapper;
using Valdelio.AtgManagers;
using Valdelio.Dbsch;
using Valdelio.Models;
using System;
using System.Collections.Generic;

namespace Valdelio.Profiles
{
    public class SensorRelaysTypeConverter : ITypeConverter<Sensors, cSensorRelays>
    {
        public cSensorRelays Convert(Sensors dbSensor, cSensorRelays sensorRelays, ResolutionContext context)
        {
            if(sensorRelays == null)
            {
                sensorRelays =  new cSensorRelays();
            }

            // An existing list is appended to, not cleared, so mapping into a destination that
            // already holds relays adds to them.
            if(sensorRelays.Relays == null)
            {
                sensorRelays.Relays = new List<SensorRelayModel>();
            }

            // With no relay rows, the result still carries a non-null list, which may be empty.
            if (dbSensor.Relays == null)
            {
                return sensorRelays;
            }
            
            foreach (Relays relay in dbSensor.Relays)
            {
                SensorRelayModel sensorRelay = new SensorRelayModel();

                sensorRelay.RelayNumber = relay.RelayNumber.GetValueOrDefault();
                sensorRelay.Location = relay.Location;
                // Null trigger parts are read as 0.
                sensorRelay.TriggerStatusEx = new EventIdentity(
                    relay.TriggerStatus.GetValueOrDefault(),
                    relay.TriggerStatus2.GetValueOrDefault(),
                    relay.TriggerStatus3.GetValueOrDefault());

                // The type rules below work like AdjustAtgAlarm but at the status level. Wired
                // non-discriminating triggers become Active. Wired discriminating and two-channel
                // wireless triggers keep ProductHigh or WaterHigh and turn anything else into
                // ProductHigh. One-channel wireless triggers always become ProductHigh. Other
                // types, and a null type, keep the stored trigger.
                if(sensorRelay.TriggerStatusEx != SensorConstants.SensorStatusOK)
                {
                    if (dbSensor.SensorType == SensorConstants.SensorWiredNonDiscriminating)
                    {
                        sensorRelay.TriggerStatusEx = SensorConstants.SensorStatusActive;
                    }
                    else
                    if (dbSensor.SensorType == SensorConstants.SensorWiredDiscriminating)
                    {
                        if (sensorRelay.TriggerStatusEx != SensorConstants.SensorStatusProductHigh &&
                            sensorRelay.TriggerStatusEx != SensorConstants.SensorStatusWaterHigh)
                        {
                            sensorRelay.TriggerStatusEx = SensorConstants.SensorStatusProductHigh;
                        }
                    }
                    else
                    if (dbSensor.SensorType == SensorConstants.SensorWirelessNoWater)
                    {
                        sensorRelay.TriggerStatusEx = SensorConstants.SensorStatusProductHigh;
                    }
                    else
                    if (dbSensor.SensorType == SensorConstants.SensorWireless)
                    {
                        if (sensorRelay.TriggerStatusEx != SensorConstants.SensorStatusProductHigh &&
                            sensorRelay.TriggerStatusEx != SensorConstants.SensorStatusWaterHigh)
                        {
                            sensorRelay.TriggerStatusEx = SensorConstants.SensorStatusProductHigh;
                        }
                    }                    

                    sensorRelays.Relays.Add(sensorRelay);
                }
            }

            return sensorRelays;
        }
    }
}
