/*
 * Identifies the kind of tank probe by a code from 0 to 20 with no gaps; 0 is none and is also
 * what an unset field holds.
 */
namespace Valdelio.AtgNotification;

public enum eTankProbeType
{
	TPT_NONE    				= 0,
	TPT_DMP     				= 1,
	TPT_DMP_AEF 				= 2,
	TPT_DMP_DENS				= 3,
	TPT_DMP_DENS_AEF			= 4,
	TPT_XMT_XSI					= 5,
	TPT_XMT_XSI_AEF				= 6,
	TPT_XMT_XSI_AEF_RF			= 7,
	TPT_XSI_RF      			= 8,
	TPT_PV_924B					= 9,
	TPT_DMP_ONE_WIRE			= 10,
	TPT_PN_ANALOG				= 11,
	TPT_DMP_ONE_WIRE_NOEPA		= 12,
	TPT_PV_924A					= 13,
	TPT_RADAR					= 14,
	TPT_DMP_FLEX				= 15,
	TPT_DMP_RF					= 16,
	TPT_XMT_EXD					= 17,
	TPT_DMP_FLEX_ONE_WIRE       = 18,
    TPT_DMP_MAG_RF				= 19,
    TPT_DMP_FLEX_MAG_RF		    = 20 
}
