namespace Valdelio.Models;

/// <summary>
/// Leakage model. Represents the state of a leakage test
/// </summary>
public class LeakageModelGroups : LeakageModel {                        
    /// <summary>
    /// TankGroup 0 with an empty name and empty id array is the default when no group is set.
    /// </summary>
    public long TankGroup { get; set; } = 0;
    public string TankGroupName { get; set; } = "";
    public long[] TankGroupIds { get; set; } = [];
}
