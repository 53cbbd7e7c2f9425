/*
 * Holds a threshold variable and a one-byte trend; the threshold starts null.
 */
namespace Valdelio.AtgNotification;

public class cEventControlData
{
    public cVariable m_Threshold { get; set; } = null!;
    public byte m_Trend { get; set; }
}
