/*
 * A temperature value with a one-byte status.
 */
namespace Valdelio.AtgNotification;

public class sProbeTemperature
{
    public byte Status { get; set; }
    public double Value { get; set; }
}
