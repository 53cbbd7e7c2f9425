/*
 * Hardware model codes; LXTYPE_LXU is 2 here but 3 in LxType, so values do not carry over between
 * the two enums.
 */
namespace Valdelio.Helpers;

public enum LxHwType
{		
	LXTYPE_UNKNOWN    	= 0,
	LXTYPE_LX4_PLUS   	= 1,
	LXTYPE_LXU     		= 2,
	LXTYPE_LX4v2   		= 3,
	LXTYPE_LXUv2   		= 4
}
