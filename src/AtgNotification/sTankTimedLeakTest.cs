/*
 * Result of one timed leak test on a tank: status, record type and number, tank and group, and
 * start and end times. It holds start and end fine level, water level, gross and net fine volume,
 * and average temperature. It also records the measured leak rate, the result, and the leak-rate
 * settings. Both timers are created with the object, and RecordType is a plain uint rather than
 * the enum used by sTankDelivery.
 */
namespace Valdelio.AtgNotification;

public class sTankTimedLeakTest
{
    public eEventDataStatus Status { get; set; }
    public uint RecordType { get; set; }
    public uint RecordNumber { get; set; }
    public uint TankId { get; set; }
    public uint GroupId { get; set; }
    public sTimerCounter StartTimeDate { get; set; } = new sTimerCounter();
    public sTimerCounter EndTimeDate { get; set; } = new sTimerCounter();
    public double StartFineProductLevel { get; set; }
    public double StartWaterLevel { get; set; }
    public double StartGrossFineTankVolume { get; set; }
    public double StartAverageTemperature { get; set; }
    public double StartNetFineTankVolume { get; set; }
    public double EndFineProductLevel { get; set; }
    public double EndWaterLevel { get; set; }
    public double EndGrossFineTankVolume { get; set; }
    public double EndAverageTemperature { get; set; }
    public double EndNetFineTankVolume { get; set; }
    public double LeakRate { get; set; }
    public eTimedLeakResult Result { get; set; }
    public double LeakRateSetup { get; set; }
    public double UserLeakRateSetup { get; set; }
}
