/*
 * Counter codes for SLD test tallies; 0 to 14 run without gaps, then CNT_INCONCLUSIVE jumps to 29.
 */
namespace Valdelio.Models;

internal enum eSldCounterType
{
	CNT_PASSED			= 0,
	CNT_FAILED			= 1,
	CNT_MT				= 2,
	CNT_MR				= 3,
	CNT_TN				= 4,
	CNT_HN				= 5,
	CNT_TE				= 6,
	CNT_I1				= 7,
	CNT_I5				= 8,
	CNT_I8				= 9,
	CNT_ND				= 10,
	CNT_HD				= 11,
	CNT_J20				= 12,
	CNT_MB				= 13,
	CNT_STS				= 14,
	CNT_INCONCLUSIVE	= 29,
}
