/*
 * Leak test start parameters. Duration and volume percent default to -1, so an unset value differs
 * from an explicit zero.
 */
namespace Valdelio.AtgNotification;

public class sLeakTestStartRequest
{
    public sDeviceAddress Device { get; set; } = null!;
    public uint TestType { get; set; }
    public int TestDuration { get; set; } = -1;
    public int TestVolumePercent { get; set; } = -1;
}
