/*
 * Leak test start parameters paired with a long Time value.
 */
namespace Valdelio.AtgNotification;

public class sScheduledLeakTestStart
{
    public sLeakTestStartRequest LeakTestParameters { get; set; } = null!;
    public long Time { get; set; }
}
