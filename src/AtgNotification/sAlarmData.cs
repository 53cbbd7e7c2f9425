/*
 * One alarm: its event, logical device, state, control settings, overstep amount, and begin and
 * end times. The reference members start null.
 */
namespace Valdelio.AtgNotification;

public class sAlarmData
{
    public cDeviceEvent Event { get; set; } = null!;
    public sDeviceAddress LogicalDevice { get; set; } = null!;
    public eEventState State { get; set; }
    public cEventControlData Control { get; set; } = null!;
    public double Overstep { get; set; }
    public sTimerCounter BeginTime { get; set; } = null!;
    public sTimerCounter EndTime { get; set; } = null!;
}
