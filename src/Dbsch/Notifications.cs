/*
 * Holds one notification kind, identified by Key and Name, with flags for email, print and SMS
 * delivery. NotificationsContacts links it to contacts by carrying both ids and both objects.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch
{
    public class Notifications
    {
        public Notifications()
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

        public Int64? Key { get; set; }
        public String? Name { get; set; }
        public bool Email { get; set; }
        public bool Print { get; set; }
        public bool Sms { get; set; }

        /// <summary>
        /// Contact links start null; each link points back to its Notifications, so when both sides
        /// are loaded the object graph loops back on itself.
        /// </summary>
        public List<NotificationsContacts>? Contacts { get; set; }
    }

    public class NotificationsContacts
    {
        public Int64 NotificationsId { get; set; }
        public Int64 ContactsId { get; set; }
        public Notifications? Notification { get; set; }
        public Contacts? Contact { get; set; }
    }
}
