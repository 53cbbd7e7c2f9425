/*
 * Holds one option value, placed by Group and Order, with separate text, integer, real, timestamp
 * and Json slots, plus OnTank and OnSensor flags.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch
{
    public class Options
    {
        public Options()
        {
            CreatedAt = DateTime.UtcNow;
            UpdatedAt = DateTime.UtcNow;
        }

        [JsonIgnore]
        public DateTime? CreatedAt { get; set; }
        [JsonIgnore]
        public DateTime? UpdatedAt { get; set; }
        [JsonIgnore]
        public DateTime? DeletedAt { get; set; }

        public Int64 Id { get; set; }

        public String? Group { get; set; }
        public Int64? Order { get; set; }

        public String? ValueText { get; set; }
        public Int64? ValueInt { get; set; }
        public double? ValueReal { get; set; }
        /// <summary>
        /// ValueDateTime is an Int64 here, unlike Settings.ValueDateTime, which is a DateTime.
        /// </summary>
        public Int64? ValueDateTime { get; set; }
        public String? Json { get; set; }

        public String? Description { get; set; }
        public bool OnTank { get; set; }
        public bool OnSensor { get; set; }
    }
}
