/*
 * Unit system codes 1 to 4, with 0 for none; eUnitType uses them as the low bits of its unit
 * codes.
 */
namespace Valdelio.Helpers;

public enum eUnitSet
{
	UNIT_NONE           = 0,

	UNIT_METRIC         = 1,
	UNIT_US             = 2,
	UNIT_IMPERIAL       = 3,
	UNIT_METRIC_MM      = 4,
}
