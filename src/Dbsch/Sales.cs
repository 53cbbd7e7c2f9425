/*
 * Holds one fuelling sale for a FuelingPosition and a meter, with B and C groups of time, delay
 * and error flags, the cumulative and transaction volumes, and a Complete flag that starts false.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch
{
    public class Sales
    {
        public Sales()
        {
            CreatedAt = DateTime.UtcNow;
            UpdatedAt = DateTime.UtcNow;
        }

        public Int64 Id { get; set; }

        [JsonIgnore]
        public DateTime? CreatedAt { get; set; }
        [JsonIgnore]
        public DateTime? UpdatedAt { get; set; }
        [JsonIgnore]
        public DateTime? DeletedAt { get; set; }

        public Int64? EventId { get; set; }
        public Int64? FuelingPosition { get; set; }
        public Int64? TimeB { get; set; }
        public Int64? DelayB { get; set; }
        public Int64? ErrorsFlagsB { get; set; }

        public Int64? TimeC { get; set; }
        public Int64? DelayC { get; set; }
        public Int64? ErrorsFlagsC { get; set; }

        public Int64? MeterId { get; set; }
        public double? CumulativeVolume { get; set; }
        public double? TransactionVolume { get; set; }

        public bool Complete { get; set; }
        /// <summary>
        /// Unlike in Measurements and the alarm types, EltanoOn is included in JSON here and starts
        /// at -1 rather than 0; PosNumber starts at 1.
        /// </summary>
        public Int64? EltanoOn { get; set; } = -1;
        public Int64 PosNumber { get; set; } = 1;
    }
}
