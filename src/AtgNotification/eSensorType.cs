namespace Valdelio.AtgNotification;

public enum eSensorType
{
        /// <summary>
        /// Values are not contiguous: 1 to 14 and 19 to 30 are not defined. Values arriving from
        /// devices may fail Enum.IsDefined.
        /// </summary>
        SENSOR_NONE                                 = 0,

        SENSOR_PG_WIRED_NON_DISCRIMINATING          = 15,
        SENSOR_PG_WIRED_DISCRIMINATING              = 16,
        SENSOR_PG_WIRELLES_1_CHANNEL                = 17,
        SENSOR_PG_WIRELLES_2_CHANNEL                = 18,

        SENSOR_SYVELOR_DISCRIMINATING_DISPENSER_SUMP    = 31,
        SENSOR_SYVELOR_DISCRIMINATING_STP_SUMP          = 32,
        SENSOR_SYVELOR_DISCRIMINATING_INTERSTITIAL      = 33,
        SENSOR_SYVELOR_HYDROCARBON_LIQUID_WATER_6FT     = 34,
        SENSOR_SYVELOR_HYDROCARBON_LIQUID_WATER_15FT    = 35,
        SENSOR_SYVELOR_HYDROCARBON_LIQUID_WATER_20FT    = 36,
        SENSOR_SYVELOR_HYDROCARBON_LIQUID_WATER_INTERSTITIAL = 37,
        SENSOR_SYVELOR_FLOAT_SWITCH_SMALL_PLASTIC_INTERSTITIAL = 38,
        SENSOR_SYVELOR_FLOAT_SWITCH_LARGE_PLASTIC_INTERSTITIAL = 39,
        SENSOR_SYVELOR_LIQUID_ONLY_FLOAT_BRASS          = 40,
        SENSOR_SYVELOR_DUAL_FLOAT_NON_DISCRIMINATING_DISPENSER_SUMP = 41,
        SENSOR_SYVELOR_DUAL_FLOAT_NON_DISCRIMINATING_STP_SUMP = 42,
        SENSOR_SYVELOR_DUAL_FLOAT_BRINE_CONTAINMENT_SUMP = 43,
        SENSOR_SYVELOR_DUAL_FLOAT_BRINE_FIBERGLASS_TANKS = 44,
        SENSOR_SYVELOR_HYDROCARBON_VAPOR                = 45,
        /// <summary>
        /// The open and closed variants differ only in contact sense. Swapping them inverts the
        /// alarm condition.
        /// </summary>
        SENSOR_SYVELOR_GENERIC_FLOAT_NORM_OPEN          = 46, // normally open float switch
        SENSOR_SYVELOR_GENERIC_FLOAT_NORM_CLOSED        = 47, // normally closed float switch
        SENSOR_SYVELOR_VLLD_TYPE1                       = 48,
        SENSOR_SYVELOR_VLLD_TYPE2                       = 49,
        SENSOR_SYVELOR_TEMPERATURE_SINGLE               = 50,
}
