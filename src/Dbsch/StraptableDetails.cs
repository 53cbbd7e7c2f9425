/*
 * Holds one strap-table row with level, volume and diff values in two forms: the ImportUnit trio
 * and the LevelMm, VolumeLt and DiffLt trio. This class does no conversion between them, so each
 * trio is set separately.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch;

public class StraptableDetails
{
    public long Id { get; set; }

    [JsonIgnore]
    public DateTime? CreatedAt { get; set; } = DateTime.UtcNow;

    [JsonIgnore]
    public DateTime? UpdatedAt { get; set; } = DateTime.UtcNow;

    [JsonIgnore]
    public DateTime? DeletedAt { get; set; }

    public long? StraptablesId { get; set; }

    public double? LevelImportUnit { get; set; }

    public double? VolumeImportUnit { get; set; }

    public double? DiffImportUnit { get; set; }

    public double? LevelMm { get; set; }

    public double? VolumeLt { get; set; }

    public double? DiffLt { get; set; }

    public long? AverageCalibration { get; set; }
}
