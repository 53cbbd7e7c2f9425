using System.Text.Json.Serialization;

namespace Valdelio.Models;

/// <summary>
/// Last alarm state of one LLD; LldStatusEx carries the extended 192-bit event flags next to the
/// plain LldStatus value.
/// </summary>
public class LldAlarmModel {
    public long Id { get; set; } = 0;
    public long LldNumber { get; set; } = 0;
    public long MeasuredOn { get; set; } = 0;
    public double UserLeakRateThreshold { get; set; } = 0.0;
    public double LeakRateThreshold { get; set; } = 0.0;
    public double LeakRate { get; set; } = 0.0;
    public double RunningPressure { get; set; } = 0.0;
    public double ReferencePressure { get; set; } = 0.0;
    public long LeakResult { get; set; } = 0;
    public long LldStatus { get; set; } = 0;
    /// <summary>
    /// Starts with no events set rather than null, so mask operations can be applied without a null
    /// check.
    /// </summary>
    public EventIdentity LldStatusEx { get; set; } = new EventIdentity();
    public long AckStatus { get; set; } = 0;

    /// <summary>
    /// Events to set
    /// If both LldStatusExSet and LldStatusExClear are not empty they are run in sequence (Set then Clear)
    /// </summary>
    [JsonIgnore]
    public EventIdentity LldStatusExSet { get; set; } = new EventIdentity();
    /// <summary>
    /// Events to clear
    /// If both LldStatusExSet and LldStatusExClear are not empty they are run in sequence (Set then Clear)
    /// </summary>
    [JsonIgnore]
    public EventIdentity LldStatusExClear { get; set; } = new EventIdentity();
}
