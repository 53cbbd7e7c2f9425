/*
 * Holds one tank leak test record: level, volume, water and temperature readings at the start and
 * at the end, the two regression values, the hourly figure and the outcome flags. Every reading is
 * nullable, so a value that was never set stays distinguishable from zero.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch
{
    public class Leakages
    {
        /// <summary>
        /// Both stamps are read from the clock in UTC when the object is created; DeletedAt is not
        /// set here and starts null.
        /// </summary>
        public Leakages()
        {
            CreatedAt = DateTime.UtcNow;
            UpdatedAt = DateTime.UtcNow;
        }

        public Int64 Id { get; set; }

        /// <summary>
        /// The three timestamps carry JsonIgnore, so System.Text.Json neither writes them nor reads
        /// them back, and incoming JSON cannot change them.
        /// </summary>
        [JsonIgnore]
        public DateTime? CreatedAt { get; set; }
        [JsonIgnore]
        public DateTime? UpdatedAt { get; set; }
        [JsonIgnore]
        public DateTime? DeletedAt { get; set; }

        public Int64? TankNumber { get; set; }
        public Int64? LeakThreshold { get; set; }

        public Int64? InitialTime { get; set; }
        public double? InitialProductLevel { get; set; }
        public double? InitialProductVolume { get; set; }
        public double? InitialProductVolumeComp { get; set; }
        public double? InitialWaterLevel { get; set; }
        public double? InitialWaterVolume { get; set; }
        public double? InitialTemperature { get; set; }
        public Int64? InitialTankStatus { get; set; }

        public Int64? FinalTime { get; set; }
        public double? FinalProductLevel { get; set; }
        public double? FinalProductVolume { get; set; }
        public double? FinalProductVolumeComp { get; set; }
        public double? FinalWaterLevel { get; set; }
        public double? FinalWaterVolume { get; set; }
        public double? FinalTemperature { get; set; }
        public Int64? FinalTankStatus { get; set; }
        public double? FinalLeakedVolume { get; set; }

        public double? RegressionM { get; set; }
        public double? RegressionQ { get; set; }

        public double? HourlyLeakage { get; set; }
        public bool? Passed { get; set; }
        public bool? Aborted { get; set; }
        /// <summary>
        /// Valid is kept out of JSON while Passed and Aborted are written, so a client never sees
        /// it or sets it.
        /// </summary>
        [JsonIgnore]
        public bool? Valid { get; set; }
        public String? Reason { get; set; }
        public Int64? AutoLeakTestType { get; set; }
    }
}
