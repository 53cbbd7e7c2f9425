/*
 * Entity for one delivery record: tank readings at the start and end of the delivery, the
 * delivered, net and compensated volumes, and bookstock figures. The constructor stamps creation
 * and update times in UTC. The three timestamps and EltanoOn are left out of JSON output and
 * input.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch {
public partial class Deliveries
{
    public Deliveries()
    {
        // Each assignment reads the clock separately, so CreatedAt and UpdatedAt can differ by a
        // few ticks.
        CreatedAt = DateTime.UtcNow;
        UpdatedAt = DateTime.UtcNow;
    }

    public long Id { get; set; }
    [JsonIgnore]
    public DateTime? CreatedAt { get; set; }
    [JsonIgnore]
    public DateTime? UpdatedAt { get; set; }
    [JsonIgnore]
    public DateTime? DeletedAt { get; set; }
    public long? TankNumber { get; set; }
    public long? InitialTime { get; set; }
    public double? InitialProductLevel { get; set; }
    public double? InitialProductVolume { get; set; }
    public double? InitialProductVolumeComp { get; set; }
    public double? InitialWaterLevel { get; set; }
    public double? InitialWaterVolume { get; set; }
    public double? InitialTemperature { get; set; }
    public long? InitialTankStatus { get; set; }
    public long? FinalTime { get; set; }
    public double? FinalProductLevel { get; set; }
    public double? FinalProductVolume { get; set; }
    public double? FinalProductVolumeComp { get; set; }
    public double? FinalWaterLevel { get; set; }
    public double? FinalWaterVolume { get; set; }
    public double? FinalTemperature { get; set; }
    public long? FinalTankStatus { get; set; }
    public double? FinalDeliveredVolume { get; set; }
    /// <summary>
    /// These five are non-nullable, so a record built without them holds false or 0 rather than
    /// null.
    /// </summary>
    public bool Aborted { get; set; }
    public double DeliveryNetVolume { get; set; }
    public double DeliveryDensity { get; set; }
    public double DeliveryWeight { get; set; }
    public double DeliveryTemperature { get; set; }
    public double? PumpSalesCompensated { get; set; }
    public double? BookstockVolume { get; set; }
    public double? BookstockTemperature { get; set; }
    public double? BookstockVolumeComp { get; set; }
    public double? BookstockDensity { get; set; }
    public double? BookstockDensityTemp { get; set; }
    [JsonIgnore]
    public long? EltanoOn { get; set; } = -1;
}
}
