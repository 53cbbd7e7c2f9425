/*
 * Holds the configuration of one Lld: its number, description and enabled flag, its tank and its
 * LimStp and IoSensor addresses, the line's physical and pressure parameters, shutdown and retest
 * limits, and the automatic leak test settings. It also carries the Relays and LldShutdowns lists,
 * which start null rather than empty.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch
{
    public class Llds
    {
        public Llds()
        {
            CreatedAt = DateTime.UtcNow;
            UpdatedAt = DateTime.UtcNow;
        }

        /// <summary>
        /// Id is kept out of JSON here, so an Id in incoming JSON is dropped and a new instance
        /// keeps 0, and serialized output identifies the Lld only by LldNumber.
        /// </summary>
        [JsonIgnore]
        public Int64 Id { get; set; }

        [JsonIgnore]
        public DateTime? CreatedAt { get; set; }
        [JsonIgnore]
        public DateTime? UpdatedAt { get; set; }
        [JsonIgnore]
        public DateTime? DeletedAt { get; set; }

        public Int64? LldNumber { get; set; }
        public String? LldDescription { get; set; }
        /// <summary>
        /// Enabled and AutoLeakTestEnabled are plain bools, so a value missing from JSON reads as
        /// false.
        /// </summary>
        public bool Enabled { get; set; }

        public Int64? TankNumber { get; set; }
        public Int64? LimStpAddress { get; set; }
        public Int64? LimStpPosition { get; set; }
        public Int64? LimStpLocation { get; set; }
        public Int64? IoSensorAddress { get; set; }
        public Int64? IoSensorPosition { get; set; }

        public double? SensorSpan { get; set; }
        public double? LineBeta { get; set; }
        public double? LineCalibratedBeta { get; set; }
        public double? LineLength { get; set; }
        public double? LineSegmentVolume { get; set; }
        public double? MinimumDispensingPressure { get; set; }
        public double? MinimumTestPressure { get; set; }

        public Int64? ShutdownEnableMask { get; set; }
        public Int64? RetestLimit { get; set; }

        public bool AutoLeakTestEnabled { get; set; }
        public Int64? AutoLeakTestRepetition { get; set; }
        public Int64? AutoLeakTestWarning01 { get; set; }
        public Int64? AutoLeakTestWarning02 { get; set; }
        public Int64? AutoLeakTestWarning30 { get; set; }

        public double? LargeLeakThreshold { get; set; }
        public double? MinimumIdlePressure { get; set; }
        public Int64? MinimumIdlePressureTime { get; set; }
       
        public List<Relays>? Relays { get; set; }
        public List<LldShutdowns>? LldShutdowns { get; set; }
    }
}
