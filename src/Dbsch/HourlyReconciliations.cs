/*
 * Entity for one hourly reconciliation row per tank. It stores density, temperature, water, gross
 * and net volumes, sales, and a set of variance figures, along with duration, an event flag and
 * the product level. Every value is stored exactly as assigned, and this class derives none of
 * them. The constructor stamps UTC creation and update times, which are excluded from JSON.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch {
public partial class HourlyReconciliations
{
    public HourlyReconciliations()
    {
        // Two separate clock reads, so the two stamps may differ by a few ticks.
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
    public long? Time { get; set; }
    public double? ProductDensity { get; set; }
    public double? AverageTemperature { get; set; }
    public double? WaterVolume { get; set; }
    public double? GrossProductVolume { get; set; }
    public double? NetProductVolume { get; set; }
    public double? Sale { get; set; }
    public double? SaleCompensated { get; set; }
    /// <summary>
    /// The variance values are independent fields, and nothing here checks that they add up.
    /// </summary>
    public double? TemperatureVariance { get; set; }
    public double? EvaporationVariance { get; set; }
    public double? WaterVariance { get; set; }
    public double? DeliveriesVariance { get; set; }
    public double? UnaccountedVariance { get; set; }
    public long? Duration { get; set; }
    public long? EventFlag { get; set; }
    public double? ProductLevel { get; set; }
}
}
