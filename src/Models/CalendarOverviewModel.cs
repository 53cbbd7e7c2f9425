/*
 * Summarizes a calendar by date. Five alarm categories and deliveries each map a date string to
 * the IDs of the records on that date. Alarm entries also flag whether any of those alarms is
 * still active.
 */
using Valdelio.Services;
using System.Collections.Generic;

namespace Valdelio.Models
{
    public class CalendarOverviewModel
    {
        public List<CalendarAlarmOverviewModel> SensorAlarms { get; set; } = new List<CalendarAlarmOverviewModel>();
        public List<CalendarAlarmOverviewModel> LldAlarms { get; set; } = new List<CalendarAlarmOverviewModel>();
        public List<CalendarAlarmOverviewModel> TankAlarms { get; set; } = new List<CalendarAlarmOverviewModel>();
        public List<CalendarAlarmOverviewModel> LeakagesAlarms { get; set; } = new List<CalendarAlarmOverviewModel>();
        public List<CalendarAlarmOverviewModel> LldLeakagesAlarms { get; set; } = new List<CalendarAlarmOverviewModel>();

        /// <summary>
        /// Unlike the alarm lists, this one is nullable, though it starts empty.
        /// </summary>
        public List<CalendarEventOverviewModel>? Deliveries { get; set; } = new List<CalendarEventOverviewModel>();
    }

    public class CalendarEventOverviewModel
    {
        public string Date { get; set; }
        public List<long> IDs { get; set; } = new List<long>();
    }

    public class CalendarAlarmOverviewModel
    {
        public string Date { get; set; }
        public bool IsAnyAlarmInActiveState { get; set; }
        public List<long> IDs { get; set; } = new List<long>();
    }
}
