/*
 * Links one recirculation sensor address to a tank through TanksId. Id and the timestamps stay out
 * of JSON, so serialized output carries only these two nullable values.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch
{
    public class RecirculationSensors
    {
        public RecirculationSensors()
        {
            CreatedAt = DateTime.UtcNow;
            UpdatedAt = DateTime.UtcNow;
        }

        [JsonIgnore]
        public Int64 Id { get; set; }

        [JsonIgnore]
        public DateTime? CreatedAt { get; set; }
        [JsonIgnore]
        public DateTime? UpdatedAt { get; set; }
        [JsonIgnore]
        public DateTime? DeletedAt { get; set; }

        public Int64? TanksId { get; set; }
        public Int64? RecirculationSensorsAddress { get; set; }
    }
}
