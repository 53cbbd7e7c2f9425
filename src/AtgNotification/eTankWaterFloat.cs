/*
 * Water float setting codes 0 to 5, pairing error enable or disable with plain and
 * delivery-inactive variants.
 */
namespace Valdelio.AtgNotification;

public enum eTankWaterFloat
{
	T_WATER_FLOAT_NONE 					= 0,
	T_WATER_FLOAT_ERR_ENABLE    		= 1,
	T_WATER_FLOAT_ERR_DISABLE   		= 2,
	T_WATER_FLOAT_INACTIVE      		= 3,
	T_WATER_FLOAT_DELIV_INACT_ERR_ENABLE = 4,
	T_WATER_FLOAT_DELIV_INACT_ERR_DISABLE = 5,
}
