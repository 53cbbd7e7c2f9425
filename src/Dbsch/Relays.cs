/*
 * Holds one relay assignment: the relay number, the Internal and ExternalOM4 flags, its Location
 * and three trigger status values. TanksId, SensorsId and LldsId are all nullable, so a relay can
 * carry any of these owners, and Llds and Sensors each keep a Relays list.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch
{
    public class Relays
    {
        public Relays()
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

        public Int64? TanksId { get; set; }
        public Int64? SensorsId { get; set; }
        public Int64? LldsId { get; set; }

        public Int64? RelayNumber { get; set; }
        public bool Internal { get; set; }
        public bool ExternalOM4 { get; set; }
        public int Location { get; set; }
        public Int64? TriggerStatus { get; set; }
        public Int64? TriggerStatus2 { get; set; }
        public Int64? TriggerStatus3 { get; set; }
    }
}
