/*
 * A product level reading with a status byte and both rough and fine level values.
 */
namespace Valdelio.AtgNotification;

public class sProbeProductLevel
{
    public byte Status { get; set; }
    public double RoughLevel { get; set; }
    public double FineLevel { get; set; }
}
