/*
 * Defines the stored numeric sensor-type codes and the EventIdentity values used as sensor
 * statuses, and converts both ways between them and the eSensorType and eEventId enums of the
 * notification layer. MapFromMaglinkSensorType, SensorNumberOfChannels and the status constants
 * feed the type converters that build alarm, relay, measurement and setup data. MapToMaglinkAlarm
 * and MapFromMaglinkAlarm translate between events and statuses, and AdjustAtgAlarm then narrows
 * an event by sensor type. All members are static, and the methods share nothing but these
 * constants.
 */
using Valdelio.AtgNotification;
using Valdelio.Models;

namespace Valdelio.Profiles
{
    public class SensorConstants
    {
        /// <summary>
        /// These four sensor statuses are the same identities as the matching device statuses, so
        /// sensor and device alarms compare equal on them.
        /// </summary>
        public static readonly EventIdentity SensorStatusOK = DeviceConstants.DeviceStatusOK;
        public static readonly EventIdentity SensorStatusWaterHigh = DeviceConstants.DeviceStatusWaterHigh;
        public static readonly EventIdentity SensorStatusProductHigh = DeviceConstants.DeviceStatusProductHigh;
        public static readonly EventIdentity SensorStatusBadData = DeviceConstants.DeviceStatusBadData;

        /// <summary>
        /// Each sensor-only status sets one distinct bit in the first component, from 0x2000 up to
        /// 0x040000, so the statuses can be combined and tested with the bitwise operators that
        /// SensorDataTypeConverter uses on status flags.
        /// </summary>
        public static readonly EventIdentity SensorStatusActive = new(0x2000, 0, 0);
        public static readonly EventIdentity SensorStatusWireOpen = new(0x4000, 0, 0);
        public static readonly EventIdentity SensorStatusWireShort = new(0x8000, 0, 0);
        public static readonly EventIdentity SensorStatusLiquidWarning = new(0x010000, 0, 0);
        public static readonly EventIdentity SensorStatusLiquidHigh = new(0x020000, 0, 0);
        public static readonly EventIdentity SensorStatusHydrocarbonVapor = new(0x040000, 0, 0);

        /// <summary>
        /// These are the type codes as stored in a sensor row's SensorType, running 0 to 23 without
        /// gaps. SensorAlarmsSetupTypeConverter tests the range 4 to 22 numerically, so renumbering
        /// them changes which sensors it matches.
        /// </summary>
        public const long SensorWiredNonDiscriminating = 0L;
        public const long SensorWiredDiscriminating = 1L;
        public const long SensorWireless = 2L;
        public const long SensorWirelessNoWater = 3L;
        public const long SensorOpwDiscriminatingDispenserSump = 4L;
        public const long SensorOpwDiscriminatingStpSump = 5L;
        public const long SensorOpwDiscriminatingInterstitial = 6L;
        public const long SensorOpwhydrocarbonLiquidWater6Ft = 7L;
        public const long SensorOpwhydrocarbonLiquidWater15Ft = 8L;
        public const long SensorOpwhydrocarbonLiquidWater20Ft = 9L;
        public const long SensorOpwhydrocarbonLiquidWaterInterstitial = 10L;
        public const long SensorOpwFloatSwitchSmallPlasticInterstitial = 11L;
        public const long SensorOpwFloatSwitchLargePlasticInterstitial = 12L;
        public const long SensorOpwLiquidOnlyFloatBrass = 13L;
        public const long SensorOpwDualFloatNonDiscriminatingDispenserSump = 14L;
        public const long SensorOpwDualFloatNonDiscriminatingStpSump = 15L;
        public const long SensorOpwDualFloatBrineContainmentSump = 16L;
        public const long SensorOpwDualFloatBrineFiberglassTanks = 17L;
        public const long SensorOpwHydrocarbonVapor = 18L;
        public const long SensorOpwGenericFloatNormOpen = 19L;
        public const long SensorOpwGenericFloatNormClosed = 20L;
        public const long SensorOpwVlldType1 = 21L;
        public const long SensorOpwVlldType2 = 22L;
        public const long SensorOpwTemperatureSingle = 23L;

        /// <summary>
        /// These are base positions for wired inputs, not type codes. SensorSetupDataTypeConverter
        /// adds a 1-based channel position to one of these minus 1, so position 1 maps to address 9
        /// for an internal sensor or 49 for an external one.
        /// </summary>
        public const long SensorInputInternalPosition = 9L;
        public const long SensorInputExternalPosition = 49L;

