using Valdelio.Models;

namespace Valdelio.Services
{
    /// <summary>
    /// One scheduled action as the scheduler runs it, built from a ScheduledActions row.
    /// </summary>
    public class EventConfig
    {
        public long Id { get; set; }
        public SimpleSchedulerConstants.eOccurrenceType OccurrenceType { get; set; }
        public long Repetition { get; set; }
        public DateTime StartDateTime { get; set; }
        public SimpleSchedulerConstants.eActionType ActionType { get; set; }
        public long DeviceType { get; set; }
        public long ReportType { get; set; }
        public SimpleSchedulerConstants.eMisfireInstructionType MisfireInstruction { get; set; }
        public bool Email { get; set; }
        public bool Print { get; set; }
        public bool ForAllDevices { get; set; }
        public List<long> DevicesList { get; set; } = new List<long>();
        public List<ContactModel> Contacts { get; set; }
        public DateTime ExecutedDateTime { get; set; }

        public void CopyFrom(EventConfig other)
        {
            Id = other.Id;
            OccurrenceType = other.OccurrenceType;
            Repetition = other.Repetition;
            StartDateTime = other.StartDateTime;
            ActionType = other.ActionType;
            DeviceType = other.DeviceType;
            ReportType = other.ReportType;
            MisfireInstruction = other.MisfireInstruction;
            Email = other.Email;
            Print = other.Print;
            ForAllDevices = other.ForAllDevices;
            DevicesList = other.DevicesList;
            Contacts = other.Contacts;
            ExecutedDateTime = other.ExecutedDateTime;
        }

        public override string ToString()
        {
            return $"Id: {Id}, Occurrence: {OccurrenceType}, Repetition: {Repetition}, Start: {StartDateTime}, " +
                   $"Action: {ActionType}, DeviceType: {DeviceType}, ReportType: {ReportType}, Misfire: {MisfireInstruction}, " +
                   $"Email: {Email}, Print: {Print}, AllDevices: {ForAllDevices}, " +
                   $"Devices: [{string.Join(",", DevicesList)}], " +
                   $"Contacts: [{string.Join(",", Contacts.Select(c => c.Email))}], " +
                   $"Executed: {ExecutedDateTime}";
        }
    }
}
