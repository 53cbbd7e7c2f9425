using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Valdelio.Models;

/// <summary>
/// Summary row of a leak test as exchanged over JSON; Id goes out as "leakTestId" and Ids as "id".
/// </summary>
public class LeakageEventModel { 
    /// <summary>
    ///     The leakage test id that references "LeakTest" table of Tank.mlk database (or "AutoLeakTest" table of Archive.mlk database).
    ///     Only for service use (that functionality is available after dealer password).
    ///     For update maintenance functionality you need the user to digit the value in the CSV.
    /// </summary>
    [JsonPropertyName("leakTestId")]
    public long Id { get; set; }

    /// <summary>
    ///     The leakage test initiation date and time as Date type
    /// </summary>
    public DateTime Time { get; set; }
    /// <summary>
    ///     The leakage test initiation date and time as Epoch time
    /// </summary>
    public long Timestamp { get; set; }
    /// <summary>
    /// No initializer, so it stays null until assigned.
    /// </summary>
    public string TankName { get; set; }

    /// <summary>
    ///     The type of the product according to the code from the Product Types List
    ///     <list type="table">
    ///         <listheader>
    ///             <term>Code</term>
    ///             <description>Value</description>
    ///         </listheader>
    ///         <item>
    ///             <term>0</term>
    ///             <description>Generic</description>
    ///         </item>
    ///         <item>
    ///             <term>1</term>
    ///             <description>Regular gasoline</description>
    ///         </item>
    ///         <item>
    ///             <term>2</term>
    ///             <description>Unl. premium gasoline</description>
    ///         </item>
    ///         <item>
    ///             <term>3</term>
    ///             <description>Super gasoline</description>
    ///         </item>
    ///         <item>
    ///             <term>4</term>
    ///             <description>Diesel fuel</description>
    ///         </item>
    ///         <item>
    ///             <term>5</term>
    ///             <description>Kerosene</description>
    ///         </item>
    ///         <item>
    ///             <term>6</term>
    ///             <description>Jet fuel</description>
    ///         </item>
    ///         <item>
    ///             <term>7</term>
    ///             <description>Aviation gasoline</description>
    ///         </item>
    ///         <item>
    ///             <term>8</term>
    ///             <description>Ethanol</description>
    ///         </item>
    ///         <item>
    ///             <term>9</term>
    ///             <description>Methanol</description>
    ///         </item>
    ///         <item>
    ///             <term>10</term>
    ///             <description>Methanol blend</description>
    ///         </item>
    ///         <item>
    ///             <term>11</term>
    ///             <description>Ethanol blend</description>
    ///         </item>
    ///     </list>
    /// </summary>
    [JsonPropertyName("product")]
    public string ProductFamilyName { get; set; }

    /// <summary>
    ///     The location type according to the code from the Product Types List
    ///     <list type="table">
    ///         <listheader>
    ///             <term>Code</term>
    ///             <description>Value</description>
    ///         </listheader>
    ///         <item>
    ///             <term>0</term>
    ///             <description>Tank</description>
    ///         </item>
    ///         <item>
    ///             <term>1</term>
    ///             <description>Sensor</description>
    ///         </item>
    ///         <item>
    ///             <term>2</term>
    ///             <description>LLD</description>
    ///         </item>
    ///         <item>
    ///             <term>3</term>
    ///             <description>Synthetic tank</description>
    ///         </item>
    ///     </list>
    /// </summary>
    public long LocationType { get; set; }

    /// <summary>
    ///     The number of the tank, sensor or LLD whether a leakage test was started
    /// </summary>
    public long LocationNumber { get; set; }

