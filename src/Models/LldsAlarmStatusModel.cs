/*
 * Status snapshot for E-Modbus: a count, a last-modified time and one line-status entry per LLD.
 */
namespace Valdelio.Models;

/// Online event for E-Modbus (partial)
public class LldAlarmStatusModel {
    public long LineNumber { get; set; } = 0;
    public EventIdentity LineStatusEx { get; set; } = new EventIdentity();
    public long AckStatus { get; set; } = 0;
}

public class LldsAlarmStatusModel {
    public long Count { get; set; } = 0;
    public long LastModifiedOn { get; set; } = 0;
    /// <summary>
    /// The lowercase name stays llds under camel-case JSON naming as well.
    /// </summary>
    public List<LldAlarmStatusModel> llds { get; set; } = [];
}
