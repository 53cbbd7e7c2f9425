using System.Text.Json.Serialization;

namespace Valdelio.Models;

/// <summary>
/// One tank reading, with levels in mm, volumes in liters and temperatures in Celsius.
/// </summary>
public class MeasurementModel
{
    /// <summary>
    /// Id and TankId are storage keys that are never serialized.
    /// </summary>
    [JsonIgnore]
    public long Id { get; set; } // database only
    [JsonIgnore]
    public long TankId { get; set; } // database only
    public long TankNumber { get; set; } // index to TANK_TABLE
    public long MeasuredOn { get; set; }
    public double ProductLevel { get; set; } // in millimeter
    public double ProductVolume { get; set; } // in liter
    public double ProductVolumeComp { get; set; } // in liter
    public double WaterLevel { get; set; } // in millimeter
    public double WaterVolume { get; set; } // in liter
    public double Temperature { get; set; } // in celsius degrees, calculated as average of sensor temperatures
    public double TemperatureComp { get; set; } // in celsius degrees, compensated under the channel no 16 standards
    /// <summary>
    /// Goes out as "tankStatus" even though the property is named ProbeStatus; clients depend on
    /// the JSON name.
    /// </summary>
    [JsonPropertyName("tankStatus")]
    public long ProbeStatus { get; set; }
    /// <summary>
    /// Extended status, sent as "tankStatusEx", starting with no bits set.
    /// </summary>
    [JsonPropertyName("tankStatusEx")]
    public EventIdentity ProbeStatusEx { get; set; } = new EventIdentity();
    public long AckStatus { get; set; }
    /// <summary>
    /// A raw unsigned ATG status next to the signed ProbeStatus.
    /// </summary>
    public uint AtgTankStatus { get; set; } = 0;
    public double DensityLevel { get; set; } // in millimeter
    public double Density { get; set; } // in kg/m3
    public double DensityComp { get; set; } // in kg/m3

    // Maglink M2 (and possible other probe models)
    
    public double Ullage { get; set; } // in liters, MAG5K data
    /// <summary>
    /// The probe-specific fields stay zero when the probe does not report them.
    /// </summary>
    public double Weight { get; set; } // in kg, MAG5K data
    public double BottomTemperature { get; set; } // in celsius degrees, MAG5K data
    public double Th1Temperature { get; set; } = 0.0; // in celsius degrees, MAG7K data
    public double Th2Temperature { get; set; } = 0.0; // in celsius degrees, MAG7K data
    public double Th3Temperature { get; set; } = 0.0; // in celsius degrees, MAG7K data
    public double Th4Temperature { get; set; } = 0.0; // in celsius degrees, MAG7K data
    public double Th5Temperature { get; set; } = 0.0; // in celsius degrees, MAG7K data
    public double FinePgAefLevel { get; set; } = 0.0; // in millimeter

    // Maglink M12H
    // Density 1 (measure) plus Density 2 (AEF) -> sensor channel 20 and 19

    public double AefDens { get; set; } = 0.0; // in kg/m3
    /// <summary>
    /// Each density value has a compensated counterpart.
    /// </summary>
    public double AefDensComp { get; set; } = 0.0; // in kg/m3
    public double MeasureDens { get; set; } = 0.0; // in kg/m3
    public double MeasureDensComp { get; set; } = 0.0; // in kg/m3
    public double MeasureDensLevelH { get; set; } = 0.0; // in kg/m3
    public double MeasureDensLevelL { get; set; } = 0.0; // in kg/m3
}
