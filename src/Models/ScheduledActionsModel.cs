/*
 * Describes a scheduled action with its recurrence, target devices and report delivery options. A
 * smaller record pairs an action Id with the time it was executed.
 */
using System.Collections.Generic;

namespace Valdelio.Models
{
    public class ScheduledActionModel
    {
        public long Id { get; set; }
        public long Occurrence { get; set; }
        public long Repetition { get; set; }
        public long TimeOfDay { get; set; }
        public long StartTimestamp { get; set; }
        public long ActionType { get; set; }

        public long DeviceType { get; set; }
        public bool DeviceAll { get; set; }
        /// <summary>
        /// DeviceNumbers starts as an empty list, so it is not null after construction. Contacts
        /// has no initializer and stays null until set.
        /// </summary>
        public List<long> DeviceNumbers { get; set; } = new List<long>();

        public long ReportType { get; set; }
        public bool Email { get; set; }
        public bool Print { get; set; }
        public long MisfireInstruction { get; set; }
        public List<ContactModel> Contacts { get; set; }
        public long ExecutedOn { get; set; }
    }

    public class ScheduledActionExecutionModel
    {
        public long Id { get; set; }
        public long ExecutedOn { get; set; }
    }
}
