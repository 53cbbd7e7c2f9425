/*
 * Holds one sale event from a fueling position, with two sets of meter readings, B and C timing
 * and error fields, and a Complete flag. MeterId is bound to the JSON key meterID.
 */
using System.Text.Json.Serialization;

namespace Valdelio.Models
{
    public class SaleModel
    {
        public long EventId { get; set; }
        public long PosId { get; set; }
        public long FuelingPosition { get; set; }
        public long TimeB { get; set; }
        public long DelayB { get; set; }
        public long ErrorsFlagsB { get; set; }
        public long TimeC { get; set; }
        public long DelayC { get; set; }
        public long ErrorsFlagsC { get; set; }
        [JsonPropertyName("meterID")]
        public long MeterId { get; set; }
        public double CumulativeVolume { get; set; }
        public double TransactionVolume { get; set; }
        public long MeterId2 { get; set; }
        public double CumulativeVolume2 { get; set; }
        public double TransactionVolume2 { get; set; }
        /// <summary>
        /// EltanoOn starts at -1 rather than 0, so an object whose value was never set can be told
        /// apart from one set to 0.
        /// </summary>
        public long EltanoOn { get; set; } = -1;
        public bool Complete { get; set; }
    }
}
