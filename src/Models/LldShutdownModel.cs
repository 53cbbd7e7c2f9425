using System.Text.Json.Serialization;

namespace Valdelio.Models;

/// <summary>
/// Maglink.Models.LldShutdownModel Summary
/// LLD shutdown properties for an LLD.
///
/// Devices and their status codes that can shutdown the LLD
/// <para>SCO</para>                                     m_abStatScos[m_nScoNumber][uE]
///        case STAT_SCO01_T1_HIGH :      bit = 0x0100;    break;
///        case STAT_SCO01_T2_HIGH :      bit = 0x0200;    break;
///        case STAT_SCO01_T1_LOW :       bit = 0x0400;    break;
///        case STAT_SCO01_T2_LOW :       bit = 0x0800;    break;
///        case STAT_SCO01_RELAY_A :      bit = 0x1000;    break;
///        case STAT_SCO01_RELAY_B :      bit = 0x2000;    break;
///        case STAT_SCO01_SCALE :        bit = 0x4000;    break;
/// <para>STP</para>     m_abStatStps[m_nStpNumber][uE]
///        case STAT_STP_HOOK :         bit = 0x01;    break;
///        case STAT_STP_ALARM :        bit = 0x02;    break;
///        case STAT_STP_PAUSE :        bit = 0x04;    break;
///        case STAT_STP_PAUSE_LOST :   bit = 0x08;    break;
///        case STAT_STP_REJECTION :    bit = 0x10;    break;
///        case STAT_STP_ACK :          bit = 0x20;    break;
///        case STAT_STP_START :        bit = 0x40;    break;
/// <para>SIU</para>     m_abStatSius[m_nSiuNumber][uE]
///        case STAT_SIU01_LEAK_GENERATOR :    bit = 0x0001;    break;
///        case STAT_SIU01_SENSOR :            bit = 0x0002;    break;
///        case STAT_SIU01_ELECTROVALVE :      bit = 0x0004;    break;
/// <para>HUB</para>     m_pStatHub
///        case STAT_HUB_ALARM :    bit = 0x0001;    break;
///        case STAT_HUB_SENSOR :   bit = 0x0002;    break;
/// </summary>
public class LldShutdownModel
{
    /// <summary>
    /// Id and LldsId are storage keys left out of JSON.
    /// </summary>
    [JsonIgnore]
    public long Id { get; set; } = 0;
    [JsonIgnore]
    public long LldsId { get; set; } = 0;
    /// <summary>
    /// GLS device attached to this LLD for automatic shutdown
    /// <list type="table">
    ///     <listheader>
    ///         <term>Code</term>
    ///         <description>Device description
    ///         </description>
    ///     </listheader>
    ///     <item>
    ///         <term>6</term>
    ///         <description>Sensor>Type>SCO</description>
    ///     </item>
    ///     <item>
    ///         <term>3</term>
    ///         <description>Sensor>Type>STP</description>
    ///     </item>
    ///     <item>
    ///         <term>21</term>
    ///         <description>Sensor>Type>SIU</description>
    ///     </item>
    ///     <item>
    ///         <term>20</term>
    ///         <description>Sensor>Type>HUB</description>
    ///     </item>
    /// </list>
    /// </summary>
    public long DeviceType { get; set; }    
    /// <summary>
    /// Device number (SCO = 0,1 STP = 0*8, SIU = 0,1 HUB = 0)
    /// </summary>
    public long DeviceNumber { get; set; }        
    /// <summary>
    /// Status bits that have to be set to shutdown STP
    /// </summary>
    public long TriggerStatus { get; set; }
    /// <summary>
    /// Extended form of TriggerStatus, starting with no bits set.
    /// </summary>
    public EventIdentity TriggerStatusEx { get; set; } = new EventIdentity();
    /// <summary>
    /// <list type="table">
    ///     <listheader>
    ///         <term>Value</term>
    ///         <description>Description
    ///         </description>
    ///     </listheader>
    ///     <item>
    ///         <term>0</term>
    ///         <description>Shutdown</description>
    ///     </item>
    ///     <item>
    ///         <term>1</term>
    ///         <description>Warning and shutdown</description>
    ///     </item>
    /// </list>
    /// </summary>
    public int ActionType { get; set; }             
    /// <summary>
    /// Define time before to trigger the action in seconds
    /// </summary>
    public long ActionDelay { get; set; }    
}

/// <summary>
/// Groups all trigger sources for one LLD.
/// </summary>
public class LldShutdownsModel {
    public long LldNumber { get; set; } = 0;
    public List<LldShutdownModel> TriggerSources { get; set; } = [];
}
