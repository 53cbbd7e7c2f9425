/*
 * Extends LeakageDataModel with the test's tank number, threshold and regression pair, and a Prev
 * set of readings alongside the inherited Initial and Final ones.
 */
using System.Text.Json.Serialization;

namespace Valdelio.Models;

/// <summary>
/// Leakage model. Represents the state of a leakage test
/// </summary>
public class LeakageModel : LeakageDataModel {                        
    public long Id { get; set; }
    public long TankNumber { get; set; }
    /// <summary>
    /// LeakThreshold is a long here, while the LLD models hold their leak thresholds as doubles.
    /// </summary>
    public long LeakThreshold { get; set; }
    public double RegressionM { get; set; }
    public double RegressionQ { get; set; }
    public long PrevTime { get; set; }
    public double PrevProductLevel { get; set; }
    public double PrevProductVolume { get; set; }
    public double PrevProductVolumeComp { get; set; }
    public double PrevWaterLevel { get; set; }
    public double PrevWaterVolume { get; set; }
    public double PrevTemperature { get; set; }
    /// <summary>
    /// LastCheckedTime starts at 0 until it is assigned.
    /// </summary>
    public long LastCheckedTime { get; set; } = 0;
}
