/*
 * A water level value with a one-byte status.
 */
namespace Valdelio.AtgNotification;

public class sProbeWaterLevel
{
    public byte Status { get; set; }
    public double Level { get; set; }
}
