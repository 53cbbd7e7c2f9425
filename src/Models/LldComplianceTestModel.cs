/*
 * One entry of the best-pass list held by LldComplianceModel.
 */
namespace Valdelio.Models;

public class LldComplianceTestModel
{
    public long Id { get; set; }
    /// <summary>
    /// PeriodStartDate is skipped by System.Text.Json, so it is never written to or read from JSON.
    /// </summary>
    [System.Text.Json.Serialization.JsonIgnore]
    public long PeriodStartDate { get; set; }
    public long Date { get; set; }
    public double UserLeakRateThreshold { get; set; }
}
