using System.Linq;

namespace Valdelio.Models
{
    /// <summary>
    /// Counters for one outgoing channel.
    /// </summary>
    public class DiagnosticSendModel
    {
        public long SendTime { get; set; }         // Time of the last send. If 0 it hasn't been used yet
        public long Uploaded { get; set; }         // Number of events that were successfully uploaded
        public long Waiting { get; set; }          // Number of events the system has to attempt to send
        public long Lost { get; set; }             // Number of events the system had to give up wating for a server to accept
        /// <summary>
        /// Sets all counters back to zero, so SendTime is 0 again, meaning never used.
        /// </summary>
        public void Reset() { SendTime = 0;  Uploaded = 0;  Waiting = 0;  Lost = 0; }
    }

    public class DiagnosticAnywhereModel
    {
        public DiagnosticSendModel Inventory { get; set; } = new DiagnosticSendModel();
        public DiagnosticSendModel Delivery { get; set; } = new DiagnosticSendModel();
        public DiagnosticSendModel TankAlarm { get; set; } = new DiagnosticSendModel();
        public long InitialTime { get; set; } = 0;                    // At which time the monitoring of the Anywhere dispatcher started up
                                                                   // Hence time 0 to the data collection to this Anywhere module
        public long Status { get; set; }

        /// <summary>
        /// Resets the three channel counters, and also InitialTime and Status.
        /// </summary>
        public void Reset()
        {
            Inventory.Reset(); Delivery.Reset(); TankAlarm.Reset();
            InitialTime = 0; Status = 0;
        }
    }

    /// <summary>
    /// Request counters for the Modbus TCP server. Each counter is kept with the time and text of
    /// its latest command.
    /// </summary>
    public class DiagnosticModbusModel
    { 
        public uint ModuleId { get; set; }
        public long InitialTime { get; set; } = 0;                    // At which time the monitoring of the Anywhere dispatcher started up
                                                                      // Hence time 0 to the data collection to this Anywhere module
        public uint Status { get; set; }

        /// <summary>
        /// Counts every request received, whether valid or not.
        /// </summary>
        public uint  TotalCounter { get; set; } = 0;                        // Total ammount of commands processed as general incomming data from Modbus master
        public long  TotalTimeStamp { get; set; } = 0;                      // TotalCounter timestamp
        public string?  TotalCommand { get; set; } = null;                  // Total Command Content

        public uint TotalErrorCounter { get; set; } = 0;                    // If command is incorrect
        public long TotalErrorTimeStamp { get; set; } = 0;                  // Error TimeStamp
        public string? TotalErrorCommand { get; set; } = null;              // Total erroneous command

        /// <summary>
        /// Counts only requests that were processed after the register checks passed.
        /// </summary>
        public uint ProcessedCounter { get; set; } = 0;                     // Total ammount of modbus commands processed if correct static condition registers checked
        public long ProcessedTimeStamp { get; set; } = 0;                   // Processed Counter Timestamp
        public string? ProcessedCommand { get; set; } = null;               // Command that was processed

        public uint ProcessedErrorCounter { get; set; } = 0;                // All commands that involved an error status reply : invalid register, invalid function,...
        public long ProcessedErrorTimeStamp { get; set; } = 0;              // timestamp of last error in processing
        public string? ProcessedErrorCommand { get; set; } = null;          // command that generated error reply
    }

    /// <summary>
    /// Each channel stays null until used, so an unused channel is left out of the data (or sent as
    /// null) instead of appearing as zeros.
    /// </summary>
    public class DiagnosticPushDataModel
    {
        public DiagnosticSendModel? EltanoInventory { get; set; } = null;
        public DiagnosticSendModel? EltanoDelivery { get; set; } = null;
        public DiagnosticSendModel? EltanoTransaction { get; set; } = null;
        public DiagnosticSendModel? EltanoTankAlarm { get; set; } = null;
        public DiagnosticSendModel? EltanoSensorAlarm { get; set; } = null;
        public DiagnosticSendModel? EltanoLldAlarm { get; set; } = null;
        public DiagnosticSendModel? Email { get; set; } = null;
        public DiagnosticSendModel? Print { get; set; } = null;
        public long NotificationsInitialTime { get; set; } = 0;        // At which time the monitoring of the notifications dispatcher started up
                                                                       // Hence time 0 to the data collection to this module
        public DiagnosticAnywhereModel? Anywhere { get; set; } = null; // Eltano Anywhere interface monitoring
        public DiagnosticModbusModel? Modbus { get; set; } = null;     // Modbus Protocol TCP/IP monitoring
    }
}
