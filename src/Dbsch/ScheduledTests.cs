/*
 * Holds one scheduled test for a device chosen by DeviceType and Number, with a test Type, a Time
 * and up to four optional real parameters, Param1 to Param4. Device, type and time are
 * non-nullable and read as 0 when absent from JSON.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch
{
    public class ScheduledTests
    {
        public ScheduledTests()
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

        public Int64 DeviceType { get; set; }
        public Int64 Number { get; set; }
        public Int64 Type { get; set; }
        public Int64 Time { get; set; }
        public double? Param1 { get; set; }
        public double? Param2 { get; set; }
        public double? Param3 { get; set; }
        public double? Param4 { get; set; }
    }
}
