/*
 * Stores the Th1 to Th5 temperatures for one measurement, keyed by MeasurementsId. Each is
 * nullable, so unused values stay null, and the timestamps stay out of JSON.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch;

public class ThermistorMeasurements
{
    public long Id { get; set; }

    [JsonIgnore]
    public DateTime? CreatedAt { get; set; } = DateTime.UtcNow;

    [JsonIgnore]
    public DateTime? UpdatedAt { get; set; } = DateTime.UtcNow;

    [JsonIgnore]
    public DateTime? DeletedAt { get; set; }

    public long? MeasurementsId { get; set; }

    public double? Th1Temperature { get; set; }

    public double? Th2Temperature { get; set; }

    public double? Th3Temperature { get; set; }

    public double? Th4Temperature { get; set; }

    public double? Th5Temperature { get; set; }
}
