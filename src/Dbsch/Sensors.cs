/*
 * Holds the configuration of one sensor: its number, descriptions, type, serial and location, plus
 * channels A and B, each with a position, a threshold, a normally closed flag, a relay number and
 * a relay internal flag. Relays is a separate list beside the channel relay numbers and starts
 * null.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch
{
    public class Sensors
    {
        public Sensors()
        {
            CreatedAt = DateTime.UtcNow;
            UpdatedAt = DateTime.UtcNow;
        }

        /// <summary>
        /// Id is kept out of JSON, so an incoming Id is dropped and a new instance keeps 0.
        /// </summary>
        [JsonIgnore]
        public Int64 Id { get; set; }

        [JsonIgnore]
        public DateTime? CreatedAt { get; set; }
        [JsonIgnore]
        public DateTime? UpdatedAt { get; set; }
        [JsonIgnore]
        public DateTime? DeletedAt { get; set; }

        public Int64? SensorNumber { get; set; }
        public String? SensorDescription { get; set; }
        public String? ModelDescription { get; set; }
        public Int64? SensorType { get; set; }

        public bool Enabled { get; set; }
        public Int64? LocationType { get; set; }
        public Int64? LocationNumber { get; set; }
        public String? Serial { get; set; }

        public bool Internal { get; set; }
        public bool Compliance { get; set; }
        public Int64? ChannelAPosition { get; set; }
        public double? ChannelAThreshold { get; set; }
        /// <summary>
        /// The NormallyClosed and RelayInternal flags are plain bools and read as false when absent
        /// from JSON.
        /// </summary>
        public bool ChannelANormallyClosed { get; set; }
        public Int64? ChannelARelayNumber { get; set; }
        public bool ChannelARelayInternal { get; set; }
        public Int64? ChannelBPosition { get; set; }
        public double? ChannelBThreshold { get; set; }
        public bool ChannelBNormallyClosed { get; set; }
        public Int64? ChannelBRelayNumber { get; set; }
        public bool ChannelBRelayInternal { get; set; }

        public List<Relays>? Relays { get; set; }
    }
}
