/*
 * Tank id and uint type for an SLD leak test request.
 */
namespace Valdelio.AtgNotification;

public class sSldLeakTestReq
{
    public uint TankId { get; set; }
    public uint Type { get; set; }
}
