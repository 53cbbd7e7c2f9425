/*
 * Encodes each unit as one int: the measure kind from eMeasureType sits in the high bits (0x10 to
 * 0x60) and a small ordinal sits in the low four bits. Masking with 0xF0 recovers the kind and
 * masking with 0x0F recovers the ordinal, so the ordinal only tells apart units of the same kind.
 */
namespace Valdelio.Helpers;

public enum eUnitType
{
	/// <summary>
	/// OR acts as addition here because the eUnitSet values used never exceed 4 and so never reach
	/// the 0x10 bit: 1 | 16 = 17.
	/// </summary>
	CENTIGRADE          = (int)eUnitSet.UNIT_METRIC							| (int)eMeasureType.UNIT_TEMPERATURE, // 16 + 1 = 17
	FAHRENHEIT          = (int)eUnitSet.UNIT_US								| (int)eMeasureType.UNIT_TEMPERATURE, // 16 + 2 = 18
	KELVIN              = (int)eUnitSet.UNIT_IMPERIAL						| (int)eMeasureType.UNIT_TEMPERATURE, // 16 + 3 = 19

	/// <summary>
	/// The ordinals restart for each kind, so CENTIMETER (33) and CENTIGRADE (17) share low bits 1
	/// and differ only in the kind bits.
	/// </summary>
	CENTIMETER          = (int)eUnitSet.UNIT_METRIC							| (int)eMeasureType.UNIT_LENGTH,      // 32 + 1 = 33
	MILLIMETER          = (int)eUnitSet.UNIT_US								| (int)eMeasureType.UNIT_LENGTH,      // 32 + 2 = 34
	METER               = (int)eUnitSet.UNIT_IMPERIAL						| (int)eMeasureType.UNIT_LENGTH,      // 32 + 3 = 35
	INCH                = (int)eUnitSet.UNIT_METRIC_MM						| (int)eMeasureType.UNIT_LENGTH,      // 32 + 4 = 36


	LITER               = (int)eUnitSet.UNIT_METRIC							| (int)eMeasureType.UNIT_VOLUME,      // 48 + 1 = 49
	CUBIC_CENTIMETER    = (int)eUnitSet.UNIT_US								| (int)eMeasureType.UNIT_VOLUME,      // 48 + 2 = 50
	CUBIC_METER         = (int)eUnitSet.UNIT_IMPERIAL						| (int)eMeasureType.UNIT_VOLUME,      // 48 + 3 = 51
	GALLON              = (int)eUnitSet.UNIT_METRIC_MM						| (int)eMeasureType.UNIT_VOLUME,      // 48 + 4 = 52


	/// <summary>
	/// No eUnitSet member equals 5, so this ordinal is added directly: 48 + 5 = 53, which masks
	/// with 0xF0 back to 48, UNIT_VOLUME.
	/// </summary>
	IMPERIAL_GALLON     = (int)eMeasureType.UNIT_VOLUME + 5,                                                      // 48 + 5 = 53
	KILOGRAM            = (int)eUnitSet.UNIT_METRIC     					| (int)eMeasureType.UNIT_MASS,        // 64 + 1 = 65
	POUND               = (int)eUnitSet.UNIT_US							    | (int)eMeasureType.UNIT_MASS,        // 64 + 2 = 66


	SECOND              = (int)eUnitSet.UNIT_METRIC							| (int)eMeasureType.UNIT_TIME,        // 80 + 1 = 81
	MINUTE              = (int)eUnitSet.UNIT_US								| (int)eMeasureType.UNIT_TIME,        // 80 + 2 = 82
	HOUR                = (int)eUnitSet.UNIT_IMPERIAL						| (int)eMeasureType.UNIT_TIME,        // 80 + 3 = 83
	DAY                 = (int)eUnitSet.UNIT_METRIC_MM						| (int)eMeasureType.UNIT_TIME,        // 80 + 4 = 84

	KG_BY_M3            = (int)eUnitSet.UNIT_METRIC						    | (int)eMeasureType.UNIT_DENSITY,     // 96 + 1 = 97
	API                 = (int)eUnitSet.UNIT_US								| (int)eMeasureType.UNIT_DENSITY,     // 96 + 2 = 98
}
