/*
 * Entity mapping one pump hose, identified by pump, hose and POS numbers, to up to two tanks and
 * lines. It also carries per-tank offsets, a blend ratio, an enabled flag and an input address and
 * position. The constructor stamps UTC creation and update times.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch {
public partial class HoseMaps
{
    public HoseMaps()
    {
        CreatedAt = DateTime.UtcNow;
        UpdatedAt = DateTime.UtcNow;
    }
    /// <summary>
    /// Unlike the other entities here, the key is also hidden from JSON, so serialized hose maps
    /// carry no Id and deserialized ones hold 0.
    /// </summary>
    [JsonIgnore]
    public long Id { get; set; }
    [JsonIgnore]
    public DateTime? CreatedAt { get; set; }
    [JsonIgnore]
    public DateTime? UpdatedAt { get; set; }
    [JsonIgnore]
    public DateTime? DeletedAt { get; set; }
    public long? PumpNumber { get; set; }
    public long? HoseNumber { get; set; }
    public long? TankNumber1 { get; set; }
    public long? TankNumber2 { get; set; }
    public double? Offset1 { get; set; }
    public double? Offset2 { get; set; }
    public double? BlendRatio { get; set; }
    public bool? Enabled { get; set; }
    public long? LimInputAddress { get; set; }
    public long? LimInputPosition { get; set; }
    /// <summary>
    /// Non-nullable, so it reads 0 when unset, while the other numbers stay null.
    /// </summary>
    public long PosNumber { get; set; }
    public long? LineNumber1 { get; set; }
    public long? LineNumber2 { get; set; }
}
}
