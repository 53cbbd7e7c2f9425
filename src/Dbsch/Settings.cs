/*
 * Holds one setting named by Group and Key with a Sequence, with text, integer, real and DateTime
 * value slots and a description. Only Id and the value fields are exposed, while the creation,
 * update and delete stamps stay out of JSON.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch
{
    public class Settings
    {
        public Settings()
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

        public Int64? Sequence { get; set; }
        public String? Group { get; set; }
        public String? Key { get; set; }

        public String? ValueText { get; set; }
        public Int64? ValueInt { get; set; }
        public double? ValueReal { get; set; }
        public DateTime? ValueDateTime { get; set; }
        public String? Description { get; set; }
    }
}
