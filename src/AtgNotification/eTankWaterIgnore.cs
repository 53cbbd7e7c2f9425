/*
 * Water activity state codes: 0 active, 1 inactive during delivery, 2 inactive.
 */
namespace Valdelio.AtgNotification;

public enum eTankWaterIgnore
{
	T_WATER_ACT_ACTIVE            	= 0,
	T_WATER_ACT_INACTIVE_DELIVERY 	= 1,
	T_WATER_ACT_INACTIVE          	= 2
}
