/*
 * Per-LLD compliance summary: pass and fail counts at 3 gph for the last 24 hours and for today,
 * the latest pass date for each threshold, and a list of best passes.
 */
namespace Valdelio.Models;

public class LldComplianceModel
{
    public long LldNumber { get; set; }
    public long Last24h3gphPassCount { get; set; }
    public long Last24h3gphFailCount { get; set; }
    public long Today3gphPassCount { get; set; }
    public long Today3gphFailCount { get; set; }
    public long Last3gphPassDate { get; set; }
    public long Last02gphPassDate { get; set; }
    public long Last01gphPassDate { get; set; }
    public List<LldComplianceTestModel> Last12MonthsBestPass { get; set; } = [];
}