    /// <summary>
    ///     An array of identifiers used to represent the associations between tanks and probes sensor lines
    ///     entering one tank measurement but that share the same leakage test as defined in the user settings.
    ///     For updated versions that support 64 sensors lines, only the lowest 32 sensors are described by this parameter 
    ///     using the decimal to integer conversion considering each sensor line mapped to a specific bit. 
    ///     The bit mapping is calculated considering sensor one mapped to bit 0 by using the 2^(x-1) function where x is 
    ///     the sensor number. 
    ///     For example, if the leakage test was engaged to Tank 1, then the sensor bit(s) identifier depends if the test engages 
    ///     only one or more sensors. If the test engaged only Sensor 5, the value is '16' because 2^(5-1) converts to 16. 
    ///     If the test engaged both sensors 5 and 9, the value converts to '272' because it is a value that can be decomposed 
    ///     to '256' because 2^(9-1) converts to 256 (so (2^(9-1) + 2^(5-1) = 256 + 16 = 272)).
    ///     (info taken from Release Notes 1.09.03 document). This change (64 bit) is covered in DeviceBuild 894.
    /// </summary>
    [JsonPropertyName("id")]
    public List<long> Ids { get; set; } = [];

    /// <summary>
    ///     The leakage test group name
    /// </summary>
    public string GroupName { get; set; } = string.Empty;

    /// <summary>
    ///     It represents the leakage threshold set for the respective tank, SL ot LLD, in gph.
    /// </summary>
    public double UserLeakRateThreshold { get; set; }

    /// <summary>
    ///     The leakage test result according to the code from the Result List
    ///     <list type="table">
    ///         <listheader>
    ///             <term>Code</term>
    ///             <description>Value</description>
    ///         </listheader>
    ///         <item>
    ///             <term>0</term>
    ///             <description>In progress</description>
    ///         </item>
    ///         <item>
    ///             <term>1</term>
    ///             <description>Aborted</description>
    ///         </item>
    ///         <item>
    ///             <term>2</term>
    ///             <description>Passed</description>
    ///         </item>
    ///         <item>
    ///             <term>3</term>
    ///             <description>Failed</description>
    ///         </item>
    ///         <item>
    ///             <term>4</term>
    ///             <description>Inconclusive</description>
    ///         </item>
    ///         <item>
    ///             <term>5</term>
    ///             <description>New leakage test available</description>
    ///         </item>
    ///         <item>
    ///             <term>6</term>
    ///             <description>Range warning</description>
    ///         </item>
    ///         <item>
    ///             <term>7</term>
    ///             <description>Warning Overlapped</description>
    ///         </item>
    ///         <item>
    ///             <term>8</term>
    ///             <description>Warning Invalid</description>
    ///         </item>
    ///         <item>
    ///             <term>9</term>
    ///             <description>Warning Temperature</description>
    ///         </item>
    ///         <item>
    ///             <term>10</term>
    ///             <description>Passed no alarm</description>
    ///         </item>
    ///         <item>
    ///             <term>11</term>
    ///             <description>Failed no alarm</description>
    ///         </item>
    ///         <item>
    ///             <term>12</term>
    ///             <description>Skipped</description>
    ///         </item>
    ///         <item>
    ///             <term>13</term>
    ///             <description>Pause</description>
    ///         </item>
    ///         <item>
    ///             <term>14</term>
    ///             <description>Extended</description>
    /// </item>
    ///     </list>
    /// </summary>
    public long Result { get; set; }

    /// <summary>
    /// Defaults to 't' when the test source does not set it.
    /// </summary>
    public char Type { get; set; } = 't';

    /// <summary>
    /// Defaults to 4 when not set.
    /// </summary>
    public long Source { get; set; } = 4;
}

/// <summary>
/// Detailed leak test record: the shared Initial and Final readings plus date-and-epoch pairs and
/// line pressure values.
/// </summary>
public class LeakageEventDetailModel : LeakageDataModel
{
    /// <summary>
    ///     The leakage test id that references "LeakTest" table of Tank.mlk database (or "AutoLeakTest" table of Archive.mlk database).
    ///     Only for service use (that functionality is available after dealer password).
    ///     For update maintenance functionality you need the user to digit the value in the CSV.
    /// </summary>
    [JsonPropertyName("leakTestId")]
    public long Id { get; set; }
    /// <summary>
    /// Each DateTime here has a matching epoch timestamp; both are stored and neither is derived
    /// from the other in this class.
    /// </summary>
    public DateTime InitialDateTime { get; set; }
    public long InitialTimestamp { get; set; }
    public DateTime FinalDateTime { get; set; }
    public long FinalTimestamp { get; set; }

