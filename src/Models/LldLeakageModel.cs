/*
 * Record of one LLD leak test in which every member but Id is nullable, yet each starts at zero
 * rather than null.
 */
namespace Valdelio.Models;

public class LldLeakageModel {
    public long Id { get; set; } = 0;
    /// <summary>
    /// A null here is distinct from the default 0 that a new instance reports.
    /// </summary>
    public long? LldNumber { get; set; } = 0;
    public long? InitialTime { get; set; } = 0;
    public long? FinalTime { get; set; } = 0;
    /// <summary>
    /// Threshold in gph
    /// </summary>
    public double? UserLeakRateThreshold { get; set; } = 0.0;
    /// <summary>
    /// Threshold in ml/h
    /// </summary>
    public double? LeakRateThreshold { get; set; } = 0.0;
    public double? LeakRate { get; set; } = 0.0;
    public double? RunningPressure { get; set; } = 0.0;
    public double? ReferencePressure { get; set; } = 0.0;
    public long? Result { get; set; } = 0;
}
