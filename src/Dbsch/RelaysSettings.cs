/*
 * Holds the settings of one relay, keyed by RelayNumber: the Internal, ExternalOM4 and Location
 * fields that Relays also has, plus OffAtEventEnd, InvertPolarity and AutoResetTime.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch
{
    public class RelaysSettings
    {
        public RelaysSettings()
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

        public Int64 RelayNumber { get; set; }
        public bool Internal { get; set; }
        public bool ExternalOM4 { get; set; }
        public int Location { get; set; }
        public bool OffAtEventEnd { get; set; }
        /// <summary>
        /// Only InvertPolarity is nullable, so it can stay unset, while every other field falls
        /// back to false or 0.
        /// </summary>
        public Boolean? InvertPolarity { get; set; }
        public Int64 AutoResetTime { get; set; }
    }
}
