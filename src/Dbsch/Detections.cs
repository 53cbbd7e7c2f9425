/*
 * Entity describing one detected device: where it sits (module, address, position), its identity
 * (serial, model, software version) and probe details such as length, float count, five positions
 * and two coefficients. The constructor stamps UTC creation and update times, and all three
 * timestamps are kept out of JSON.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch {
public partial class Detections
    {
        public Detections()
        {
            // Separate clock reads, so CreatedAt and UpdatedAt may differ slightly.
            CreatedAt = DateTime.UtcNow;
            UpdatedAt = DateTime.UtcNow;
        }

        public long Id { get; set; }
        [JsonIgnore]
        public DateTime? CreatedAt { get; set; }
        [JsonIgnore]
        public DateTime? UpdatedAt { get; set; }
        [JsonIgnore]
        public DateTime? DeletedAt { get; set; }
        public long? Module { get; set; }
        public long? ModuleAddress { get; set; }
        public long? Position { get; set; }
        public long? SubPosition { get; set; }
        public long? Device { get; set; }
        public string? Serial { get; set; }
        public long? SoftwareVersion { get; set; }
        public long? NumberOfFloats { get; set; }
        public double? ProbeLength { get; set; }
        public long? ProbeType { get; set; }
        public long? Model { get; set; }
        public string? ModelName { get; set; }
        public string? Description { get; set; }
        public long? Capability { get; set; }
        /// <summary>
        /// Non-nullable, unlike most fields here, so it reads 0 when never assigned.
        /// </summary>
        public long DeviceServer { get; set; }
        public double? Th1Position { get; set; }
        public double? Th2Position { get; set; }
        public double? Th3Position { get; set; }
        public double? Th4Position { get; set; }
        public double? Th5Position { get; set; }
        public double? CoeffA { get; set; }
        public double? CoeffB { get; set; }
    }
}
