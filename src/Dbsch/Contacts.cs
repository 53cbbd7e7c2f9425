/*
 * Contact record with name, email and phone, linked to notifications and scheduled actions through
 * join-entity lists; its audit timestamps are left out of System.Text.Json output.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch;
public class Contacts
{
    public Contacts()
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

    public long Id { get; set; }

    public string Name { get; set; }

    public string Email { get; set; }

    public string Phone { get; set; }

    /// <summary>
    /// The constructor does not create these lists, so both are null until assigned.
    /// </summary>
    public List<NotificationsContacts> Notifications { get; set; }

    public List<ScheduledActionsContacts> ScheduledActions { get; set; }

}
