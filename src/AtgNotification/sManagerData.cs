/*
 * Site-wide tank measurement and leak-test settings whose property initializers supply defaults,
 * so a new instance holds usable values without further setup. A second group prefixed Volumetric
 * repeats the leak rate, duration and delay settings with its own defaults.
 */
namespace Valdelio.AtgNotification;

public class sManagerData
{
    /// <summary>
    /// Left at the enum's zero value, unlike most properties here, which have explicit defaults.
    /// </summary>
    public eReferenceTemperature TankReferenceTemperature { get; set; }
    /// <summary>
    /// These -60 and 75 literals match AtgConstant.MIN_TEMPERATURE_CENTIGRADE and
    /// MAX_TEMPERATURE_CENTIGRADE but do not reference them.
    /// </summary>
    public double TankMinTemperature { get; set; } = -60;
    public double TankMaxTemperature { get; set; } = 75;
    public double TankMaxTemperatureDifference { get; set; } = 5;
    public byte TankBadReadingLimit { get; set; } = 5;
    public byte TankHistoryToUse { get; set; } = 5;
    public double TankActivityRate { get; set; } = 0.5;
    public int TankDebounceOn { get; set; } = 10;
    public int TankDebounceOnWeight { get; set; } = 3;
    public int TankDebounceOff { get; set; } = 3;
    public int TankDebounceOffWeight { get; set; } = 1;
    /// <summary>
    /// Defaults to 0, not to AtgConstant.DELIVERY_ALGORITHM_QACR (1).
    /// </summary>
    public byte TankDeliveryAlgorithm { get; set; }
    public double TankLeakRate { get; set; } = 0.37854118;
    public int TankTimedLeakTestDuration { get; set; } = 120;
    public uint TankAutoTLTRepetition { get; set; } = 40320;
    public uint TankAutoTLTWarningPeriod { get; set; } = 36000;
    /// <summary>
    /// The default is exactly twice TankLeakRate's default: 0.75708236 against 0.37854118.
    /// </summary>
    public double UserTankLeakRate { get; set; } = 0.75708236;
    public int EndOfDayTime { get; set; }
    public uint TankLeakTestDeliveryDelay { get; set; } = 480;
    public uint TankLeakTestActivityDelay { get; set; } = 30;
    public uint TankLeakTestPowerFailureDelay { get; set; } = 30;
    public uint TankLeakTestProbeFailureDelay { get; set; } = 30;
    /// <summary>
    /// The volumetric defaults differ from the plain ones in rate, duration (180 against 120) and
    /// delivery delay (720 against 480). Activity, power-failure and probe-failure delays are 30 in
    /// both groups, and the volumetric user rate equals the plain TankLeakRate default.
    /// </summary>
    public double VolumetricTankLeakRate { get; set; } = 0.200626836;
    public int VolumetricTankTimedLeakTestDuration { get; set; } = 180;
    public double VolumetricUserTankLeakRate { get; set; } = 0.37854118;
    public uint VolumetricTankLeakTestDeliveryDelay { get; set; } = 720;
    public uint VolumetricTankLeakTestActivityDelay { get; set; } = 30;
    public uint VolumetricTankLeakTestPowerFailureDelay { get; set; } = 30;
    public uint VolumetricTankLeakTestProbeFailureDelay { get; set; } = 30;
}
