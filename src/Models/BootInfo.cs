/*
 * Records a boot's timestamp and reason code; the reason starts at 1.
 */
namespace Valdelio.Models
{
    public class BootInfo
    {
        public long Timestamp { get; set; }
        public int Reason { get; set; } = 1;
    }
}
