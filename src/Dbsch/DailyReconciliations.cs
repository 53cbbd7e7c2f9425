/*
 * Per-tank reconciliation record holding opening and closing readings of product stock, water
 * stock, temperature and density. It also stores totals for sales, deliveries, book stock,
 * evaporation, test vends, theft and unaccounted volume. As in the other audited entities,
 * CreatedAt and UpdatedAt are set at construction and never serialized to JSON.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch;
public class DailyReconciliations
{
    public DailyReconciliations()
    {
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

    /// <summary>
    /// OpenTime and CloseTime are bare long values whose unit this class does not fix.
    /// </summary>
    public long? OpenTime { get; set; }

    public double? OpeningProductStock { get; set; }

    public double? OpeningWaterStock { get; set; }

    public double? OpeningProductTemperature { get; set; }

    public double? OpeningProductDensity { get; set; }

    public long? CloseTime { get; set; }

    public double? ClosingProductStock { get; set; }

    public double? ClosingWaterStock { get; set; }

    public double? ClosingProductTemperature { get; set; }

    public double? ClosingProductDensity { get; set; }

    /// <summary>
    /// Every figure is nullable, so a missing value arrives as null rather than zero and callers
    /// must handle that case.
    /// </summary>
    public double? Sale { get; set; }

    public double? SaleCompensated { get; set; }

    public double? Temperature { get; set; }

    public double? Evaporation { get; set; }

    public double? Water { get; set; }

    public double? Deliveries { get; set; }

    public double? Bookstock { get; set; }

    public double? TestVend { get; set; }

    public double? Theft { get; set; }

    public double? Unaccounted { get; set; }

    public long? EventFlag { get; set; }
}