        /// <summary>
        /// Translates a stored type code into the notification enum. Each of the 24 codes from 0 to
        /// 23 has its own case, and MapToValdelioSensorType reverses every one of them.
        /// </summary>
        public static eSensorType MapFromMaglinkSensorType(long sensorType)
        {
            switch(sensorType)
            {
                case SensorWiredNonDiscriminating:
                    return eSensorType.SENSOR_PG_WIRED_NON_DISCRIMINATING;

                case SensorWiredDiscriminating:
                    return eSensorType.SENSOR_PG_WIRED_DISCRIMINATING;

                case SensorWireless:
                    return eSensorType.SENSOR_PG_WIRELLES_2_CHANNEL;

                case SensorWirelessNoWater:
                    return eSensorType.SENSOR_PG_WIRELLES_1_CHANNEL;

                case SensorOpwDiscriminatingDispenserSump: return eSensorType.SENSOR_OPW_DISCRIMINATING_DISPENSER_SUMP;
                case SensorOpwDiscriminatingStpSump: return eSensorType.SENSOR_OPW_DISCRIMINATING_STP_SUMP;
                case SensorOpwDiscriminatingInterstitial: return
                    eSensorType.SENSOR_OPW_DISCRIMINATING_INTERSTITIAL;

                case SensorOpwhydrocarbonLiquidWater6Ft:
                    return eSensorType.SENSOR_OPW_HYDROCARBON_LIQUID_WATER_6FT;

                case SensorOpwhydrocarbonLiquidWater15Ft:
                    return eSensorType.SENSOR_OPW_HYDROCARBON_LIQUID_WATER_15FT;

                case SensorOpwhydrocarbonLiquidWater20Ft:
                    return eSensorType.SENSOR_OPW_HYDROCARBON_LIQUID_WATER_20FT;

                case SensorOpwhydrocarbonLiquidWaterInterstitial:
                    return eSensorType.SENSOR_OPW_HYDROCARBON_LIQUID_WATER_INTERSTITIAL;

                case SensorOpwFloatSwitchSmallPlasticInterstitial:
                    return eSensorType.SENSOR_OPW_FLOAT_SWITCH_SMALL_PLASTIC_INTERSTITIAL;

                case SensorOpwFloatSwitchLargePlasticInterstitial:
                    return eSensorType.SENSOR_OPW_FLOAT_SWITCH_LARGE_PLASTIC_INTERSTITIAL;

                case SensorOpwLiquidOnlyFloatBrass:
                    return eSensorType.SENSOR_OPW_LIQUID_ONLY_FLOAT_BRASS;

                case SensorOpwDualFloatNonDiscriminatingDispenserSump:
                    return eSensorType.SENSOR_OPW_DUAL_FLOAT_NON_DISCRIMINATING_DISPENSER_SUMP;

                case SensorOpwDualFloatNonDiscriminatingStpSump:
                    return eSensorType.SENSOR_OPW_DUAL_FLOAT_NON_DISCRIMINATING_STP_SUMP;

                case SensorOpwDualFloatBrineContainmentSump:
                    return eSensorType.SENSOR_OPW_DUAL_FLOAT_BRINE_CONTAINMENT_SUMP;

                case SensorOpwDualFloatBrineFiberglassTanks:
                    return eSensorType.SENSOR_OPW_DUAL_FLOAT_BRINE_FIBERGLASS_TANKS;

                case SensorOpwHydrocarbonVapor:
                    return eSensorType.SENSOR_OPW_HYDROCARBON_VAPOR;

                case SensorOpwGenericFloatNormOpen:
                    return eSensorType.SENSOR_OPW_GENERIC_FLOAT_NORM_OPEN;

                case SensorOpwGenericFloatNormClosed:
                    return eSensorType.SENSOR_OPW_GENERIC_FLOAT_NORM_CLOSED;

                case SensorOpwVlldType1:
                    return eSensorType.SENSOR_OPW_VLLD_TYPE1;

                case SensorOpwVlldType2:
                    return eSensorType.SENSOR_OPW_VLLD_TYPE2;

                case SensorOpwTemperatureSingle:
                    return eSensorType.SENSOR_OPW_TEMPERATURE_SINGLE;
            }

            // Any code outside 0 to 23 becomes SENSOR_NONE.
            return eSensorType.SENSOR_NONE;
        }

