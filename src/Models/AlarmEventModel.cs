/*
 * Plain data carriers for alarm events and their details, read and written with System.Text.Json.
 * Attributes rename only some properties on the wire, so the JSON key "id" fills the Ids list
 * while "eventId" fills the numeric Id. Every other name follows the serializer's naming policy.
 * The nested enums give names to Source and LocationType codes.
 */
using System.Text.Json.Serialization;

namespace Valdelio.Models
{
    public class AlarmEventModel
    {
        [JsonPropertyName("eventId")]
        public long                 Id { get; set; } = default;
        /// <summary>
        /// Type and State are chars, which System.Text.Json writes as one-character strings; the
        /// default is the null character.
        /// </summary>
        public char                 Type { get; set; } = (char)0;
        public long                 Source { get; set; }
        public char                 State { get; set; } = default;
        /// <summary>
        /// Time and Timestamp are separate properties that nothing here keeps in step; an unset
        /// Time stays DateTime.MinValue.
        /// </summary>
        public DateTime             Time { get; set; } = default(DateTime);
        public long                 Timestamp { get; set; } = default;
        public string? TankName { get; set; } = default;
        public string? Description { get; set; } = default;
        public long                 LocationType {  get; set; }
        public long                 LocationNumber { get; set; }
        [JsonPropertyName("tankStatus")]
        public long                 ProbeStatus { get; set; }
        public long                 AckStatus { get; set; }
        /// <summary>
        /// Starts as an empty list, so it is not null unless the JSON itself sets it to null.
        /// </summary>
        [JsonPropertyName("id")]
        public List<long> Ids { get; set; } = new List<long>();
        /// <summary>
        /// Created up front like Ids, so ProbeStatusEx is usable without a null check when
        /// "tankStatusEx" is absent.
        /// </summary>
        [JsonPropertyName("tankStatusEx")]
        public EventIdentity ProbeStatusEx { get; set; } = new EventIdentity();

        /// <summary>
        /// Source codes, the event id's band (tank alarms 2000000, deliveries 3000000, leak tests
        /// 4000000), as the calendar reads them.
        /// </summary>
        public enum AlarmEventSource
        {
            DeviceEvent = 2,
            Delivery = 3,
            LeakageTestEvent = 4,
        }

        /// <summary>
        /// LocationType codes; a tank is 0, as for leak tests.
        /// </summary>
        public enum AlarmLocationType
        {
            Tank = 0,
        }
    }

    /// <summary>
    /// Holds the start, ending and acknowledge moments, each as a DateTime plus a separate long
    /// timestamp, with the same eventId/id key mapping as AlarmEventModel.
    /// </summary>
    public class AlarmEventDetailModel
    {
        [JsonPropertyName("eventId")]
        public long                 Id { get; set; } = default;
        public DateTime             StartTime { get; set; } = default(DateTime);
        public long                 StartTimestamp { get; set; } = default;
        public DateTime             EndingTime { get; set; } = default(DateTime);
        public long                 EndingTimestamp { get; set; } = default;
        public DateTime             AcknowledgeTime { get; set; } = default(DateTime);
        public long                 AcknowledgeTimestamp { get; set; } = default;
        public string? Description { get; set; } = default;
        [JsonPropertyName("id")]
        public List<long> Ids { get; set; } = new List<long>();
    }


}
