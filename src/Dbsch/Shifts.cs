/*
 * Holds one tank shift as an Initial and a Final set of readings, plus delivery totals. The three
 * timestamps and EltanoOn carry JsonIgnore, so System.Text.Json neither writes nor reads them.
 * Every other property round-trips through JSON and is null where the JSON omits it.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch;

public class Shifts
{
    public long Id { get; set; }

    [JsonIgnore]
    public DateTime? CreatedAt { get; set; } = DateTime.UtcNow;

    [JsonIgnore]
    public DateTime? UpdatedAt { get; set; } = DateTime.UtcNow;

    [JsonIgnore]
    public DateTime? DeletedAt { get; set; }

    public long? TankNumber { get; set; }

    /// <summary>
    /// Times are stored as plain longs, with no conversion here.
    /// </summary>
    public long? InitialTime { get; set; }

    public double? InitialProductLevel { get; set; }

    public double? InitialProductVolume { get; set; }

    public double? InitialProductVolumeComp { get; set; }

    public double? InitialWaterLevel { get; set; }

    public double? InitialWaterVolume { get; set; }

    public double? InitialTemperature { get; set; }

    public double? InitialProductWeight { get; set; }

    public double? InitialUllage { get; set; }

    public long? FinalTime { get; set; }

    public double? FinalProductLevel { get; set; }

    public double? FinalProductVolume { get; set; }

    public double? FinalProductVolumeComp { get; set; }

    public double? FinalWaterLevel { get; set; }

    public double? FinalWaterVolume { get; set; }

    public double? FinalTemperature { get; set; }

    public double? FinalProductWeight { get; set; }

    public double? FinalUllage { get; set; }

    public double? FinalDeliveryVolume { get; set; }

    public double? FinalDeliveryVolumeComp { get; set; }

    [JsonIgnore]
    public long? EltanoOn { get; set; } = 0;
}
