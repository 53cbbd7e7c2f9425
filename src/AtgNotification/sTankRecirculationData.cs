/*
 * Recirculation state for one tank: a status code, the current cycle's start user time, and the
 * last cycle's start and end user times.
 */
namespace Valdelio.AtgNotification;

public class sTankRecirculationData
{
    public uint TankId { get; set; }
    public uint Status { get; set; }
    public long CurrentCycleStartUserTime { get; set; }
    public long LastCycleStartUserTime { get; set; }
    public long LastCycleEndUserTime { get; set; }
}
