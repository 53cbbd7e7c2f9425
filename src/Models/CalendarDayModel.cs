/*
 * Shapes calendar data. A calendar is a list of days, and each day lists its deliveries, alarm
 * events and leak tests. A detail wrapper holds at most one delivery, event or leak test detail.
 * Contact and tank-data-reset request shapes also live here.
 */
using Valdelio.Services;
using System.Collections.Generic;


namespace Valdelio.Models
{
    public class CalendarDayModel
    {
        public string Day { get; set; } = "";
        /// <summary>
        /// These lists are declared nullable but start empty, so they are null only if a caller or
        /// deserializer sets them to null.
        /// </summary>
        public List<DeliveryEventModel>? Deliveries { get; set; } = new  List<DeliveryEventModel>();
        public List<AlarmEventModel>? Events { get; set; } = new List<AlarmEventModel>();
        public List<LeakageEventModel>? LeakTests { get; set; } = new List<LeakageEventModel>();

    }

    public class CalendarModel
    {
        public List<CalendarDayModel> Calendar { get; set; } = new List<CalendarDayModel>();
    }

    public class CalendarEventDetailModel
    {
        public DeliveryEventDetailModel? Delivery { get; set; }
        public AlarmEventDetailModel? Event { get; set; }
        public LeakageEventDetailModel? LeakTest { get; set; }
    }

    public class CalendarDetailModel
    {
        public CalendarEventDetailModel CalendarDetail { get; set; } = new CalendarEventDetailModel();
    }

    public class ContactModel
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
    }

    public class CsldDataResetModel
    {
        /// <summary>
        /// This property is read and written in JSON as "number", not under its property name.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("number")]
        public uint TankNumber { get; set; }
        public bool All { get; set; }
    }

}
