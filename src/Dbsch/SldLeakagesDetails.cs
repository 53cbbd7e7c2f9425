/*
 * Carries per-tank summary figures as nullable columns, each null when unset or omitted from JSON:
 * segment counts, lengths, TotalTime, and Min, Max, Avr and Var groups. LeakagesId is a plain
 * nullable long, and nothing in this class links it to another type.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch;

public class SldLeakagesDetails
{
    public long Id { get; set; }

    [JsonIgnore]
    public DateTime? CreatedAt { get; set; } = DateTime.UtcNow;

    [JsonIgnore]
    public DateTime? UpdatedAt { get; set; } = DateTime.UtcNow;

    [JsonIgnore]
    public DateTime? DeletedAt { get; set; }

    public long? LeakagesId { get; set; }

    public long? TankNumber { get; set; }

    /// <summary>
    /// Counts and lengths are longs, unlike the double columns below. JSON numbers with a
    /// fractional part, such as 1.5, fail to deserialize into them.
    /// </summary>
    public long? ValidSegments { get; set; }

    public long? InvalidSegments { get; set; }

    public long? MinLength { get; set; }

    public long? MaxLength { get; set; }

    public long? TotalTime { get; set; }

    public double? MinHeight { get; set; }

    public double? MaxHeight { get; set; }

    public double? AvrHeight { get; set; }

    public double? MinTemp { get; set; }

    public double? MaxTemp { get; set; }

    public double? AvrTemp { get; set; }

    public double? VarTemp { get; set; }

    public double? DailyThroughput { get; set; }

    public double? DeliveryRatio { get; set; }

    public double? Evaporation { get; set; }

    /// <summary>
    /// The Seg-suffixed temperature columns form a second set beside MinTemp to VarTemp. This class
    /// does not relate the two sets.
    /// </summary>
    public double? MinTempSeg { get; set; }

    public double? MaxTempSeg { get; set; }

    public double? AvrTempSeg { get; set; }

    public double? VarTempSeg { get; set; }

    public double? MinHt { get; set; }

    public double? MaxHt { get; set; }

    public double? AvrHt { get; set; }

    public double? VarHt { get; set; }

    public double? MinMn { get; set; }

    public double? MaxMn { get; set; }

    public double? AvrMn { get; set; }

    public double? VarMn { get; set; }
}
