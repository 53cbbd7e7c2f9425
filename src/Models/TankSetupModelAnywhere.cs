/*
 * Carries a tank's configuration in System.Text.Json form: identity, product, probe, level
 * offsets, alarm thresholds, capacity and group. Several C# names differ from their JSON keys, so
 * the attribute, not the property name, sets each key. Numbers default to zero, and strings and
 * TankGroupName default to null.
 */
using System.Text.Json.Serialization;

namespace Valdelio.Models
{
    public class TankSetupModelAnywhere
    {
        [JsonPropertyName("tankNumber")]
        public long         TankNumber { get; set; } = default;
        [JsonPropertyName("tankDescription")]
        public string ?     TankDescription { get; set; } = default;
        [JsonPropertyName("productFamily")]
        public long         ProductFamily { get; set; } = default;
        /// <summary>
        /// ProductFamilyName is read from "productName" and Serial from "probeSerial".
        /// </summary>
        [JsonPropertyName("productName")]
        public string ?     ProductFamilyName { get; set; } = default;
        [JsonPropertyName("probeSerial")]
        public string ?     Serial { get; set; } = default;
        [JsonPropertyName("enabled")]
        public bool         Enabled { get; set; } = default;
        /// <summary>
        /// The two offsets map to "offsetProductLevel" and "offsetWaterLevel".
        /// </summary>
        [JsonPropertyName("offsetProductLevel")]
        public double       OffsetProduct { get; set; } = default;
        [JsonPropertyName("offsetWaterLevel")]
        public double       OffsetWater { get; set; } = default;
        [JsonPropertyName("waterMinFloatLevel")]
        public double       WaterMinFloatLevel { get; set; } = default;

        // Alarms thresholds
        [JsonPropertyName("alarmHHLevel")]
        public double       AlarmHh { get; set; } = default;
        /// <summary>
        /// Each alarm property drops the "Level" suffix of its key; for example, AlarmH is stored
        /// under "alarmHLevel".
        /// </summary>
        [JsonPropertyName("alarmHLevel")]
        public double       AlarmH { get; set; } = default;
        [JsonPropertyName("alarmLLevel")]
        public double       AlarmL { get; set; } = default;
        [JsonPropertyName("alarmLLLevel")]
        public double       AlarmLl { get; set; } = default;
        [JsonPropertyName("alarmWaterLevel")]
        public double       AlarmWater { get; set; } = default;
        /// <summary>
        /// SafeWorkingCapacity maps to "workingCapacity".
        /// </summary>
        [JsonPropertyName("workingCapacity")]
        public double       SafeWorkingCapacity { get; set; } = default;
        [JsonPropertyName("probeType")]
        public long         ProbeType { get; set; } = default;
        [JsonPropertyName("maxLevel")]
        public double       MaxLevel { get; set; } = default;
        [JsonPropertyName("maxVolume")]
        public double       MaxVolume { get; set; } = default;
        [JsonPropertyName("tankGroup")]
        public long         TankGroup { get; set; } = default;
        /// <summary>
        /// TankGroupName is a nullable array of longs and stays null when the key is absent.
        /// </summary>
        [JsonPropertyName("tankGroupName")]
        public long[] ?     TankGroupName { get; set; } = default;
    }
}
