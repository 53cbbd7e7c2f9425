/*
 * Holds one tank's configuration: probe settings, alarm and delivery thresholds, calibration and
 * leak-test settings, and links to its strap table, relays and recirculation sensors. Unlike the
 * other tables here, Id is also excluded from JSON, so a deserialized tank has Id 0 until code
 * sets it. Nullable settings read null when omitted. Non-nullable bool, long and double settings
 * fall back to false or 0.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch;

public class Tanks
{
    [JsonIgnore]
    public long Id { get; set; }

    [JsonIgnore]
    public DateTime? CreatedAt { get; set; } = DateTime.UtcNow;

    [JsonIgnore]
    public DateTime? UpdatedAt { get; set; } = DateTime.UtcNow;

    [JsonIgnore]
    public DateTime? DeletedAt { get; set; }

    public long? TankNumber { get; set; }

    public string TankDescription { get; set; }

    public long? ProductFamily { get; set; }

    public string Serial { get; set; }

    /// <summary>
    /// Plain bools: a missing JSON field means false, and a JSON null throws JsonException.
    /// </summary>
    public bool Enabled { get; set; }

    public bool AutoCalibrationEnabled { get; set; }

    public double? OffsetProduct { get; set; }

    public double? OffsetWater { get; set; }

    public double? WaterMinFloatLevel { get; set; }

    /// <summary>
    /// The four level alarms and AlarmWater are independent nullable doubles, and nothing here
    /// checks any order among them.
    /// </summary>
    public double? AlarmHh { get; set; }

    public double? AlarmH { get; set; }

    public double? AlarmL { get; set; }

    public double? AlarmLl { get; set; }

    public double? AlarmWater { get; set; }

    public double? DensityManual { get; set; }

    public double? DensityCompManual { get; set; }

    public double? DeliveryThreshold { get; set; }

    public double? DeliveryStarting { get; set; }

    public double? DeliveryEnding { get; set; }

    public double? StaticLeakageThreshold { get; set; }

    public long? WorkingCapacity { get; set; }

    public double? SafeWorkingCapacity { get; set; }

    public long? ProbeType { get; set; }

    public double? AefT1Outer { get; set; }

    public double? AefT1Inner { get; set; }

    public double? AefT2Outer { get; set; }

    public double? AefT2Inner { get; set; }

    public double? MaxLevel { get; set; }

    public double? MaxVolume { get; set; }

    public long? UnstableDeliveryTime { get; set; }

    public long? StableDeliveryTime { get; set; }

    public double? EvaporationFactor { get; set; }

    public long? VaporRecoveryType { get; set; }

    /// <summary>
    /// Calibration segment and cycle counts are longs. This class does not check
    /// LowCalibrationSegment against HighCalibrationSegment or NumberOfCalibrationSegments.
    /// </summary>
    public long? NumberOfCalibrationSegments { get; set; }

    public long? LowCalibrationSegment { get; set; }

    public long? HighCalibrationSegment { get; set; }

    public long? MaxCalibrationCycles { get; set; }

    public long? RequiredCalibrationCycles { get; set; }

    public double? TestVendThreshold { get; set; }

    public double? TheftThreshold { get; set; }

    public double? LossesWarningThreshold { get; set; }

    public double? LossesAlarmThreshold { get; set; }

    public long? LossesAverageTime { get; set; }

    public double? UnaccountedDailyAlarmThreshold { get; set; }

    public double? UnexpectedSaleThreshold { get; set; }

    public long? TankGroup { get; set; }

    /// <summary>
    /// StraptableId and the Straptable property below are separate, and setting one here does not
    /// update the other.
    /// </summary>
    public long? StraptableId { get; set; }

    public bool? UseCalibratedStraptable { get; set; }

    public bool AutoLeakTestEnabled { get; set; }

    public long? AutoLeakTestRepetition { get; set; }

    public long? AutoLeakTestWarningPeriod { get; set; }

    public long? AutoLeakTestDuration { get; set; }

    public long? AutoLeakTestVolumePercent { get; set; }

    public double? CustomTankLeakRate { get; set; }

    public string ProbeSerialLabel { get; set; }

    public string ProbeModelLabel { get; set; }

    public double? ProbeVelocity { get; set; }

    public long? ProbeWaterFloat { get; set; }

    /// <summary>
    /// These are non-nullable longs beside the nullable ProbeWaterFloat, so they always serialize
    /// and default to 0.
    /// </summary>
    public long ProbeWaterIgnore { get; set; }

    public long ProbeDensmeter { get; set; }

    public bool ProbeCustomTLT { get; set; }

    public double? ThermalExpansionCoeff { get; set; }

    public double? DensityManualTemperature { get; set; }

    public double? ProbeDensmeterCoeffA { get; set; }

    public double? ProbeDensmeterCoeffB { get; set; }

    public double? ProbeAefDensmeterCoeffA { get; set; }

    public double? ProbeAefDensmeterCoeffB { get; set; }

    /// <summary>
    /// These three doubles are non-nullable, so an omitted JSON value becomes 0 and a JSON null is
    /// rejected.
    /// </summary>
    public double MeasuredDensityTolerance { get; set; }

    public double AefSeparationThreshold { get; set; }

    public double AefWaterThreshold { get; set; }

    public long? ApplicationType { get; set; }

    public double? AlarmHHWater { get; set; }

    public long AutoLeakTestType { get; set; }

    public long? SldLeakTestRepetition { get; set; }

    public long? SldLeakTestWarningPeriod { get; set; }

    public long? SldRetestLimit { get; set; }

    public bool LargeTankMode { get; set; }

    public bool HighThroughputMode { get; set; }

    public double ManifoldOffset { get; set; }

    public long? ManifoldType { get; set; }

    public long? Serialize { get; set; }

    public double LowDensityThreshold { get; set; }

    public double HighDensityThreshold { get; set; }

    public double? HighTemperatureThreshold { get; set; }

    public double? LowTemperatureThreshold { get; set; }

    public bool RecirculationEnabled { get; set; }

    public long? RecirculationOutputType { get; set; }

    public long? RecirculationOutputAddress { get; set; }

    /// <summary>
    /// Straptable, Relays and RecirculationSensors have no initializer and start null. Check them
    /// before use; JSON writes null for any left unset.
    /// </summary>
    public Straptables Straptable { get; set; }

    public List<Relays> Relays { get; set; }

    public List<RecirculationSensors> RecirculationSensors { get; set; }
}