        /// <summary>
        /// This is the inverse of MapFromMaglinkSensorType: for each of the 24 listed types, a code
        /// passed through both methods comes back unchanged.
        /// </summary>
        public static long MapToValdelioSensorType(eSensorType sensorType)
        {
            switch(sensorType)
            {
                case eSensorType.SENSOR_PG_WIRED_NON_DISCRIMINATING:
                    return SensorWiredNonDiscriminating;

                case eSensorType.SENSOR_PG_WIRED_DISCRIMINATING:
                    return SensorWiredDiscriminating;

                case eSensorType.SENSOR_PG_WIRELLES_2_CHANNEL:
                    return SensorWireless;

                case eSensorType.SENSOR_PG_WIRELLES_1_CHANNEL:
                    return SensorWirelessNoWater;

                case eSensorType.SENSOR_OPW_DISCRIMINATING_DISPENSER_SUMP: return SensorOpwDiscriminatingDispenserSump;
                case eSensorType.SENSOR_OPW_DISCRIMINATING_STP_SUMP: return SensorOpwDiscriminatingStpSump;
                case eSensorType.SENSOR_OPW_DISCRIMINATING_INTERSTITIAL: return SensorOpwDiscriminatingInterstitial;

                case eSensorType.SENSOR_OPW_HYDROCARBON_LIQUID_WATER_6FT:
                    return SensorOpwhydrocarbonLiquidWater6Ft;

                case eSensorType.SENSOR_OPW_HYDROCARBON_LIQUID_WATER_15FT:
                    return SensorOpwhydrocarbonLiquidWater15Ft;

                case eSensorType.SENSOR_OPW_HYDROCARBON_LIQUID_WATER_20FT:
                    return SensorOpwhydrocarbonLiquidWater20Ft;

                case eSensorType.SENSOR_OPW_HYDROCARBON_LIQUID_WATER_INTERSTITIAL:
                    return SensorOpwhydrocarbonLiquidWaterInterstitial;

                case eSensorType.SENSOR_OPW_FLOAT_SWITCH_SMALL_PLASTIC_INTERSTITIAL:
                    return SensorOpwFloatSwitchSmallPlasticInterstitial;

                case eSensorType.SENSOR_OPW_FLOAT_SWITCH_LARGE_PLASTIC_INTERSTITIAL:
                    return SensorOpwFloatSwitchLargePlasticInterstitial;

                case eSensorType.SENSOR_OPW_LIQUID_ONLY_FLOAT_BRASS:
                    return SensorOpwLiquidOnlyFloatBrass;

                case eSensorType.SENSOR_OPW_DUAL_FLOAT_NON_DISCRIMINATING_DISPENSER_SUMP:
                    return SensorOpwDualFloatNonDiscriminatingDispenserSump;

                case eSensorType.SENSOR_OPW_DUAL_FLOAT_NON_DISCRIMINATING_STP_SUMP:
                    return SensorOpwDualFloatNonDiscriminatingStpSump;

                case eSensorType.SENSOR_OPW_DUAL_FLOAT_BRINE_CONTAINMENT_SUMP:
                    return SensorOpwDualFloatBrineContainmentSump;

                case eSensorType.SENSOR_OPW_DUAL_FLOAT_BRINE_FIBERGLASS_TANKS:
                    return SensorOpwDualFloatBrineFiberglassTanks;

                case eSensorType.SENSOR_OPW_HYDROCARBON_VAPOR:
                    return SensorOpwHydrocarbonVapor;

                case eSensorType.SENSOR_OPW_GENERIC_FLOAT_NORM_OPEN:
                    return SensorOpwGenericFloatNormOpen;

                case eSensorType.SENSOR_OPW_GENERIC_FLOAT_NORM_CLOSED:
                    return SensorOpwGenericFloatNormClosed;

                case eSensorType.SENSOR_OPW_VLLD_TYPE1:
                    return SensorOpwVlldType1;

                case eSensorType.SENSOR_OPW_VLLD_TYPE2:
                    return SensorOpwVlldType2;

                case eSensorType.SENSOR_OPW_TEMPERATURE_SINGLE:
                    return SensorOpwTemperatureSingle;
            }

            // An unmatched enum value, SENSOR_NONE included, comes back as 0, which is the same
            // code as SensorWiredNonDiscriminating.
            return 0;
        }

