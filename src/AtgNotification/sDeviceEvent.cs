/*
 * An event id tied to a device address, which starts null.
 */
namespace Valdelio.AtgNotification;

public class sDeviceEvent
{
    public uint Id { get; set; }
    public sDeviceAddress Device { get; set; } = null!;
}
