/*
 * A 64-bit value tagged with a one-byte type code.
 */
namespace Valdelio.AtgNotification;

public class cVariable
{
    public long m_Value { get; set; }
    public byte m_Type { get; set; }
}
