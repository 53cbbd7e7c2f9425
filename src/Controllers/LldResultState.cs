using Valdelio.AtgNotification;

namespace Valdelio.Controllers
{
    /// <summary>
    /// Result of a line leak test as stored in lld_leakages.result (the gauge's eLldTestLeakResult).
    /// </summary>
    public enum LldResultState
    {
        FAIL = (int)eLldTestLeakResult.LLDTR_LEAK_INDICATED,
        INCONCLUSIVE = (int)eLldTestLeakResult.LLDTR_ABORTED
    }
}
