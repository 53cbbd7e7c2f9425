/*
 * Names one tank group by number and description. The timestamps stay out of JSON and start at the
 * UTC time of construction.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch;

public class TankGroups
{
    public long Id { get; set; }

    [JsonIgnore]
    public DateTime? CreatedAt { get; set; } = DateTime.UtcNow;

    [JsonIgnore]
    public DateTime? UpdatedAt { get; set; } = DateTime.UtcNow;

    [JsonIgnore]
    public DateTime? DeletedAt { get; set; }

    public long? GroupNumber { get; set; }

    public string GroupDescription { get; set; }
}
