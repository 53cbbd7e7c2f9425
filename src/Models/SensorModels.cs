/*
 * Data classes for sensor readings, sensor status, alarms, end-of-day reports and compliance
 * counts, shaped for System.Text.Json. Arrays, lists and EventIdentity members start as empty or
 * new instances, so a newly built object has no null collection. Attributes decide which members
 * reach the JSON and under what key.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Valdelio.Models;

#nullable enable
/// <summary>
/// One channel of a multi-channel reading; SensorMeasurementModel and SensorStatusModel each hold
/// an array of these.
/// </summary>
public class SensorChannelReading
{
    public long Id { get; set; }

    public long Status { get; set; }

    public double Value { get; set; }
}

//================================================================================

public class SensorMeasurementModel
{
    public long SensorNumber { get; set; }

    public long MeasuredOn { get; set; }

    public double SensorValue { get; set; }

    public long SensorStatus { get; set; }

    public long SensorLogicalChannel { get; set; }

    /// <summary>
    /// JsonIgnore keeps the acknowledge state out of serialized measurements, and it stays 0 when a
    /// measurement is read from JSON; SensorAlarmStatusModel serializes AckStatus as a normal
    /// member.
    /// </summary>
    [JsonIgnore]
    public long AckStatus { get; set; }

    public uint AtgSensorStatus { get; set; }

    /// <summary>
    /// Starts as an empty array, so Length can be read without a null check unless a caller assigns
    /// null.
    /// </summary>
    public SensorChannelReading[] ReadingChannels { get; set; } = [];

    public EventIdentity SensorStatusEx { get; set; } = new EventIdentity();
}

//================================================================================

public class SensorConfigModel : SensorModel
{

    public SensorRelayModel[] Relays { get; set; } = [];
}

//================================================================================

public class SensorStatusModel : SensorModel
{
    public long MeasuredOn { get; set; }

    public double SensorValue { get; set; }

    public long SensorStatus { get; set; }

    public long SensorLogicalChannel { get; set; }

    public EventIdentity SensorStatusEx { get; set; } = new EventIdentity();

    public SensorChannelReading[] ReadingChannels { get; set; } = [];

    /// <summary>
    /// Serialized under the key lastAlarm, and starts as a new SensorAlarmModel rather than null.
    /// </summary>
    [JsonPropertyName("lastAlarm")]
    public SensorAlarmModel SensorAlarm { get; set; } = new SensorAlarmModel();
}

public class SensorAlarmStatusModel
{
    public long SensorNumber { get; set; }

    public long SensorStatus { get; set; }

    public long AckStatus { get; set; }

    public EventIdentity SensorStatusEx { get; set; } = new EventIdentity();
}

public class SensorsAlarmStatusModel
{
    public long Count { get; set; }

    public long LastModifiedOn { get; set; }

    public List<SensorAlarmStatusModel> Sensors { get; set; } = new();
}

//================================================================================

public class SensorEodReportDetailModel
{
    public long Id { get; set; }

    /// <summary>
    /// The only member declared nullable under #nullable enable, so it may stay null when no
    /// description is set.
    /// </summary>
    public string? SensorDescription { get; set; }

    public bool Enabled { get; set; }

    public long LocationType { get; set; }

    public long LocationNumber { get; set; }

    public EventIdentity SensorStatusEx { get; set; } = new EventIdentity();
}

//--------------------------------

public class SensorEodReportModel
{
    public List<SensorEodReportDetailModel> Sensors { get; set; } = new();
}

//================================================================================

public class SensorCompliancePeriodModel
{
    public long Id { get; set; }

    public long PeriodStartDate { get; set; }

    public long AlarmCount { get; set; }

}


public class SensorComplianceModel
{
    public long SensorNumber { get; set; }

    /// <summary>
    /// Both counters start at 0 and Last12Months starts empty, so a sensor with no alarms still
    /// serializes with every member present.
    /// </summary>
    public long Last24hAlarmCount { get; set; } = 0;

    public long TodayAlarmCount { get; set; } = 0;

    public List<SensorCompliancePeriodModel> Last12Months { get; set; } = new List<SensorCompliancePeriodModel>();
}
