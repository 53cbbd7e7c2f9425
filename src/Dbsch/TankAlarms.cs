/*
 * Snapshots a tank's readings at MeasuredOn, together with acknowledgement and probe status
 * fields. The timestamps and EltanoOn never pass through JSON.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch;

public class TankAlarms
{
    public long Id { get; set; }

    [JsonIgnore]
    public DateTime? CreatedAt { get; set; } = DateTime.UtcNow;

    [JsonIgnore]
    public DateTime? UpdatedAt { get; set; } = DateTime.UtcNow;

    [JsonIgnore]
    public DateTime? DeletedAt { get; set; }

    public long? TankId { get; set; }

    public long? TankNumber { get; set; }

    public long? MeasuredOn { get; set; }

    public double? ProductLevel { get; set; }

    public double? ProductVolume { get; set; }

    public double? ProductVolumeComp { get; set; }

    public double? WaterLevel { get; set; }

    public double? WaterVolume { get; set; }

    public double? Temperature { get; set; }

    /// <summary>
    /// TemperatureComp is a long, unlike the double Temperature, so fractional JSON input for it
    /// fails.
    /// </summary>
    public long? TemperatureComp { get; set; }

    public long? ProbeStatus { get; set; }

    public double? DensityLevel { get; set; }

    public double? Density { get; set; }

    public double? DensityComp { get; set; }

    public double? SuddenLoss { get; set; }

    public long? AckStatus { get; set; }

    /// <summary>
    /// Each of the three status groups pairs a nullable status with non-nullable Set and Clear
    /// longs. These six values always appear in JSON output, read 0 when omitted, and throw
    /// JsonException on a JSON null.
    /// </summary>
    public long ProbeStatusSet { get; set; }

    public long ProbeStatusClear { get; set; }

    public long? ProbeStatus2 { get; set; }

    public long ProbeStatus2Set { get; set; }

    public long ProbeStatus2Clear { get; set; }

    public long? ProbeStatus3 { get; set; }

    public long ProbeStatus3Set { get; set; }

    public long ProbeStatus3Clear { get; set; }

    [JsonIgnore]
    public long? EltanoOn { get; set; } = 0;
}
