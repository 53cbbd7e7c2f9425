/*
 * Outcome of an SLD leak test: pass is 0, fail 1, inconclusive 2.
 */
namespace Valdelio.AtgNotification;

public enum eSldLeakResult
{
		SLDT_RESULT_PASS			= 0,
		SLDT_RESULT_FAIL			= 1,
		SLDT_RESULT_INCONCLUSIVE	= 2
}
