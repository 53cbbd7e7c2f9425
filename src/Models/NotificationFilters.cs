using System.Text.Json.Serialization;

namespace Valdelio.Models;

/// <summary>
/// Maglink.Models.NotificationFilters Summary
/// <para>Alarms configuration filters</para>
/// <list type="table">
///     <listheader>
///         <term>Type</term>
///         <description>Description</description>
///     </listheader>
///     <item>
///         <term>NotificationType</term>
///         <description>Events List:
///         <list type="table">
///             <listheader>
///                 <term>Code</term>
///                 <description>Value</description>
///             </listheader>
///             <item>
///                 <term>1</term>
///                 <description>Reading Sensor</description>
///             </item>
///             <item>
///                 <term>2</term>
///                 <description>Reading Tank</description>
///             </item>
///             <item>
///                 <term>3</term>
///                 <description>Reading LLD</description>
///             </item>
///             <item>
///                 <term>4</term>
///                 <description>Battery.</description>
///             </item>
///             <item>
///                 <term>5</term>
///                 <description>AC</description>
///             </item>
///             <item>
///                 <term>6</term>
///                 <description>Dispensing</description>
///             </item>
///         </list>
///         </description>
///     </item>
///     <item>
///         <term>NotificationMethod</term>
///         <description>Methods List:
///         <list type="table">
///             <listheader>
///                 <term>Code</term>
///                 <description>Value</description>
///             </listheader>
///             <item>
///                 <term>1</term>
///                 <description>Email</description>
///             </item>
///             <item>
///                 <term>2</term>
///                 <description>Printer</description>
///             </item>
///             <item>
///                 <term>3</term>
///                 <description>SMS</description>
///             </item>
///         </list>
///         </description>
///     </item>
///     <item>
///         <term>TankAll</term>
///         <description>Indicates wether all tanks has been selected (manual configuration only)</description>
///     </item>
///     <item>
///         <term>DeviceAll</term>
///         <description>Indicates wether all devices for the selected tank has been selected (manual configuration only)</description>
///     </item>
///     <item>
///         <term>Tank</term>
///         <description>Contains the selected tank number</description>
///     </item>
///     <item>
///         <term>Device</term>
///         <description>Contains the selected device number</description>
///     </item>
///     <item>
///         <term>NumberList</term>
///         <description>List of tanks that alarms has been configured for</description>
///     </item>
///     <item>
///         <term>NumberList2</term>
///         <description>List of devices for selected tank that alarms has been configured for</description>
///     </item>
/// </list>
/// </summary>
public class NotificationFilters
{
    /// <summary>
    /// Both lists have no initializer and are null unless supplied.
    /// </summary>
    public List<int> NotificationType { get; set; }
    public List<int> NotificationMethod { get; set; }
    /// <summary>
    /// All is read and written as "tankAll"; "deviceAll" writes the same field.
    /// </summary>
    [JsonPropertyName("tankAll")]
    public bool All { get; set; }
    /// <summary>
    /// Number is read and written as "tank"; "device" writes the same field.
    /// </summary>
    [JsonPropertyName("tank")]
    public long Number { get; set; }
    public long EventId { get; set; } = 0;
    /// <summary>
    /// Write-only alias: a "deviceAll" value in JSON overwrites All, so whichever of tankAll and
    /// deviceAll is read last wins.
    /// </summary>
    [JsonPropertyName("deviceAll")]
    public bool All2 { set { All = value; } }
    /// <summary>
    /// Write-only alias of Number, so "device" and "tank" cannot hold different values on the same
    /// object.
    /// </summary>
    [JsonPropertyName("device")]
    public long Number2 { set { Number = value; } }
    [JsonPropertyName("tankList")]
    public List<long> NumberList { get; set; } = [];
    [JsonPropertyName("deviceList")]
    public List<long> NumberList2 { get; set; } = [];
}

/// <summary>
/// Codes of the NotificationType list; INVENTORY is the stock report (Report.TypeStock).
/// </summary>
public enum NotificationType
{
    INVENTORY = 5,
}

/// <summary>
/// Codes of the NotificationMethod list (1 e-mail, 2 printer, 3 SMS above). FTP takes the next
/// code; no sender handles it, so such a report goes out by the other listed methods only.
/// </summary>
public enum NotificationMethod
{
    EMAIL = 1,
    FTP = 4,
}
