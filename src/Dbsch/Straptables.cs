/*
 * Describes one uploaded strap-table file, with its unit and separator settings stored as numeric
 * codes and its rows held in Details.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch;

public class Straptables
{
    public long Id { get; set; }

    [JsonIgnore]
    public DateTime? CreatedAt { get; set; } = DateTime.UtcNow;

    [JsonIgnore]
    public DateTime? UpdatedAt { get; set; } = DateTime.UtcNow;

    [JsonIgnore]
    public DateTime? DeletedAt { get; set; }

    public long? UploadedOn { get; set; }

    public long? LevelUnit { get; set; }

    public long? VolumeUnit { get; set; }

    public long? FieldSeparator { get; set; }

    public long? DecimalSeparator { get; set; }

    public string Filename { get; set; }

    /// <summary>
    /// Details has no initializer, so it is null until code sets it or JSON fills it. Check it
    /// before iterating.
    /// </summary>
    public List<StraptableDetails> Details { get; set; }
}