    /// <summary>
    ///     An array of identifiers used to represent the associations between tanks and probes sensor lines
    ///     entering one tank measurement but that share the same leakage test as defined in the user settings.
    ///     For updated versions that support 64 sensors lines, only the lowest 32 sensors are described by this parameter 
    ///     using the decimal to integer conversion considering each sensor line mapped to a specific bit. 
    ///     The bit mapping is calculated considering sensor one mapped to bit 0 by using the 2^(x-1) function where x is 
    ///     the sensor number. 
    ///     For example, if the leakage test was engaged to Tank 1, then the sensor bit(s) identifier depends if the test engages 
    ///     only one or more sensors. If the test engaged only Sensor 5, the value is '16' because 2^(5-1) converts to 16. 
    ///     If the test engaged both sensors 5 and 9, the value converts to '272' because it is a value that can be decomposed 
    ///     to '256' because 2^(9-1) converts to 256 (so (2^(9-1) + 2^(5-1) = 256 + 16 = 272)).
    ///     (info taken from Release Notes 1.09.03 document). This change (64 bit) is covered in DeviceBuild 894.
    /// </summary>
    [JsonPropertyName("id")]
    public List<long> Ids { get; set; } = [];
    
    /// <summary>
    ///     Value of threshold set for the respective tank, SL ot LLD, in gph
    /// </summary>
    public double UserLeakRateThreshold { get; set; }
    /// <summary>
    /// LeakRate has no documented unit, unlike the threshold above it, which is in gph.
    /// </summary>
    public double LeakRate { get; set; }

    /// <summary>
    ///     The leakage test result according to the code from the Result List
    ///     <list type="table">
    ///         <listheader>
    ///             <term>Code</term>
    ///             <description>Value</description>
    ///         </listheader>
    ///         <item>
    ///             <term>0</term>
    ///             <description>In progress</description>
    ///         </item>
    ///         <item>
    ///             <term>1</term>
    ///             <description>Aborted</description>
    ///         </item>
    ///         <item>
    ///             <term>2</term>
    ///             <description>Passed</description>
    ///         </item>
    ///         <item>
    ///             <term>3</term>
    ///             <description>Failed</description>
    ///         </item>
    ///         <item>
    ///             <term>4</term>
    ///             <description>Inconclusive</description>
    ///         </item>
    ///         <item>
    ///             <term>5</term>
    ///             <description>New leakage test available</description>
    ///         </item>
    ///         <item>
    ///             <term>6</term>
    ///             <description>Range warning</description>
    ///         </item>
    ///         <item>
    ///             <term>7</term>
    ///             <description>Warning Overlapped</description>
    ///         </item>
    ///         <item>
    ///             <term>8</term>
    ///             <description>Warning Invalid</description>
    ///         </item>
    ///         <item>
    ///             <term>9</term>
    ///             <description>Warning Temperature</description>
    ///         </item>
    ///         <item>
    ///             <term>10</term>
    ///             <description>Passed no alarm</description>
    ///         </item>
    ///         <item>
    ///             <term>11</term>
    ///             <description>Failed no alarm</description>
    ///         </item>
    ///         <item>
    ///             <term>12</term>
    ///             <description>Skipped</description>
    ///         </item>
    ///         <item>
    ///             <term>13</term>
    ///             <description>Pause</description>
    ///         </item>
    ///         <item>
    ///             <term>14</term>
    ///             <description>Extended</description>
    /// </item>
    ///     </list>
    /// </summary>
    public long Result { get; set; }

    /// <summary>
    ///     Pressure calculated value that must reach the pressure value in the specific pressure sequence.
    ///     It is defined by the ReferencePressure calculated value and the variation of the atmospheric pressure.
    /// </summary>
    public double RunningPressure { get; set; }
    /// <summary>
    ///     Initial reference pressure at the true sump of the line (in PSI)
    ///     The Tlim measurement is the Reference Pressure that was measured at the true sump of the line. 
    /// </summary>
    public double ReferencePressure { get; set; }
}
