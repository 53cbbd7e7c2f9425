namespace Valdelio.Models;

/// <summary>
/// Inventory restore process status of LM800/LS500.
/// <list type="table">
///     <listheader>
///         <term>Value</term>
///         <description>Description</description>
///     </listheader>
///     <item>
///         <term>ProcessState</term>
///         <description>Inventory restore process state:
///         <list type="table">
///             <listheader>
///                 <term>Code</term>
///                 <description>Description
///                 </description>
///             </listheader>
///             <item>
///                 <term>0</term>
///                 <description>Idle</description>
///             </item>
///             <item>
///                 <term>1</term>
///                 <description>In progress</description>
///             </item>
///             <item>
///                 <term>2</term>
///                 <description>Completed</description>
///             </item>
///         </list>
///         </description>
///     </item>
///     <item>
///         <term>RecordsCount</term>
///         <description>Number of elements in the inventory restored queue</description>
///     </item>
///     <item>
///         <term>CurrentRecordIdx</term>
///         <description>Number of elements processed during the restore process</description>
///     </item>
/// </list>
/// </summary>
public class OfflineModel
{
	/// <summary>
	/// Codes: 0 idle, 1 in progress, 2 completed.
	/// </summary>
	public int ProcessState { get; set; }
	public int RecordsCount { get; set; }
	/// <summary>
	/// Counts up toward RecordsCount while a restore runs.
	/// </summary>
	public int CurrentRecordIdx { get; set; }

	/// <summary>
	/// Puts the state back to idle with zero counts, ready for a new restore.
	/// </summary>
	public void Reset()
	{
		ProcessState = 0;
		RecordsCount = 0;
		CurrentRecordIdx = 0;
	}
}
