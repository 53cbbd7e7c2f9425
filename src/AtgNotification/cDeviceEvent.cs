/*
 * Pairs a device event with a uint type; m_Event starts null.
 */
namespace Valdelio.AtgNotification;

public class cDeviceEvent
{
    public sDeviceEvent m_Event { get; set; } = null!;
    public uint m_Type { get; set; }
}
