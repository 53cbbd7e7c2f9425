/*
 * Holds the result of one Lld leak test between InitialTime and FinalTime: the measured leak rate,
 * the user and working thresholds, the running and reference pressures and a numeric Result. Every
 * field except Id is nullable, and the constructor sets the creation and update stamps in UTC,
 * which stay out of JSON.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch
{
    public class LldLeakages
    {
        public LldLeakages()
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

        public Int64? LldNumber { get; set; }

        public Int64? InitialTime { get; set; }
        public Int64? FinalTime { get; set; }
        public double? UserLeakRateThreshold { get; set; }
        public double? LeakRateThreshold { get; set; }
        public double? LeakRate { get; set; }
        public double? RunningPressure { get; set; }
        public double? ReferencePressure { get; set; }
        public Int64? Result { get; set; }
    }
}
