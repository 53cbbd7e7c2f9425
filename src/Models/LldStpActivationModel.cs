/*
 * Pairs an LLD number with an STP activation time.
 */
namespace Valdelio.Models;

public class LldStpActivationModel
{
    public long LldNumber { get; set; }
    public long ActivationTime { get; set; }
}
