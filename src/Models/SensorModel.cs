/*
 * Models sensors, their alarm events and their alarm history. SensorModel carries a sensor's
 * configuration, with physical channels and thresholds that start as empty arrays.
 * SensorAlarmModel records one measured status. SensorAlarmHistoryModel combines an alarm with the
 * sensor's descriptive fields. Several properties are renamed in JSON, such as SensorDescription
 * to sensorName and LocationType to associationType.
 */
using System.Text.Json.Serialization;

namespace Valdelio.Models
{
    public class SensorAlarmModel
    {
        public long Id { get; set; }
        public long SensorNumber { get; set; }
        public long MeasuredOn { get; set; }
        public double ProductLevel { get; set; }
        public double WaterLevel { get; set; }
        public double SensorValue { get; set; }
        public long SensorStatus { get; set; }
        public long AckStatus { get; set; }
        public EventIdentity SensorStatusEx { get; set; } = new EventIdentity();
        /// <summary>
        /// SensorStatusExSet and SensorStatusExClear are excluded from JSON, so only SensorStatusEx
        /// is sent or read.
        /// </summary>
        [JsonIgnore]
        public EventIdentity SensorStatusExSet { get; set; } = new EventIdentity();
        [JsonIgnore]
        public EventIdentity SensorStatusExClear { get; set; } = new EventIdentity();
    }

    /// <summary>
    /// Its sensor fields use the same JSON names as SensorModel, so a history entry exposes
    /// sensorName, sensorModel and the association keys just as the sensor record does. It has no
    /// Id.
    /// </summary>
    public class SensorAlarmHistoryModel
    {
        public long SensorNumber { get; set; }
        public long MeasuredOn { get; set; }
        public double ProductLevel { get; set; }
        public double WaterLevel { get; set; }
        public double SensorValue { get; set; }
        public long SensorStatus { get; set; }
        public long AckStatus { get; set; }
        public EventIdentity SensorStatusEx { get; set; } = new EventIdentity();
        [JsonPropertyName("sensorName")]
        public string SensorDescription { get; set; }
        [JsonPropertyName("sensorModel")]
        public string ModelDescription { get; set; }
        public long SensorType { get; set; }
        public bool Enabled { get; set; }
        [JsonPropertyName("associationType")]
        public long LocationType { get; set; }
        [JsonPropertyName("associationAddress")]
        public long LocationNumber { get; set; }
    }

    public class SensorModel
    {
        [JsonIgnore]
        public long Id { get; set; }
        public long SensorNumber { get; set; }
        [JsonPropertyName("sensorName")]
        public string SensorDescription { get; set; }
        [JsonPropertyName("sensorModel")]
        public string ModelDescription { get; set; }
        public long SensorType { get; set; }
        public bool Enabled { get; set; }
        [JsonPropertyName("associationType")]
        public long LocationType { get; set; }
        [JsonPropertyName("associationAddress")]
        public long LocationNumber { get; set; }
        public string Serial { get; set; }
        public bool Internal { get; set; }
        public bool Compliance { get; set; }

        /// <summary>
        /// Empty arrays rather than null let code enumerate a new sensor's channels and thresholds
        /// without a null check. The setters still accept null.
        /// </summary>
        public SensorChannelSetup[] PhysicalChannels { get; set; } = new SensorChannelSetup[0];
        public SensorChannelThreshold[] Thresholds { get; set; } = new SensorChannelThreshold[0];
    }

    public class SensorChannelSetup
    {
        public long Id { get; set; }
        public long Type { get; set; }
        public long Device { get; set; }
        public long Address { get; set; }
        [JsonPropertyName("normalClosed")]
        public bool NormallyClosed { get; set; }
    }

    public class SensorChannelThreshold
    {
        public long Id { get; set; }
        public double Value { get; set; }
    }

    /// <summary>
    /// Pairs a relay number with a TriggerStatusEx, like RelayModel, plus an Internal flag. Its
    /// TriggerStatusEx starts as a new EventIdentity rather than null.
    /// </summary>
    public class SensorChannelRelay
    {
        public long Id { get; set; }
        public long RelayNumber { get; set; }
        public bool Internal { get; set; }
        public EventIdentity TriggerStatusEx { get; set; } = new EventIdentity();
    }
}
