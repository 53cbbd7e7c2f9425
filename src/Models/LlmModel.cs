/*
 * Defines serializable data shapes for tanks, tank groups, alarms, leak tests, compliance and
 * recirculation, plus a table model that converts between level and volume. StraptableModel is the
 * only type with logic. Its GetVolume and GetLevel each scan Details once, pick the two bracketing
 * points and interpolate linearly between them. The tank views derive from TankModel, so each one
 * carries every TankModel setting plus its own nested objects. JsonPropertyName attributes give
 * many properties wire names that differ from their C# names. JsonIgnore keeps TankModel.Id and a
 * few other members off the wire.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Valdelio.Models
{
  /// <summary>
  /// Holds one uploaded table: header fields plus Details, whose points each pair a level with a
  /// volume.
  /// </summary>
  public class StraptableModel
  {
    public long Id { get; set; }
    public long UploadedOn { get; set; }

    public long LevelUnit { get; set; }
    public long VolumeUnit { get; set; }
    public long FieldSeparator { get; set; }
    public long DecimalSeparator { get; set; }
    public string Filename { get; set; }

    /// <summary>
    /// Details must be non-null before GetVolume or GetLevel runs, since both enumerate it with
    /// foreach. The points need not be sorted, because each method picks its neighbours by value,
    /// not by position.
    /// </summary>
    public List<StraptableDetailsModel> Details { get; set; }

    /// <summary>
    /// With points (1000, 5000) and (2000, 12000) and a level of 1500, prev becomes (1000, 5000)
    /// and next becomes (2000, 12000). The result is 5000 + 500 / 1000 * 7000 = 8500.
    /// </summary>
    public double GetVolume(double level)
    {
      // prev starts as a fresh object, so a level below every table point interpolates from that
      // object's values.
      StraptableDetailsModel prev = new StraptableDetailsModel();
      StraptableDetailsModel next = new StraptableDetailsModel();
      StraptableDetailsModel max = new StraptableDetailsModel();
      // This sentinel lets any point at or above the level replace next on the first match.
      next.LevelMm = Double.MaxValue;
      double volume;

      foreach (StraptableDetailsModel item in Details)
      {
        // Keeps the highest point strictly below level; using >= lets a later point with a
        // duplicate level win.
        if (item.LevelMm < level && item.LevelMm >= prev.LevelMm)
        {
          prev = item;
        }
        // Keeps the lowest point at or above level, so an exact match becomes next; <= again lets
        // a later duplicate win.
        if (item.LevelMm >= level && item.LevelMm <= next.LevelMm)
        {
          next = item;
        }
        // Strict > keeps the first point with the greatest level; its volume caps the result.
        if (item.LevelMm > max.LevelMm)
        {
          max = item;
        }
      }

      // Zero or negative levels return 0 before any table value is used, even though the scan has
      // already run.
      if (level <= 0)
      {
        return 0;
      }

      // At or above the top point the volume is clamped to that point's volume instead of
      // extrapolating. With the table top at 2000, a level of 2500 returns the volume stored at
      // 2000.
      if (level >= max.LevelMm)
      {
        return max.VolumeLt;
      }

      volume = 0.0;

      // Interpolates only when both level and volume rise from prev to next, which also keeps a
      // zero out of the denominator when the two levels match. A level of exactly 1000 makes next
      // (1000, 5000), so the ratio is 1 and the result is 5000.
      if (next.VolumeLt > prev.VolumeLt && next.LevelMm > prev.LevelMm)
      {
        volume = prev.VolumeLt + ((level - prev.LevelMm) / (next.LevelMm - prev.LevelMm) * (next.VolumeLt - prev.VolumeLt));
      }
      else
      {
        // A flat or falling step between the two points falls back to the lower point's volume.
        volume = prev.VolumeLt;
      }

      return volume;
    }

    /// <summary>
    /// Mirrors GetVolume with the same scan, guards and clamping, but ranks points by volume and
    /// interpolates the level. With points (1000, 5000) and (2000, 12000), a volume of 8500 gives
    /// 1000 + 3500 / 7000 * 1000 = 1500. On a table that rises in both values, this returns the
    /// level GetVolume started from.
    /// </summary>
    public double GetLevel(double volume)
    {
      StraptableDetailsModel prev = new StraptableDetailsModel();
      StraptableDetailsModel next = new StraptableDetailsModel();
      StraptableDetailsModel max = new StraptableDetailsModel();
      // This sentinel lets any point whose volume is at or above the target replace next.
      next.VolumeLt = Double.MaxValue;
      double level;

      foreach (StraptableDetailsModel item in Details)
      {
        // Points are chosen by volume here, so prev is the highest volume below the target even if
        // its level is not the highest.
        if (item.VolumeLt < volume && item.VolumeLt >= prev.VolumeLt)
        {
          prev = item;
        }
        if (item.VolumeLt >= volume && item.VolumeLt <= next.VolumeLt)
        {
          next = item;
        }
        if (item.VolumeLt > max.VolumeLt)
        {
          max = item;
        }
      }

      // Non-positive volumes map to level 0.
      if (volume <= 0)
      {
        return 0;
      }

      // Volumes at or above the largest table volume clamp to the level of that point.
      if (volume >= (max.VolumeLt))
      {
        return max.LevelMm;
      }

      level = 0.0;

      // Uses the same rising-on-both-values check as GetVolume; equal volumes would otherwise put
      // a zero in the denominator.
      if (next.VolumeLt > prev.VolumeLt && next.LevelMm > prev.LevelMm)
      {
        level = prev.LevelMm + ((volume - prev.VolumeLt) / (next.VolumeLt - prev.VolumeLt) * (next.LevelMm - prev.LevelMm));
      }
      else
      {
        // Otherwise the level of the point below is returned unchanged.
        level = prev.LevelMm;
      }

      return level;
    }
  }

  /// <summary>
  /// Links a tank number to a table; both Straptable and TankSerialize may be null.
  /// </summary>
  public class TankStraptableModel
  {
    public long TankNumber { get; set; }
    public StraptableModel? Straptable { get; set; }
    public long? TankSerialize { get; set; }
  }

  /// <summary>
  /// One alarm record for a tank at MeasuredOn, carrying the measured product, water, temperature
  /// and density values alongside the status fields.
  /// </summary>
  public class TankAlarmModel
  {
    public long Id { get; set; }
    public long TankId { get; set; }
    public long TankNumber { get; set; }
    public long MeasuredOn { get; set; }
    public double ProductLevel { get; set; }
    public double ProductVolume { get; set; }
    public double ProductVolumeComp { get; set; }
    public double WaterLevel { get; set; }
    public double WaterVolume { get; set; }
    public double Temperature { get; set; }
    public long TemperatureComp { get; set; }
    /// <summary>
    /// Serialized as tankStatus, so JSON clients see a different name from the C# property;
    /// ProbeStatusEx likewise maps to tankStatusEx.
    /// </summary>
    [JsonPropertyName("tankStatus")]
    public long ProbeStatus { get; set; }
    [JsonPropertyName("tankStatusEx")]
    public EventIdentity ProbeStatusEx { get; set; } = new EventIdentity();
    public double DensityLevel { get; set; }
    public double Density { get; set; }
    public double DensityComp { get; set; }
    public double SuddenLoss { get; set; }
    public long AckStatus { get; set; }

    /// <summary>
    /// ProbeStatusExSet and ProbeStatusExClear are excluded from JSON and start as empty
    /// EventIdentity instances rather than null.
    /// </summary>
    [JsonIgnore]
    public EventIdentity ProbeStatusExSet { get; set; } = new EventIdentity();
    [JsonIgnore]
    public EventIdentity ProbeStatusExClear { get; set; } = new EventIdentity();
  }

  public class TankSerializeModel
  {
    public long TankNumber { get; set; }
    public long? Serialize { get; set; }
  }

  public class TankGroupModel
  {
    public long GroupNumber { get; set; }
    public string GroupDescription { get; set; }
    public List<long> ConnectedTanks { get; set; }
    public long ProductFamily { get; set; }
    public string ProductType { get; set; }
    public long ManifoldType { get; set; }
  }

  public class TankGroupWithSerializeModel : TankGroupModel
  {
    /// <summary>
    /// This ConnectedTanks hides the inherited List&lt;long&gt; of the same name, and the two are
    /// separate lists. Code holding the object as TankGroupModel reads the base list; code holding
    /// it as this type reads this one. It is written to JSON as ActualConnectedTanks.
    /// </summary>
    [JsonPropertyName("ActualConnectedTanks")]
    public List<TankSerializeModel> ConnectedTanks { get; set; }
    public List<TankSerializeModel> DisconnectedTanks { get; set; }
  }

  /// <summary>
  /// This group view does not inherit TankGroupModel, so it repeats some of that type's fields and
  /// adds MaxVolume, the last measurement and the delivery.
  /// </summary>
  public class TankGroupStatusModel
  {
    public long GroupNumber { get; set; }
    public string GroupDescription { get; set; }
    public List<long> ConnectedTanks { get; set; }
    public long ProductFamily { get; set; }
    public double MaxVolume { get; set; }
    /// <summary>
    /// lastMeasurement is the JSON name for Measurement here and in every tank view below that
    /// carries one.
    /// </summary>
    [JsonPropertyName("lastMeasurement")]
    public MeasurementModel Measurement { get; set; } = new();
    public DeliveryModel Delivery { get; set; } = new();
  }

  public class TankGroupInventoryModel : TankGroupModel
  {
    [JsonPropertyName("lastMeasurement")]
    public MeasurementModel Measurement { get; set; } = new();
  }

  /// <summary>
  /// Base configuration for one tank, inherited by the status, config and repository views. The
  /// offset, alarm and Aef properties are renamed on the wire with a Level suffix.
  /// </summary>
  public class TankModel
  {
    [JsonIgnore]
    public long Id { get; set; }
    public long TankNumber { get; set; }
    public string TankDescription { get; set; }
    public long ProductFamily { get; set; }
    public string Serial { get; set; }
    public bool Enabled { get; set; }
    public bool AutoCalibrationEnabled { get; set; }
    public string ProbeSerialLabel { get; set; } = String.Empty;
    public string ProbeModelLabel { get; set; } = String.Empty;
    [JsonPropertyName("offsetProductLevel")]
    public double OffsetProduct { get; set; }
    [JsonPropertyName("offsetWaterLevel")]
    public double OffsetWater { get; set; }
    public double WaterMinFloatLevel { get; set; }
    [JsonPropertyName("alarmHHLevel")]
    public double AlarmHh { get; set; }
    [JsonPropertyName("alarmHLevel")]
    public double AlarmH { get; set; }
    [JsonPropertyName("alarmLLevel")]
    public double AlarmL { get; set; }
    [JsonPropertyName("alarmLLLevel")]
    public double AlarmLl { get; set; }
    [JsonPropertyName("alarmWaterLevel")]
    public double AlarmWater { get; set; }
    public double DensityManual { get; set; }
    public double DensityCompManual { get; set; }
    public long WorkingCapacity { get; set; }
    public double SafeWorkingCapacity { get; set; }
    public long ProbeType { get; set; }
    [JsonPropertyName("aefT1outerLevel")]
    public double AefT1Outer { get; set; }
    [JsonPropertyName("aefT1innerLevel")]
    public double AefT1Inner { get; set; }
    [JsonPropertyName("aefT2outerLevel")]
    public double AefT2Outer { get; set; }
    [JsonPropertyName("aefT2innerLevel")]
    public double AefT2Inner { get; set; }
    public double MaxLevel { get; set; }
    public double MaxVolume { get; set; }
    public double DeliveryThreshold { get; set; }
    public double DeliveryStarting { get; set; }
    public double DeliveryEnding { get; set; }
    public long UnstableDeliveryTime { get; set; }
    public long StableDeliveryTime { get; set; }
    public double EvaporationFactor { get; set; }
    public long VaporRecoveryType { get; set; }
    public long NumberOfCalibrationSegments { get; set; }
    public long LowCalibrationSegment { get; set; }
    public long HighCalibrationSegment { get; set; }
    public long MaxCalibrationCycles { get; set; }
    public long RequiredCalibrationCycles { get; set; }
    public double TestVendThreshold { get; set; }
    public double TheftThreshold { get; set; }
    public double LossesWarningThreshold { get; set; }
    public double LossesAlarmThreshold { get; set; }
    public long LossesAverageTime { get; set; }
    public double UnaccountedDailyAlarmThreshold { get; set; }
    public double UnexpectedSaleThreshold { get; set; }
    public bool UseCalibratedStraptable { get; set; }
    public bool AutoLeakTestEnabled { get; set; }
    public long AutoLeakTestRepetition { get; set; }
    public long AutoLeakTestWarningPeriod { get; set; }
    public long AutoLeakTestDuration { get; set; }
    public long AutoLeakTestVolumePercent { get; set; }
    public double CustomTankLeakRate { get; set; }
    public double ProbeVelocity { get; set; }
    public long ProbeWaterFloat { get; set; }
    public long ProbeWaterIgnore { get; set; }
    public long ProbeDensmeter { get; set; }
    public bool ProbeCustomTLT { get; set; }
    public long ThermalAlgorithm { get; set; }
    public double ThermalExpansionCoeff { get; set; }
    public double DensityManualTemperature { get; set; }
    public double ProbeDensmeterCoeffA { get; set; }
    public double ProbeDensmeterCoeffB { get; set; }
    public double ProbeAefDensmeterCoeffA { get; set; }
    public double ProbeAefDensmeterCoeffB { get; set; }
    public double MeasuredDensityTolerance { get; set; }
    public double AefSeparationThreshold { get; set; }
    public double AefWaterThreshold { get; set; }
    public long ApplicationType { get; set; }
    [JsonPropertyName("alarmWaterHHLevel")]
    public double AlarmHHWater { get; set; }
    public long ProbeCapability { get; set; }
    public bool TankWithEPAProbe { get; set; }
    public long AutoLeakTestType { get; set; }
    public long SldLeakTestRepetition { get; set; }
    public long SldLeakTestWarningPeriod { get; set; }
    public long SldRetestLimit { get; set; }
    public bool LargeTankMode { get; set; }
    public bool HighThroughputMode { get; set; }
    public double ManifoldOffset { get; set; }
    public long ManifoldType { get; set; }
    public double LowDensityThreshold { get; set; }
    public double HighDensityThreshold { get; set; }
    public double HighTemperatureThreshold { get; set; }
    public double LowTemperatureThreshold { get; set; }
    public bool RecirculationEnabled { get; set; }
    public long RecirculationOutputLocation { get; set; }
    public long RecirculationOutputNumber { get; set; }
    /// <summary>
    /// RecirculationSensorsNumber and TankGroupIds start empty rather than null.
    /// </summary>
    public List<long> RecirculationSensorsNumber { get; set; } = new List<long>();
    public long[] TankGroupIds { get; set; } = Array.Empty<long>();
    public long TankGroup { get; set; }
    public long Serialize { get; set; }
  }

  /// <summary>
  /// Manifold check record for one tank in a group at MeasuredOn; ValidManifold and ManifoldBroken
  /// carry the outcome.
  /// </summary>
  public class TankManifoldBrokenModel
  {
    public long TankNumber { get; set; }
    public long GroupNumber { get; set; }
    public long MeasuredOn { get; set; }
    public double Height1 { get; set; }
    public long HtCode2 { get; set; }
    public double HtDeltaStd { get; set; }
    public double HtDeltaAvgB { get; set; }
    public double HtDeltaAvgG { get; set; }
    public long HtNumB { get; set; }
    public long HtNumG { get; set; }
    public bool ValidManifold { get; set; }
    public long ManifoldBroken { get; set; }
  }

  /// <summary>
  /// Full status view: all TankModel settings plus delivery, leak-test, manifold, measurement,
  /// alarm, calibration and recirculation objects. Each of these starts as an empty instance, so
  /// none is null by default.
  /// </summary>
  public class TankStatusModel : TankModel
  {
    public DeliveryModel Delivery { get; set; } = new();
    public LeakageModel Leakage { get; set; } = new();
    public LeakageModel TltLeakage { get; set; } = new();
    public SldLeakageModel SldLeakage { get; set; } = new();
    /// <summary>
    /// The last SLD report is exposed as lastSldReport, kept apart from the current SldLeakage.
    /// </summary>
    [JsonPropertyName("lastSldReport")]
    public SldLeakageModel SldLeakageLastReport { get; set; } = new();
    public SldCountersModel SldCounters { get; set; } = new();
    public TankManifoldBrokenModel Manifold { get; set; } = new();
    [JsonPropertyName("lastMeasurement")]
    public MeasurementModel Measurement { get; set; } = new();
    [JsonPropertyName("lastAlarm")]
    public TankAlarmModel TankAlarm { get; set; } = new();
    public AutocalibrationStatusModel Calibration { get; set; } = new();
    public TankRecirculationModel Recirculation { get; set; } = new();
  }

  /// <summary>
  /// Same as TankStatusModel but without the delivery and leakage members.
  /// </summary>
  public class TankStatusModelGui : TankModel
  {
    public TankManifoldBrokenModel Manifold { get; set; } = new();
    [JsonPropertyName("lastMeasurement")]
    public MeasurementModel Measurement { get; set; } = new();
    [JsonPropertyName("lastAlarm")]
    public TankAlarmModel TankAlarm { get; set; } = new();
    public AutocalibrationStatusModel Calibration { get; set; } = new();
    public TankRecirculationModel Recirculation { get; set; } = new();
  }

  /// <summary>
  /// Carries only the SLD report and counters, using the same lastSldReport JSON name as
  /// TankStatusModel.
  /// </summary>
  public class SldStatusModel
  {
    [JsonPropertyName("lastSldReport")]
    public SldLeakageModel SldLeakageLastReport { get; set; } = new();
    public SldCountersModel SldCounters { get; set; } = new();
  }

  public class TankLeakageModel
  {
    public LeakageModel Leakage { get; set; } = new();
    public LeakageModel TltLeakage { get; set; } = new();
    public SldLeakageModel SldLeakage { get; set; } = new();
  }

  /// <summary>
  /// In this configuration view, unlike the other nested members, Straptable and Relays are
  /// nullable and have no default instance.
  /// </summary>
  public class TankConfigModel : TankModel
  {
    [JsonPropertyName("lastMeasurement")]
    public MeasurementModel Measurement { get; set; } = new();
    [JsonPropertyName("lastAlarm")]
    public TankAlarmModel TankAlarm { get; set; } = new();
    public DeliveryModel Delivery { get; set; } = new();
    public LeakageModel Leakage { get; set; } = new();
    public StraptableModel? Straptable { get; set; }
    public List<TankRelayModel>? Relays { get; set; }
  }

  public class TankHeaderModel
  {
    public long TankNumber { get; set; }
    public string TankDescription { get; set; }
    public string GroupName { get; set; }
    public long ProductFamily { get; set; }
    public string ProductFamilyName { get; set; }
    public string Serial { get; set; }
    public long ProbeType { get; set; }
    public double CustomTankLeakRate { get; set; }
    public bool probeCustomTLT { get; set; }
    public long AutoLeakTestType { get; set; }
    public string ProductColor { get; set; }
  }

  public class TankAlarmStatusModel
  {
    public long TankNumber { get; set; }
    [JsonPropertyName("tankStatus")]
    public long ProbeStatus { get; set; }
    [JsonPropertyName("tankStatusEx")]
    public EventIdentity ProbeStatusEx { get; set; } = new EventIdentity();
    public long AckStatus { get; set; }
  }

  /// <summary>
  /// Count and the tanks list are set independently, so nothing here keeps Count equal to
  /// tanks.Count.
  /// </summary>
  public class TanksAlarmStatusModel
  {
    public long Count { get; set; }
    public long LastModifiedOn { get; set; }
    public List<TankAlarmStatusModel> tanks { get; set; } = new List<TankAlarmStatusModel>();
  }

  /// <summary>
  /// Adds the table, relays, names and nested status objects to TankModel with no JSON renames,
  /// unlike the status views; GroupOrderIdx defaults to 0.
  /// </summary>
  public class TankRepositoryModel : TankModel
  {
    public StraptableModel? Straptable { get; set; }
    public List<TankRelayModel>? Relays { get; set; }
    public string GroupName { get; set; } = "";
    public string ProductFamilyName { get; set; } = "";
    public TankAlarmModel TankAlarm { get; set; } = new();
    public DeliveryModel Delivery { get; set; } = new();
    public LeakageModel Leakage { get; set; } = new();
    public LeakageModel TltLeakage { get; set; } = new();
    public SldLeakageModel SldLeakageLastReport { get; set; } = new();
    public AutocalibrationStatusModel Calibration { get; set; } = new();
    public long GroupOrderIdx { get; set; } = 0;
  }

  public class TankComplianceTestModel
  {
    public long Id { get; set; }

    /// <summary>
    /// PeriodStartDate stays on the object but is left out of JSON.
    /// </summary>
    [JsonIgnore]
    public long PeriodStartDate { get; set; }

    public long Date { get; set; }
    public long LeakTestType { get; set; }
    public double UserLeakRateThreshold { get; set; }
  }

  /// <summary>
  /// Per-tank compliance summary: the latest pass date for each test kind plus a list of test
  /// records. TankGroupIds and the list both start empty rather than null.
  /// </summary>
  public class TankComplianceModel
  {
    public long TankNumber { get; set; }
    public long TankGroup { get; set; }
    public string TankGroupName { get; set; }
    public long Last02gphPassDate { get; set; }
    public long Last01gphPassDate { get; set; }
    public long LastCsldPassDate { get; set; }
    public long Annual01gphPassDate { get; set; }
    public long[] TankGroupIds { get; set; } = Array.Empty<long>();
    public List<TankComplianceTestModel> Last12MonthsBestPass { get; set; } = new List<TankComplianceTestModel>();
  }

  public class TankRecirculationModel
  {
    public long TankNumber { get; set; }

    /// <summary>
    /// Status is left out of JSON, so clients see only the cycle times.
    /// </summary>
    [JsonIgnore]
    public long Status { get; set; }

    public long CurrentCycleStart { get; set; }
    public long LastCycleStart { get; set; }
    public long LastCycleEnd { get; set; }
  }

  public class TestVendPosModel
  {
    public long TankNumber { get; set; }
    public double Threshold { get; set; }
    public double VolumeEntered { get; set; }
  }
}
