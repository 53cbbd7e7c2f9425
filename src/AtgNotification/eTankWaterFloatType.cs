/*
 * Kind of water sensing on a tank: none, float or AEF, codes 0 to 2.
 */
namespace Valdelio.AtgNotification;

public enum eTankWaterFloatType
{
	T_WATER_NONE     = 0,
	T_WATER_FLOAT    = 1,
	T_WATER_AEF      = 2
}
