/*
 * Tank shape codes run 1 to 5, so the default value 0 names no shape.
 */
namespace Valdelio.AtgNotification;

public enum eTankShape
{
	TS_STRAIGHT     = 1,
	TS_FLAT_ENDS    = 2,
	TS_ROUND_ENDS   = 3,
	TS_DISHED_ENDS  = 4,
	TS_STRAPP_TABLE = 5
}
