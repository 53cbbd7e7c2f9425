/*
 * Live state of one LLD leak test: thresholds in two units, cycle progress, the first and last
 * pressure samples, the Ka, Kb, Kc, TauHat and LrHat factors, timing, pressures and a result code.
 */
using System.Text.Json.Serialization;

namespace Valdelio.Models;

public class LldTestLeakStatusModel
{
    public long LldNumber { get; set; }
    /// <summary>
    /// Threshold in gph
    /// </summary>
    public double UserLeakRateThreshold { get; set; } = 0.0;
    /// <summary>
    /// Threshold in ml/h
    /// </summary>
    public double LeakRateThreshold { get; set; } = 0.0;
    public long InitialTime { get; set; }
    public long CurrentCycle { get; set; }
    public long Cycles { get; set; }
    public long State { get; set; }
    public double LeakRate { get; set; }
    /// <summary>
    /// FirstSample and LastSample start as new empty readings, so they are not null unless
    /// reassigned.
    /// </summary>
    public LldPressureReadingModel FirstSample { get; set; } = new LldPressureReadingModel();
    public LldPressureReadingModel LastSample { get; set; } = new LldPressureReadingModel();
    public double FactorKa { get; set; }
    public double FactorKb { get; set; }
    public double FactorKc { get; set; }
    public double FactorTauHat { get; set; }
    public double FactorLrHat { get; set; }
    /// <summary>
    /// ElapsedTime, RemainingTime and TimeToNextSequence are longs with no stated unit.
    /// </summary>
    public long ElapsedTime { get; set; }
    public long RemainingTime { get; set; }
    /// <summary>
    /// RunningPressure and ReferencePressure match the members of the same names in LldAlarmModel
    /// and LeakageEventDetailModel.
    /// </summary>
    public double RunningPressure { get; set; }
    public double ReferencePressure { get; set; }
    public bool PressureRising { get; set; }
    public long PressurizeRetries { get; set; }
    public double LeakRateDt { get; set; }
    public long TimeToNextSequence { get; set; }
    public long Result { get; set; }
}
