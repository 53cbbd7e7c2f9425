/*
 * Holds one tank reading taken at MeasuredOn: product and water level and volume, temperature,
 * density and their Comp values, plus three probe status words. The tank is referenced by both
 * TankId and TankNumber, which are nullable and set independently.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch
{
    public class Measurements
    {
        public Measurements()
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

        public Int64? TankId { get; set; }
        public Int64? TankNumber { get; set; }
        public Int64? MeasuredOn { get; set; }
        public double? ProductLevel { get; set; }
        public double? ProductVolume { get; set; }
        public double? ProductVolumeComp { get; set; }
        public double? WaterLevel { get; set; }
        public double? WaterVolume { get; set; }
        public double? Temperature { get; set; }
        public double? TemperatureComp { get; set; }
        public Int64? ProbeStatus { get; set; }
        public double? DensityLevel { get; set; }
        public double? Density { get; set; }
        public double? DensityComp { get; set; }
        public Int64? ProbeStatus2 { get; set; }
        public Int64? ProbeStatus3 { get; set; }

        /// <summary>
        /// Starts at 0 on every new instance and is never written to or read from JSON, so clients
        /// cannot change it.
        /// </summary>
        [JsonIgnore]
        public Int64? EltanoOn { get; set; } = 0;
    }
}
