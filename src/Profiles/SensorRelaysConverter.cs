/*
 * Converts the relay settings of sensor, Lld and tank relay collections into arrays of
 * sDeviceRelaySetup for AutoMapper. The three converters follow one pattern. Each takes the
 * source's single-event relay list and sizes a new array to it unless one is supplied. It then
 * fills one entry per relay, mapping the trigger status through a type-specific constants class.
 * Each converter turns a relay's location and relay number into a single relay number through
 * RelayNumberConverter, which adds a location-dependent offset.
 */
using AutoMapper;
using Valdelio.AtgManagers;
using Valdelio.AtgNotification;
using Valdelio.Models;
using System;
using System.Text;

namespace Valdelio.Profiles
{
    public class SensorRelaysConverter : ITypeConverter<cSensorRelays, sDeviceRelaySetup[]>
    {
        /// <summary>
        /// AutoMapper passes any existing destination array as relays, and a null one is replaced
        /// by an array sized to the relay count. Entries are written from index zero in list order.
        /// </summary>
        public sDeviceRelaySetup[] Convert(cSensorRelays sensorRelays, sDeviceRelaySetup[] relays, ResolutionContext context)
        {
            var relayModels = sensorRelays.RelaysSingleEvent();
            var count = relayModels.Count;
            if (relays == null)
                relays = new sDeviceRelaySetup[count];

            var i = 0;
            foreach (SensorRelayModel model in relayModels)
            {
                relays[i] = new sDeviceRelaySetup();
                // Location and relay number are folded into one number; for example, location 1
                // with relay 2 gives 38.
                relays[i].RelayNumber = RelayNumberConverter.Convert(model.Location, model.RelayNumber);
                relays[i].EventType = SensorConstants.MapFromMaglinkAlarm(model.TriggerStatusEx);
                // SilenceEnable is the inverse of OffAtEventEnd, so a relay set to turn off at
                // event end gets false.
                relays[i].SilenceEnable = !model.OffAtEventEnd;
                // Inverted polarity selects a normally closed output, otherwise normally open.
                relays[i].PolarityChange = model.InvertPolarity ? eOutputPolarity.eOPNormallyClosed : eOutputPolarity.eOPNormalyOpen;
                relays[i].AutoResetTime = (uint)model.AutoResetTime;
                i++;
            }
            return relays;
        }
    }
    /// <summary>
    /// Same steps as SensorRelaysConverter, but the event type is mapped through LldConstants.
    /// </summary>
    public class LldRelaysConverter : ITypeConverter<cLldRelays, sDeviceRelaySetup[]>
    {
        public sDeviceRelaySetup[] Convert(cLldRelays lldRelays, sDeviceRelaySetup[] relays, ResolutionContext context)
        {
            var relayModels = lldRelays.RelaysSingleEvent();
            var count = relayModels.Count;
            if (relays == null)
                relays = new sDeviceRelaySetup[count];

            var i = 0;
            foreach (LldRelayModel model in relayModels)
            {
                relays[i] = new sDeviceRelaySetup();
                relays[i].RelayNumber = RelayNumberConverter.Convert(model.Location, model.RelayNumber);
                relays[i].EventType = LldConstants.MapFromMaglinkAlarm(model.TriggerStatusEx);
                relays[i].SilenceEnable = !model.OffAtEventEnd;
                relays[i].PolarityChange = model.InvertPolarity ? eOutputPolarity.eOPNormallyClosed : eOutputPolarity.eOPNormalyOpen;
                relays[i].AutoResetTime = (uint)model.AutoResetTime;
                i++;
            }
            return relays;
        }
    }
    /// <summary>
    /// Same steps again, with the event type mapped through TankConstants.
    /// </summary>
    public class TankRelaysConverter : ITypeConverter<cTankRelays, sDeviceRelaySetup[]>
    {
        public sDeviceRelaySetup[] Convert(cTankRelays tankRelays, sDeviceRelaySetup[] relays, ResolutionContext context)
        {
            var relayModels = tankRelays.RelaysSingleEvent();
            var count = relayModels.Count;
            if (relays == null)
                relays = new sDeviceRelaySetup[count];

            var i = 0;
            foreach (TankRelayModel model in relayModels)
            {
                relays[i] = new sDeviceRelaySetup();
                relays[i].RelayNumber = RelayNumberConverter.Convert(model.Location, model.RelayNumber);
                relays[i].EventType = TankConstants.MapFromMaglinkAlarm(model.TriggerStatusEx);
                relays[i].SilenceEnable = !model.OffAtEventEnd;
                relays[i].PolarityChange = model.InvertPolarity ? eOutputPolarity.eOPNormallyClosed : eOutputPolarity.eOPNormalyOpen;
                relays[i].AutoResetTime = (uint)model.AutoResetTime;
                i++;
            }
            return relays;
        }
    }
    public static class RelayNumberConverter
    {
        /// <summary>
        /// Adds a fixed offset, chosen by location, to the relay number. For example, location 2
        /// with relay 3 gives 59, and location 11 with relay 3 gives 55.
        /// </summary>
        public static uint Convert(long location, long relayNumber)
        {
            switch (location)
            {
                case 1:
                    return (uint)(relayNumber + 36);
                case 2:
                    return (uint)(relayNumber + 56);
                case 3:
                    return (uint)(relayNumber + 76);
                case 5:
                    return (uint)(relayNumber + 4);
                case 11:
                    return (uint)(relayNumber + 52);
                case 12:
                    return (uint)(relayNumber + 72);
                // Locations without a case, such as 0 or 4, keep the relay number unchanged.
                default:
                    return (uint)relayNumber;
            }
        }
    }
}
