/*
 * Shares member names with LxHwType but numbers them differently; only LXTYPE_UNKNOWN, 0, matches
 * in both.
 */
namespace Valdelio.Helpers;

public enum LxType
{		
	LXTYPE_UNKNOWN    	= 0,
	LXTYPE_LX4        	= 1,
	LXTYPE_LXPLUS     	= 2,
	LXTYPE_LXU        	= 3
}
