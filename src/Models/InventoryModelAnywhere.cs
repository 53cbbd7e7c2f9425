/*
 * Carries one inventory reading for a tank, deserialized with System.Text.Json. Every property has
 * an explicit JSON name, so renaming a C# property leaves the wire format unchanged, while editing
 * an attribute changes it. Numeric fields default to zero, so a key missing from the JSON reads as
 * 0 rather than as absent.
 */
using System.Text.Json.Serialization;

namespace Valdelio.Models
{
    public class InventoryModelAnywhere
    {
        [JsonPropertyName("tankNumber")]
        public long                                     TankNumber { get; set; } = default;
        [JsonPropertyName("measuredOn")]
        public long                                     MeasuredOn { get; set; } = default;
        /// <summary>
        /// The C# name differs from the wire name: ProbeStatus is read from and written to
        /// "tankStatus".
        /// </summary>
        [JsonPropertyName("tankStatus")]
        public long                                     ProbeStatus { get; set; } = default;
        [JsonPropertyName("productLevel")]
        public double                                   ProductLevel { get; set; } = default;
        [JsonPropertyName("productVolume")]
        public double                                   ProductVolume { get; set; } = default;
        /// <summary>
        /// Comp-suffixed fields are separate values beside their raw counterparts; the model does
        /// not derive one from the other.
        /// </summary>
        [JsonPropertyName("productVolumeComp")]
        public double                                   ProductVolumeComp { get; set; } = default;
        [JsonPropertyName("waterLevel")]
        public double                                   WaterLevel { get; set; } = default;
        [JsonPropertyName("waterVolume")]
        public double                                   WaterVolume { get; set; } = default;
        [JsonPropertyName("temperature")]
        public double                                   Temperature { get; set; } = default;
        [JsonPropertyName("temperatureComp")]
        public double                                   TemperatureComp { get; set; } = default;
        [JsonPropertyName("density")]
        public double                                   Density { get; set; } = default;
        [JsonPropertyName("densityComp")]
        public double                                   DensityComp { get; set; } = default;
        [JsonPropertyName("ullage")]
        public double                                   Ullage { get; set; } = default;
        [JsonPropertyName("weight")]
        public double                                   Weight { get; set; } = default;
        /// <summary>
        /// Built eagerly, so ProbeStatusEx is non-null even when "tankStatusEx" is missing from the
        /// JSON.
        /// </summary>
        [JsonPropertyName("tankStatusEx")]
        public EventIdentity                            ProbeStatusEx { get; set; } = new EventIdentity();
    }
}
