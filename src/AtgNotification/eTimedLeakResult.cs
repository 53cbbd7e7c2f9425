/*
 * Result codes of a timed leak test, 0 to 10; the trailing comments tag each one as success, fail
 * or invalid.
 */
namespace Valdelio.AtgNotification;

public enum eTimedLeakResult
{
	TLTR_TEST_PASSED                = 0,// Success
	TLTR_LEAK_INDICATED             = 1,// Fail
	TLTR_ACTIVITY_DURING_TEST       = 2,// Invalid
	TLTR_INSUFFICIENT_VOLUME        = 3,// Invalid
	/// <summary>
	/// Codes 4 and 7 carry no such tag.
	/// </summary>
	TLTR_BAD_NET_CORRECTED_VOLUME   = 4,
	TLTR_BAD_START_DATA             = 5,// Invalid
	TLTR_ABORTED                    = 6,// Invalid
	TLTR_IN_PROGRESS                = 7,
	TLTR_DELIVERY_DURING_TEST       = 8,// Invalid
	TLTR_PROBE_FAILURE_DURING_TEST  = 9,// Invalid
	TLTR_POWER_FAILURE_DURING_TEST  = 10,// Invalid
}
