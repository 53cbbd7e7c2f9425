/*
 * Holds one leakage test's start and end snapshots (time, product and water level and volume,
 * compensated volume, temperature and tank status) plus its outcome. LeakageModel and
 * LeakageEventDetailModel inherit these members instead of declaring their own.
 */
namespace Valdelio.Models;

/// <summary>
/// Leakage data model. Represents a group of common data of LeakageModel and LeakageEventModel
/// </summary>
public class LeakageDataModel {
    public long InitialTime { get; set; }
    public double InitialProductLevel { get; set; }
    public double InitialProductVolume { get; set; }
    public double InitialProductVolumeComp { get; set; }
    public double InitialWaterLevel { get; set; }
    public double InitialWaterVolume { get; set; }
    public double InitialTemperature { get; set; }
    /// <summary>
    /// The tank status snapshots and AutoLeakTestType default to 0 when they are not set.
    /// </summary>
    public long InitialTankStatus { get; set; } = 0;
    public long FinalTime { get; set; }
    public double FinalProductLevel { get; set; }
    public double FinalProductVolume { get; set; }
    public double FinalProductVolumeComp { get; set; }
    public double FinalWaterLevel { get; set; }
    public double FinalWaterVolume { get; set; }
    public double FinalTemperature { get; set; }
    public long FinalTankStatus { get; set; } = 0;
    public double FinalLeakedVolume { get; set; }
    public double HourlyLeakage { get; set; }
    public bool Passed { get; set; }
    /// <summary>
    /// Reason and State have no initializer, so they stay null until assigned.
    /// </summary>
    public string Reason { get; set; }
    public string State { get; set; }
    public bool Aborted { get; set; }
    public bool Valid { get; set; }
    public long AutoLeakTestType { get; set; } = 0;
}
