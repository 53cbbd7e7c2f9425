/*
 * Holds one alarm record for a sensor: the product and water levels and the sensor value at
 * MeasuredOn, three status words and an acknowledgement status. Each status word has Set and Clear
 * companions that, like EltanoOn and the timestamps, stay out of JSON.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch
{
    public class SensorAlarms
    {
        public SensorAlarms()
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

        public Int64? SensorNumber { get; set; }
        public Int64? MeasuredOn { get; set; }
        public double? ProductLevel { get; set; }
        public double? WaterLevel { get; set; }
        public double? SensorValue { get; set; }

        /// <summary>
        /// The status words are nullable here, while their Set and Clear companions are plain Int64
        /// and start at 0.
        /// </summary>
        public Int64? SensorStatus { get; set; }
        public Int64? AckStatus { get; set; }
        [JsonIgnore]
        public Int64 SensorStatusSet { get; set; }
        [JsonIgnore]
        public Int64 SensorStatusClear { get; set; }

        public Int64? SensorStatus2 { get; set; }
        [JsonIgnore]
        public Int64 SensorStatus2Set { get; set; }
        [JsonIgnore]
        public Int64 SensorStatus2Clear { get; set; }

        public Int64? SensorStatus3 { get; set; }
        [JsonIgnore]
        public Int64 SensorStatus3Set { get; set; }
        [JsonIgnore]
        public Int64 SensorStatus3Clear { get; set; }

        [JsonIgnore]
        public Int64? EltanoOn { get; set; } = 0;
    }
}
