/*
 * Stores one counter Value per tank and Time, tagged by a numeric Type. The timestamps stay out of
 * JSON and start at the UTC time of construction.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch;

public class SldCounters
{
    public long Id { get; set; }

    [JsonIgnore]
    public DateTime? CreatedAt { get; set; } = DateTime.UtcNow;

    [JsonIgnore]
    public DateTime? UpdatedAt { get; set; } = DateTime.UtcNow;

    [JsonIgnore]
    public DateTime? DeletedAt { get; set; }

    public long? TankNumber { get; set; }

    public long? Time { get; set; }

    public long? Type { get; set; }

    public long? Value { get; set; }
}
