/*
 * Describes relay outputs tied to tanks, sensors or leak detectors, and their settings. RelayModel
 * holds a relay's number, location and trigger statuses. The three derived relay types add only
 * the owning record's id, and the plural wrappers group relays under a device number. Fields
 * marked JsonIgnore, such as Id, polarity and auto-reset time, stay out of relay JSON, while
 * RelaySettingsModel exposes those settings.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Valdelio.Models
{
    public class RelayModel
    {
        [JsonIgnore]
        public long Id { get; set; }
        public long RelayNumber { get; set; }
        public int Location { get; set; }
        [JsonIgnore]
        public bool OffAtEventEnd { get; set; } = true;
        public long TriggerStatus { get; set; }
        public EventIdentity TriggerStatusEx { get; set; } = new EventIdentity();
        [JsonIgnore]
        public bool InvertPolarity { get; set; }
        [JsonIgnore]
        public long AutoResetTime { get; set; }

        /// <summary>
        /// Splits TriggerStatusEx into single-bit identities. For each group g from 1 to 3 and each
        /// bit b from 0 to 31, it builds v = 1 &lt;&lt; b. When HasFlag(v, g) holds, it adds a zero
        /// identity with SetFlag(v, g) applied. Example: with bit 2 of group 1 and bit 0 of group 3
        /// set, the list holds two entries, one with v 4 in group 1 and one with v 1 in group 3. An
        /// all-zero status yields a single zero identity, not an empty list.
        /// </summary>
        public List<EventIdentity> SingleTriggerStatusesEx()
        {
            List<EventIdentity> eidArray = new List<EventIdentity>();
            EventIdentity sum = new EventIdentity(0, 0, 0);
            if (TriggerStatusEx == sum)
            {
                eidArray.Add(sum);
                return eidArray;
            }

            for (int g = 1; g <= 3; ++g)
            {
                for (int b = 0; b < 32; ++b)
                {
                    long v = 1;
                    v <<= b;
                    EventIdentity eid = new EventIdentity(0, 0, 0);
                    if (TriggerStatusEx.HasFlag(v, g))
                    {
                        eid = eid.SetFlag(v, g);
                        eidArray.Add(eid);
                    }
                }
            }
            return eidArray;
        }
    }

    public class TankRelayModel : RelayModel
    {
        [JsonIgnore]
        public long TanksId { get; set; }
    }

    public class SensorRelayModel : RelayModel
    {
        [JsonIgnore]
        public long SensorsId { get; set; }
    }

    public class LldRelayModel : RelayModel
    {
        [JsonIgnore]
        public long LldsId { get; set; }
    }

    public class TankRelaysModel
    {
        public long TankNumber { get; set; }
        public List<TankRelayModel> Relays { get; set; }
    }

    public class SensorRelaysModel
    {
        public long SensorNumber { get; set; }
        public List<SensorRelayModel> Relays { get; set; }
    }

    public class LldRelaysModel
    {
        public long LldNumber { get; set; }
        public List<LldRelayModel> Relays { get; set; }
    }

    public class RelaySettingsModel
    {
        [JsonIgnore]
        public long Id { get; set; }
        public long RelayNumber { get; set; }
        public int Location { get; set; }
        public bool OffAtEventEnd { get; set; }
        public bool InvertPolarity { get; set; }
        public long AutoResetTime { get; set; }
    }

    public class RelaysSettingsModel
    {
        public List<RelaySettingsModel> RelaysSettings { get; set; }
    }
}