        /// <summary>
        /// Maps a notification event to the sensor or device status identity used for alarms. Some
        /// events share a status: EID_HIGH_SENSOR_LEVEL and EID_SENSOR_GENERIC both give
        /// SensorStatusActive, and EID_SENSOR_LIQUID_WARNING and EID_SENSOR_LOW_LIQUID both give
        /// SensorStatusLiquidWarning.
        /// </summary>
        public static EventIdentity MapToMaglinkAlarm(eEventId eventId)
        {
            switch(eventId)
            {
                case eEventId.EID_HIGH_SENSOR_LEVEL:
                    return SensorConstants.SensorStatusActive;

                case eEventId.EID_SENSOR_HIGH_PRODUCT:
                    return SensorConstants.SensorStatusProductHigh;

                case eEventId.EID_SENSOR_HIGH_WATER:
                    return SensorConstants.SensorStatusWaterHigh;

                // Probe-level events map to device statuses rather than to sensor statuses.
                case eEventId.EID_PROBE_FAILURE:
                    return DeviceConstants.DeviceStatusNoLink;

                case eEventId.EID_PROBE_READ_ERROR:
                    return DeviceConstants.DeviceStatusBadData;

                case eEventId.EID_PROBE_DISABLED:
                    return DeviceConstants.DeviceStatusDisabled;

                case eEventId.EID_SENSOR_OPEN:
                    return SensorConstants.SensorStatusWireOpen;

                case eEventId.EID_SENSOR_SHORT:
                    return SensorConstants.SensorStatusWireShort;

                case eEventId.EID_SENSOR_GENERIC:
                    return SensorConstants.SensorStatusActive;

                case eEventId.EID_SENSOR_LIQUID_WARNING:
                    return SensorConstants.SensorStatusLiquidWarning;

                case eEventId.EID_SENSOR_LOW_LIQUID:
                    return SensorConstants.SensorStatusLiquidWarning;

                case eEventId.EID_SENSOR_HIGH_LIQUID:
                    return SensorConstants.SensorStatusLiquidHigh;

                case eEventId.EID_SENSOR_HYDROCARBON:
                    return SensorConstants.SensorStatusHydrocarbonVapor;
            }

            // Any event without a case, EID_NONE included, maps to SensorStatusOK.
            return SensorConstants.SensorStatusOK;
        }

        /// <summary>
        /// Reverses MapToMaglinkAlarm by comparing the trigger with each known status in turn and
        /// returning the event of the first match. A shared status yields only one event:
        /// SensorStatusActive gives EID_SENSOR_GENERIC and SensorStatusLiquidWarning gives
        /// EID_SENSOR_LIQUID_WARNING. AdjustAtgAlarm can then turn the liquid warning into
        /// EID_SENSOR_LOW_LIQUID for brine sensors.
        /// </summary>
        public static eEventId MapFromMaglinkAlarm(EventIdentity trigger)
        {
            EventIdentity triggerInt = trigger;

            // An OK status means that there is no event.
            if (triggerInt == SensorConstants.SensorStatusOK)
            {
                return eEventId.EID_NONE;
            }

            if (triggerInt == SensorConstants.SensorStatusProductHigh)
            {
                return eEventId.EID_SENSOR_HIGH_PRODUCT;
            }

            if (triggerInt == SensorConstants.SensorStatusWaterHigh)
            {
                return eEventId.EID_SENSOR_HIGH_WATER;
            }

            // Device statuses are checked here as well, because MapToMaglinkAlarm maps probe
            // events to them.
            if (triggerInt == DeviceConstants.DeviceStatusNoLink)
            {
                return eEventId.EID_PROBE_FAILURE;
            }

            if (triggerInt == DeviceConstants.DeviceStatusBadData)
            {
                return eEventId.EID_PROBE_READ_ERROR;
            }

            if (triggerInt == DeviceConstants.DeviceStatusDisabled)
            {
                return eEventId.EID_PROBE_DISABLED;
            }

            if (triggerInt == SensorConstants.SensorStatusWireOpen)
            {
                return eEventId.EID_SENSOR_OPEN;
            }

            if (triggerInt == SensorConstants.SensorStatusWireShort)
            {
                return eEventId.EID_SENSOR_SHORT;
            }

            if (triggerInt == SensorConstants.SensorStatusActive)
            {
                return eEventId.EID_SENSOR_GENERIC;
            }

            if (triggerInt == SensorConstants.SensorStatusLiquidWarning)
            {
                return eEventId.EID_SENSOR_LIQUID_WARNING;
            }

            if (triggerInt == SensorConstants.SensorStatusLiquidHigh)
            {
                return eEventId.EID_SENSOR_HIGH_LIQUID;
            }

            if (triggerInt == SensorConstants.SensorStatusHydrocarbonVapor)
            {
                return eEventId.EID_SENSOR_HYDROCARBON;
            }

            // A status that matches none of the known identities also yields EID_NONE, so a caller
            // cannot tell it apart from OK.
            return eEventId.EID_NONE;
        }

