/*
 * Holds one alarm record for an Lld: the measured leak rate against its thresholds, the running
 * and reference pressures, and three status words with an acknowledgement status. Each status word
 * has Set and Clear companions that stay out of JSON, as do the timestamps and EltanoOn, so
 * clients see only the status words themselves.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch
{
    public class LldAlarms
    {
        public LldAlarms()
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

        public Int64 LldNumber { get; set; }
        public Int64? MeasuredOn { get; set; }
        public double? UserLeakRateThreshold { get; set; }
        public double? LeakRateThreshold { get; set; }
        public double? LeakRate { get; set; }        
        public double? RunningPressure { get; set; }
        public double? ReferencePressure { get; set; }
        public Int64? LeakResult { get; set; }

        /// <summary>
        /// LldStatus, LldStatus2 and LldStatus3 are non-nullable, so a status missing from JSON
        /// deserializes to 0, while a missing AckStatus stays null.
        /// </summary>
        public Int64 LldStatus { get; set; }
        public Int64? AckStatus { get; set; }
        [JsonIgnore]
        public Int64 LldStatusSet { get; set; }
        [JsonIgnore]
        public Int64 LldStatusClear { get; set; }

        public Int64 LldStatus2 { get; set; }
        [JsonIgnore]
        public Int64 LldStatus2Set { get; set; }
        [JsonIgnore]
        public Int64 LldStatus2Clear { get; set; }

        public Int64 LldStatus3 { get; set; }
        [JsonIgnore]
        public Int64 LldStatus3Set { get; set; }
        [JsonIgnore]
        public Int64 LldStatus3Clear { get; set; }

        /// <summary>
        /// Starts at 0 on every new instance and is never written to or read from JSON.
        /// </summary>
        [JsonIgnore]
        public Int64? EltanoOn { get; set; } = 0;
    }
}
