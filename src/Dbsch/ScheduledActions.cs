/*
 * Holds one scheduled action: its timing (Occurrence, Repetition, TimeOfDay, StartTimestamp), the
 * devices it targets, the action or report it runs, its email and print flags, a misfire rule and
 * ExecutedOn. Contacts are linked through ScheduledActionsContacts, which carries both ids and
 * both objects.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch
{
    public class ScheduledActions
    {
        public ScheduledActions()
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
        public Int64 Occurrence { get; set; }
        public Int64 Repetition { get; set; }
        public Int64 TimeOfDay { get; set; }
        public Int64 StartTimestamp { get; set; }
        /// <summary>
        /// DeviceNumbers defaults to an empty string, so it is never null on a new instance;
        /// DeviceAll is a separate flag beside it.
        /// </summary>
        public String DeviceNumbers { get; set; } = String.Empty;
        public Int64 ActionType { get; set; }
        public Int64 DeviceType { get; set; }
        public bool DeviceAll { get; set; }
        public Int64 ReportType { get; set; }
        public bool Email { get; set; }
        public bool Print { get; set; }
        public Int64 MisfireInstruction { get; set; }
        public Int64 ExecutedOn { get; set; }

        /// <summary>
        /// Contact links start null; as in Notifications, each link refers back to its parent.
        /// </summary>
        public List<ScheduledActionsContacts>? Contacts { get; set; }
    }

    public class ScheduledActionsContacts
    {
        public Int64 ScheduledActionsId { get; set; }
        public Int64 ContactsId { get; set; }
        public ScheduledActions? ScheduledAction { get; set; }
        public Contacts? Contact { get; set; }
    }
}
