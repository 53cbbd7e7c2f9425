/*
 * A plain property holder for one module's diagnostics: for totals, total errors, processed and
 * processed errors it keeps a command string, a counter and a timestamp, and all the strings start
 * empty.
 */
using Valdelio.Profiles;
using Valdelio.AtgNotification;
using System.Net.NetworkInformation;

namespace Valdelio.AtgNotification
{
	public class sDiagnostic
	{
		public uint ModuleId { get; set; }
		public long InitialTime { get; set; }
		public uint Status { get; set; }
		public string TotalCommand { get; set; } = "";
		public uint TotalCounter { get; set; }
		public long TotalTimeStamp { get; set; }
		public string TotalErrorCommand { get; set; } = "";
		public uint TotalErrorCounter { get; set; }
		public long TotalErrorTimeStamp { get; set; }
		public string ProcessedCommand { get; set; } = "";
		public uint ProcessedCounter { get; set; }
		public long ProcessedTimeStamp { get; set; }
		public string ProcessedErrorCommand { get; set; } = "";
		public uint ProcessedErrorCounter { get; set; }
		public long ProcessedErrorTimeStamp { get; set; }
	};

}
