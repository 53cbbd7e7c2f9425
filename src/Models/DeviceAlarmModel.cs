/*
 * Holds device alarm data. An event carries its identity, device, time span and overstep. A change
 * record carries the alarm status identity, acknowledge state, measurement time and overstep.
 */
using System.Text.Json.Serialization;

namespace Valdelio.Models
{
    public class DeviceAlarmEventModel
    {
        public EventIdentity DeviceStatusEx { get; set; } = new EventIdentity();
        public long DeviceType { get; set; }
        public long DeviceNumber { get; set; }
        public long InitialTime { get; set; }
        public long FinalTime { get; set; }
        public double Overstep { get; set; }   // The overstep value of the alarm (if applicable)
    }

    public class DeviceAlarmChangeModel
    {
        /// <summary>
        /// Starts as (-1, 0, 0), while the last-set and last-clear identities start as (0, 0, 0).
        /// </summary>
        public EventIdentity AlarmStatusEx { get; set; } = new EventIdentity(-1, 0, 0);
        /// <summary>
        /// JsonIgnore keeps LastSetEx and LastClearEx out of JSON in both directions, so after
        /// deserialization they hold their defaults.
        /// </summary>
        [JsonIgnore]
        public EventIdentity LastSetEx { get; set; } = new EventIdentity(0, 0, 0);
        [JsonIgnore]
        public EventIdentity LastClearEx { get; set; } = new EventIdentity(0, 0, 0);
        public long AckStatus { get; set; }
        public long MeasuredOn { get; set; }
        public double Overstep { get; set; }   // The overstep value of the alarm (if applicable)
    }
}
