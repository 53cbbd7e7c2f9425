namespace Valdelio.Controllers
{
    /// <summary>
    /// Source of a calendar event; the mapping profiles put it in the event id above the low six
    /// digits (tank alarms 2000000, tank leak tests 4000000, sensor alarms 8000000, LLD alarms
    /// 9000000, LLD leak tests 10000000).
    /// </summary>
    public enum EventSource
    {
        TankDeliveryProbeHighAlarm = 2,
        ContinuousLeakDetectTest = 4,
        SensorChange = 8,
        LldChange = 9,
        LldLeakDetectResult = 10
    }
}