        /// <summary>
        /// Narrows a mapped event according to the sensor type, applying the checks in order and
        /// returning at the first one that applies. For example, EID_SENSOR_HIGH_WATER on a wired
        /// non-discriminating sensor becomes EID_HIGH_SENSOR_LEVEL, and EID_SENSOR_OPEN on a
        /// two-channel wireless sensor becomes EID_SENSOR_HIGH_PRODUCT, while EID_SENSOR_HIGH_WATER
        /// on that same sensor is kept. SensorRelaysTypeConverter applies similar rules to relay
        /// trigger statuses.
        /// </summary>
        public static eEventId AdjustAtgAlarm(eEventId trigger, eSensorType sensorType)
        {
            // EID_NONE returns first, so the per-type rules below never turn the absence of an
            // event into an alarm.
            if(trigger == eEventId.EID_NONE)
            {
                return trigger;
            }

            // Only the two brine dual-float types turn a liquid warning into
            // EID_SENSOR_LOW_LIQUID. For every other type, the warning falls through to the checks
            // below.
            if(trigger == eEventId.EID_SENSOR_LIQUID_WARNING)
            {
                if (sensorType == eSensorType.SENSOR_OPW_DUAL_FLOAT_BRINE_CONTAINMENT_SUMP ||
                    sensorType == eSensorType.SENSOR_OPW_DUAL_FLOAT_BRINE_FIBERGLASS_TANKS)
                {
                    return eEventId.EID_SENSOR_LOW_LIQUID;
                }
            }

            // Any event on a wired non-discriminating sensor becomes the generic high-level event,
            // whatever the event was.
            if (sensorType == eSensorType.SENSOR_PG_WIRED_NON_DISCRIMINATING)
            {
                return eEventId.EID_HIGH_SENSOR_LEVEL;
            }
            
            // For wired discriminating sensors, and for two-channel wireless sensors below, only
            // high water survives and any other event becomes high product.
            if (sensorType == eSensorType.SENSOR_PG_WIRED_DISCRIMINATING)
            {
                if (trigger != eEventId.EID_SENSOR_HIGH_WATER)
                {
                    return eEventId.EID_SENSOR_HIGH_PRODUCT;
                }
            }

            if (sensorType == eSensorType.SENSOR_PG_WIRELLES_2_CHANNEL)
            {
                if (trigger != eEventId.EID_SENSOR_HIGH_WATER)
                {
                    return eEventId.EID_SENSOR_HIGH_PRODUCT;
                }
            }

            // A one-channel wireless sensor reports every event as high product.
            if (sensorType == eSensorType.SENSOR_PG_WIRELLES_1_CHANNEL)
            {
                return eEventId.EID_SENSOR_HIGH_PRODUCT;
            }

            // Every other sensor type keeps the event unchanged.
            return trigger;
        }

        /// <summary>
        /// Gives the number of logical channels for a stored type code: 2 for the discriminating,
        /// two-channel wireless and hydrocarbon liquid/water types, and 1 for the other listed
        /// types. SensorSetupDataTypeConverter sizes its channel array from this value.
        /// </summary>
        public static long SensorNumberOfChannels(long sensorType)
        {
            switch(sensorType)
            {
                case SensorWiredNonDiscriminating: return 1;
                case SensorWiredDiscriminating: return 2;
                case SensorWireless: return 2;
                case SensorWirelessNoWater: return 1;
                case SensorOpwDiscriminatingDispenserSump: return 2;
                case SensorOpwDiscriminatingStpSump: return 2;
                case SensorOpwDiscriminatingInterstitial: return 2;
                case SensorOpwhydrocarbonLiquidWater6Ft: return 2;
                case SensorOpwhydrocarbonLiquidWater15Ft: return 2;
                case SensorOpwhydrocarbonLiquidWater20Ft: return 2;
                case SensorOpwhydrocarbonLiquidWaterInterstitial: return 2;
                case SensorOpwFloatSwitchSmallPlasticInterstitial: return 1;
                case SensorOpwFloatSwitchLargePlasticInterstitial: return 1;
                case SensorOpwLiquidOnlyFloatBrass: return 1;
                case SensorOpwDualFloatNonDiscriminatingDispenserSump: return 1;
                case SensorOpwDualFloatNonDiscriminatingStpSump: return 1;
                case SensorOpwDualFloatBrineContainmentSump: return 1;
                case SensorOpwDualFloatBrineFiberglassTanks: return 1;
                case SensorOpwHydrocarbonVapor: return 1;
                case SensorOpwGenericFloatNormOpen: return 1;
                case SensorOpwGenericFloatNormClosed: return 1;
                case SensorOpwTemperatureSingle: return 1;
            }


            // Any code not listed above gives 0.
            return 0;
        }
    }
}
