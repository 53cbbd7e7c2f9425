/*
 * Record of a calibration run for a tank: start and end times, status, completed segment count and
 * percent, and a strap table id, with audit timestamps.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch;
public class Calibrations
{
    /// <summary>
    /// Each timestamp takes its own DateTime.UtcNow read, so the two can differ slightly; DeletedAt
    /// stays null until assigned.
    /// </summary>
    public Calibrations()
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

    public long? InitialTime { get; set; }

    public long? FinalTime { get; set; }

    public long? CalculatedOn { get; set; }

    public long? CalibrationStatus { get; set; }

    public long? NumberOfCompletedSegments { get; set; }

    public double? CompletedPercent { get; set; }

    public long? StraptableId { get; set; }
}
