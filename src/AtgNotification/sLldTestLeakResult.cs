/*
 * Result of one line leak test: status, record number, id, start and end times, leak rate against
 * the user and system thresholds, the result, and the running and reference pressures. Both timers
 * are created with the object, so they are not null on a new instance.
 */
namespace Valdelio.AtgNotification;

public class sLldTestLeakResult
{
    public eEventDataStatus Status { get; set; }
    public uint RecordNumber { get; set; }
    public uint Id { get; set; }
    public sTimerCounter StartTimeDate { get; set; } = new sTimerCounter();
    public sTimerCounter EndTimeDate { get; set; } = new sTimerCounter();
    public double UserLeakRateThreshold { get; set; }
    public double LeakRateThreshold { get; set; }
    public double LeakRate { get; set; }
    public eLldTestLeakResult Result { get; set; }
    public double RunningPressure { get; set; }
    public double ReferencePressure { get; set; }
}
