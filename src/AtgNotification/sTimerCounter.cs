/*
 * Two long timestamps, one named User and one named System.
 */
namespace Valdelio.AtgNotification;

public class sTimerCounter
{
    public long User { get; set; }
    public long System { get; set; }
}
