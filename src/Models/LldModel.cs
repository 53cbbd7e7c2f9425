using System.Text.Json.Serialization;

namespace Valdelio.Models;

/// <summary>
/// Base LLD settings that the status, config and repository models share.
/// </summary>
public class LldModel {
    /// <summary>
    /// Id is a storage key and never goes out in JSON.
    /// </summary>
    [JsonIgnore]
    public long Id { get; set; } = 0;
    public long LldNumber { get; set; }
    public string? LldDescription { get; set; }
    public bool Enabled { get; set; }
    public long TankNumber { get; set; } = 0;             // LM800 -> LLD Tank attached

    // STP
    public long LimStpAddress { get; set; }
    public long LimStpPosition { get; set; } = 0;
    public long LimStpLocation { get; set; } = 0;

    // SIU
    public long IoSensorAddress { get; set; } = 0;
    public long IoSensorPosition { get; set; } = 0;
    public double SensorSpan { get; set; }            // PSI

    // Line data

    /// <summary>
    /// Generic beta, in l^1/4 / ml^1/4 / h
    /// This is a generic starting constant used on the algorithm
    /// </summary>
    public double LineBeta { get; set; }
    /// <summary>
    /// Calibrated beta, l^1/4 / ml^1/4 / h
    /// This is the final used and updated value stored at the external device
    /// </summary>
    public double LineCalibratedBeta { get; set; }
    /// <summary>
    /// Line geometry: length in meters and segment volume in liters.
    /// </summary>
    public double LineLength { get; set; } = 0;            // in meters
    public double LineSegmentVolume { get; set; } = 0;     // in l

    public double MinimumDispensingPressure { get; set; }   // PSI
    public double MinimumTestPressure { get; set; }        // PSI
    /// <summary>
    /// Zero means no shutdown source is enabled.
    /// </summary>
    public long ShutdownEnableMask { get; set; } = 0;
    public long RetestLimit { get; set; }

    // leakage auto test settings
    public bool AutoLeakTestEnabled { get; set; }
    /// <summary>
    /// Each warning delay follows an automatic leak test at its own rate, 0.1, 0.2 or 3.0 gph.
    /// </summary>
    public long AutoLeakTestRepetition { get; set; } = 0;  // number of auto leak tests after level change (0 if functionality is not active)
    public long AutoLeakTestWarning01 { get; set; } = 0;   // delay after auto leak test to generate warning on 0.1 gph
    public long AutoLeakTestWarning02 { get; set; } = 0;   // delay after auto leak test to generate warning on 0.2 gph
    public long AutoLeakTestWarning30 { get; set; } = 0;   // delay after auto leak test to generate warning on 3.0 gph
    public double LargeLeakThreshold { get; set; }  // PSI

    // before test evaluation
    public double MinimumIdlePressure { get; set; } = 0;   // PSI
    /// <summary>
    /// Together with MinimumIdlePressure this gives the idle condition checked before a test is
    /// evaluated.
    /// </summary>
    public long MinimumIdlePressureTime { get; set; } = 0; // seconds
}

/// <summary>
/// Adds the last measurement, pressure sequence and alarm, under "last*" JSON names.
/// </summary>
public class LldStatusModel : LldModel
{
    [JsonPropertyName("lastMeasurement")]
    public LldMeasurementModel Measurement { get; set; } = new LldMeasurementModel();
    [JsonPropertyName("lastSequence")]
    public List<LldPressureReadingModel> Sequence { get; set; } = [];
    [JsonPropertyName("lastAlarm")]
    public LldAlarmModel LldAlarm { get; set; } = new LldAlarmModel();
}

/// <summary>
/// Same as the status view plus relays and shutdown sources; Relays stays null until loaded.
/// </summary>
public class LldConfigModel : LldModel {
    public List<LldRelayModel>? Relays { get; set; } = null;
    [JsonPropertyName("lastMeasurement")]
    public LldMeasurementModel Measurement { get; set; } = new LldMeasurementModel();
    [JsonPropertyName("lastSequence")]
    public List<LldPressureReadingModel> Sequence { get; set; } = [];
    [JsonPropertyName("lastAlarm")]
    public LldAlarmModel LldAlarm { get; set; } = new LldAlarmModel();
    /// <summary>
    /// Goes out as "stpShutdowns".
    /// </summary>
    [JsonPropertyName("stpShutdowns")]
    public List<LldShutdownModel> LldShutdowns { get; set; } = [];
}
