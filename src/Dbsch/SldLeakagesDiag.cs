/*
 * Records one diagnostic run per tank, bounded by InitialTime and EndTime, together with a stored
 * Duration, a Result code, a calculated rate and segment statistics. Duration is stored, not
 * computed from the two times. The timestamps are excluded from JSON, and every other property is
 * nullable, so omitted fields stay null.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch;

public class SldLeakagesDiag
{
    public long Id { get; set; }

    [JsonIgnore]
    public DateTime? CreatedAt { get; set; } = DateTime.UtcNow;

    [JsonIgnore]
    public DateTime? UpdatedAt { get; set; } = DateTime.UtcNow;

    [JsonIgnore]
    public DateTime? DeletedAt { get; set; }

    public long? TankNumber { get; set; }

    public long? InitialTime { get; set; }

    public long? EndTime { get; set; }

    public long? Duration { get; set; }

    /// <summary>
    /// Result is a bare int code, and no enum or mapping is applied to it here.
    /// </summary>
    public int? Result { get; set; }

    public double? CalculatedLeakRate { get; set; }

    /// <summary>
    /// This count is unsigned, unlike InvalidSegments, so a negative JSON value throws
    /// JsonException on deserialization instead of being stored.
    /// </summary>
    public uint? ValidSegments { get; set; }

    public int? InvalidSegments { get; set; }

    /// <summary>
    /// Segment time and the segment lengths are ints rather than longs, so values above 2147483647
    /// cannot be read.
    /// </summary>
    public int? AccSegmentTime { get; set; }

    public double? Throughput { get; set; }

    public double? DeliveryFrequency { get; set; }

    public int? MinSegmentLen { get; set; }

    public int? MaxSegmentLen { get; set; }

    public double? MinProductHeight { get; set; }

    public double? MaxProductHeight { get; set; }

    public double? AvgProductHeight { get; set; }

    public double? MinSegmentTemp { get; set; }

    public double? MaxSegmentTemp { get; set; }

    public double? AvgSegmentTemp { get; set; }

    public double? VarSegmentTemp { get; set; }

    public double? MinProductTemp { get; set; }

    public double? MaxProductTemp { get; set; }

    public double? AvgProductTemp { get; set; }

    public double? VarProductTemp { get; set; }

    public double? MinHt { get; set; }

    public double? MaxHt { get; set; }

    public double? AvgHt { get; set; }

    public double? VarHt { get; set; }

    public double? MinMn { get; set; }

    public double? MaxMn { get; set; }

    public double? AvgMn { get; set; }

    public double? VarMn { get; set; }
}
