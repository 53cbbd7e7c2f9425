/*
 * Describes one shutdown rule attached to an Lld through LldsId: the device type and number it
 * concerns, three trigger status values, and an action type with a delay. Llds.LldShutdowns holds
 * a list of these rows, and every field except Id is nullable.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch
{
    public class LldShutdowns
    {
        public LldShutdowns()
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

        public Int64? LldsId { get; set; }
        public Int64? DeviceType { get; set; }
        public Int64? DeviceNumber { get; set; }
        public Int64? TriggerStatus { get; set; }
        public Int64? TriggerStatus2 { get; set; }
        public Int64? TriggerStatus3 { get; set; }
        public Int64? ActionType { get; set; }
        public Int64? ActionDelay { get; set; }
    }
}
