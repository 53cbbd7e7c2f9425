/*
 * Per-tank configuration covering identity and grouping, product and density, geometry and volume,
 * and delivery thresholds and timers. It also holds leak-test, calibration, loss and theft, AEF
 * and density, and recirculation settings. ProbeSetup is created with the object, so its
 * predicates can be called at once and answer from enum zero values until set. Name, ProductName,
 * RecirculationSensorsAddress and RecirculationOutput start null.
 */
namespace Valdelio.AtgNotification;

public class sTankSetupData
{
    public uint Id { get; set; }
    public uint Address { get; set; }
    public uint GroupId { get; set; }
    public uint GroupOrderIdx { get; set; }
    public string Name { get; set; } = null!;
    public uint ProductId { get; set; }
    public string ProductName { get; set; } = null!;
    public bool UseBottomThermistor { get; set; }
    public eProductExpansionAlgo ThermalAlgorithm { get; set; }
    public bool UsePumpData { get; set; }
    public double ProductOffset { get; set; }
    public double WaterOffset { get; set; }
    public double ProductDensity { get; set; }
    public double DensityTemperature { get; set; }
    public bool ProbeCustomTLT { get; set; }
    public eTankShape Shape { get; set; }
    public double Diameter { get; set; }
    public double MaxVolume { get; set; }
    public double SafeVolume { get; set; }
    public double EndsRadius { get; set; }
    public bool bCorrectionTable { get; set; }
    public double MinDeliveryThreshold { get; set; }
    public double EndDeliveryThreshold { get; set; }
    public int StableDeliveryTimer { get; set; }
    public int UnstableDeliveryTimer { get; set; }
    /// <summary>
    /// Plain and Volumetric volume percents are separate values, following the same split as in
    /// sManagerData.
    /// </summary>
    public int TimedLeakTestVolumePercent { get; set; }
    public eAutoLeakTestType AutoLeakTestType { get; set; }
    public int VolumetricTimedLeakTestVolumePercent { get; set; }
    public double MeasuredDensityTolerance { get; set; }
    public double WaterOffset2 { get; set; }
    public double EvaporationFactor { get; set; }
    public int VaporRecoveryType { get; set; }
    public double TestVendThreshold { get; set; }
    public double TheftThreshold { get; set; }
    public double LossesWarningThreshold { get; set; }
    public double LossesAlarmThreshold { get; set; }
    public int LossesAverageTime { get; set; }
    public double UnaccountedDailyAlarmThreshold { get; set; }
    public int UnaccountedDailyAlarmType { get; set; }
    public int NumOfCalibrationSegments { get; set; }
    public int LowCalibrationSegment { get; set; }
    public int HighCalibrationSegment { get; set; }
    public int MaxCalibrationCycles { get; set; }
    public int NumOfCalibrationCycles { get; set; }
    public bool UseReferenceTankChart { get; set; }
    public double TankExpansionCoefficient { get; set; }
    public double UnexpectedSaleThreshold { get; set; }
    public bool TankEnabled { get; set; }
    public sProbeSetup ProbeSetup { get; set; } = new sProbeSetup();
    public double MinWaterLevel { get; set; }
    /// <summary>
    /// These default to 0 here, while the same-named sManagerData properties default to 40320 and
    /// 36000; neither class copies its values into the other.
    /// </summary>
    public uint TankAutoTLTRepetition { get; set; }
    public uint TankAutoTLTWarningPeriod { get; set; }
    public int TankAutoTimedLeakTestDuration { get; set; }
    public int TankAutoTimedLeakTestVolumePercent { get; set; }
    public double CustomTankLeakRate { get; set; }
    public double AefT1OuterThreshold { get; set; }
    /// <summary>
    /// AEF thresholds come in pairs of an outer value and a density inner value: T1 pairs with
    /// water and T2 with separation.
    /// </summary>
    public double DensityAefT1Inner_WaterThreshold { get; set; }
    public double AefT2OuterThreshold { get; set; }
    public double DensityAefT2Inner_SeparationThreshold { get; set; }
    public double DensityThresholdTemperature { get; set; }
    public double ThermalExpansionCoeff { get; set; }
    public double ManifoldOffset { get; set; }
    public eManifoldType ManifoldType { get; set; }
    public bool LCMode { get; set; }
    public bool HTMode { get; set; }
    public uint SldLeakTestRepetition { get; set; }
    public uint SldLeakTestWarningPeriod { get; set; }
    public uint SldRetestLimit { get; set; }
    public long Serialize { get; set; }
    public double LowDensityThreshold { get; set; }
    public double HighDensityThreshold { get; set; }
    public double HighTemperatureThreshold { get; set; }
    public double LowTemperatureThreshold { get; set; }
    public bool RecirculationEnabled { get; set; }
    /// <summary>
    /// Sensor addresses are plain uints while the output is an sDeviceAddress. The array starts
    /// null even when RecirculationEnabled is false.
    /// </summary>
    public uint[] RecirculationSensorsAddress { get; set; } = null!;
    public sDeviceAddress RecirculationOutput { get; set; } = null!;
    public bool RecirculationOutputSilenceEnable { get; set; }
    public eOutputPolarity RecirculationOutputPolarityChange { get; set; }
    public uint RecirculationOutputAutoResetTime { get; set; }
}
