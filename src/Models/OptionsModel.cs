using System.Text.Json.Serialization;

namespace Valdelio.Models;

/// <summary>
/// Model for option list
/// </summary>
/// <typeparam name="T">Type of the code, chould be long or EventIdentity</typeparam>
public class OptionItemModel<T>
{
    /// <summary>
    /// Code can be any type; Desc starts as an empty string and Real as zero.
    /// </summary>
    public T Code { get; set; }
    public string Desc { get; set; }
    public double Real { get; set; }

    public OptionItemModel() {
        Desc = string.Empty;
        Real = 0;
    }
}

/// <summary>
///     Supported country model
/// </summary>
public class CountryModel {
    /// <summary>
    /// Code and description go out as "code" and "country".
    /// </summary>
    public long Id { get; set; }
    [JsonPropertyName("code")]
    public string CountryCode { get; set; }
    [JsonPropertyName("country")]
    public string CountryDesc { get; set; }
}

/// <summary>
///     Options list model
/// </summary>
public class OptionsModel
{
    /// <summary>
    /// DateFormats uses string codes, and the *Ex event lists use EventIdentity codes; the other
    /// lists use long codes.
    /// </summary>
    public List<OptionItemModel<string>> DateFormats { get; set; } = [];
    public List<OptionItemModel<long>> DipSwitches { get; set; } = [];
    public List<OptionItemModel<long>> FieldSeparators { get; set; } = [];
    public List<OptionItemModel<long>> IfsfNodes { get; set; } = [];
    public List<OptionItemModel<long>> LeakThresholds { get; set; } = [];
    public List<OptionItemModel<long>> LevelUnits { get; set; } = [];
    public List<OptionItemModel<long>> OptionalCards { get; set; } = [];
    public List<OptionItemModel<long>> Printers { get; set; } = [];
    public List<OptionItemModel<long>> ProbeTypes { get; set; } = [];
    public List<OptionItemModel<long>> ProductTypes { get; set; } = [];
    public List<OptionItemModel<long>> Protocols { get; set; } = [];
    /// <summary>
    /// Events available for Tank devices (see description in readme.md file of online events topic for codes).
    /// </summary>
    public List<OptionItemModel<long>> TankEvents { get; set; } = [];
    /// <summary>
    /// Events available for Sensor devices (see description in readme.md file of online events topic for codes).
    /// </summary>
    public List<OptionItemModel<long>> SensorEvents { get; set; } = [];
    /// <summary>
    /// Events available for LLD devices (see description in readme.md file of online events topic for codes).
    /// </summary>
    public List<OptionItemModel<long>> LldEvents { get; set; } = [];

    /// <summary>
    ///     Extended events available for Tank devices.
    /// Number of elements matches to TankEvents and extend the functionality provided by mask of single 64 bit
    /// parameter. In current firmware only even identifies are supported, while odd ones are reserved as spares
    /// for future use cases.
    /// </summary>
    public List<OptionItemModel<EventIdentity>> TankEventsEx { get; set; } = [];
    /// <summary>
    ///     Extended events available for Sensor devices. In current firmware only even identifies are supported, 
    /// while odd ones are reserved as spares for future use cases. Some functionality originally given by the 
    /// mask of single mask parameters are now possible only considering 64 bits parameters. 
    /// 
    /// As an example, tank (measurment) and sensor (line) are defined in such a way the higher device always gathers
    /// the status for downstream ones. This means that the test leak event triggered by the sensor is also propagated
    /// to the parent tank. This because OR operation is used by the firmware when calculating aggregated device statuses
    /// (tank = central process unit (CPU) is not considered and therefore is excluded). Similar approch is suggested for
    /// other integration, so :
    /// 
    /// EmsAlarmStatus statuses = TankStatus EventMask1 | SensorStatus EventMask1;
    /// EmsAlarmStatus statuses = TankStatus EventMask2 | SensorStatus EventMask2;
    /// EmsAlarmStatus statuses = TankStatus EventMask3 | SensorStatus EventMask3;
    /// </summary>
    public List<OptionItemModel<EventIdentity>> SensorEventsEx { get; set; } = [];
    /// <summary>
    ///     Extended events available for LLD devices. In current firmware only even identifies are supported, 
    /// while odd ones are reserved as spares for future use cases.
    /// </summary>
    public List<OptionItemModel<EventIdentity>> LldEventsEx { get; set; } = [];

    /// <summary>
    /// Every list starts empty, so a missing list serializes as [] and not null.
    /// </summary>
    public List<OptionItemModel<long>> Temperatures { get; set; } = [];
    public List<OptionItemModel<long>> TemperatureUnits { get; set; } = [];
    public List<OptionItemModel<long>> TransferModes { get; set; } = [];
    public List<OptionItemModel<long>> VolumeUnits { get; set; } = [];
    public List<CountryModel> Countries { get; set; } = [];
}
