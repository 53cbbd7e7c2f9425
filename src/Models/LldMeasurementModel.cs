/*
 * Latest reading of one LLD line: pressure with its time, hook and STP states, and status held as
 * a single long, an unsigned ATG value and a three-mask EventIdentity.
 */
using System.Text.Json.Serialization;

namespace Valdelio.Models;

public class LldMeasurementModel
{
    public long LineNumber { get; set; }
    public long LineStatus { get; set; }
    public long MeasuredOn { get; set; }
    public double Pressure { get; set; }
    public long HookState { get; set; }                // on = ready to dispense
    public long StpState { get; set; }
    public long StpDisable { get; set; }
    public double DispensingPressure { get; set; }
    public double RunningPressure { get; set; }
    /// <summary>
    /// AckStatus is left out of JSON, so it is neither sent nor read.
    /// </summary>
    [JsonIgnore]
    public long AckStatus { get; set; } = 0;
    public uint AtgLineStatus { get; set; } = 0;
    public EventIdentity LineStatusEx { get; set; } = new EventIdentity();
}
