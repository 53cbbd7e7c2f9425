/*
 * Plain data classes for console configuration, site layout, shift figures and leak-test results,
 * serialized with System.Text.Json. Attributes set the wire shape: JsonPropertyName renames
 * members and JsonIgnore keeps counts, offsets and keys out of JSON in both directions.
 * SettingsModel groups one instance of each settings section, and SettingsRepositoryModel repeats
 * the same members with the same types. The SafeClone methods return copies whose Password is
 * blank, and HoseMapModel.Copy returns a member-for-member duplicate. Property initializers give
 * the value a member keeps when the JSON being read does not contain it.
 */
using AutoMapper;
using System.Collections.Generic;
using System;
using Valdelio.Services;
using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Valdelio.Models
{
    #region Site/System/Protocol/Feature Setting Models


    // Serializable model
    public class SiteSettingsModel
    {

        /// <summary>
        /// Serialized as tanksNumber; sensorsNumber, name, dispensersNumber and dispensersNumber2
        /// below are renamed the same way.
        /// </summary>
        [JsonPropertyName("tanksNumber")]
        public long NumberOfTanks { get; set; }

        [JsonPropertyName("sensorsNumber")]
        public long NumberOfSensors { get; set; }

        /// <summary>
        /// JsonIgnore means this count is neither written nor read, so a site deserialized from
        /// JSON has it at 0 until code sets it.
        /// </summary>
        [JsonIgnore]
        public long NumberOfLlds { get; set; }

        [JsonPropertyName("name")]
        public string SiteName { get; set; }

        public string ConsoleSerial { get; set; }

        public bool FastDeliveryAlgorithm { get; set; }

        [JsonPropertyName("dispensersNumber")]
        public long NumberOfDispensers { get; set; }

        /// <summary>
        /// The nozzle counts and all four index offsets here are JsonIgnore and start at 0, whereas
        /// SiteMapModel starts its offsets at 1; values moved between the two classes therefore do
        /// not line up unless they are set explicitly.
        /// </summary>
        [JsonIgnore]
        public long NumberOfNozzles { get; set; }

        [JsonIgnore]
        public long DispenserIndexOffset { get; set; }

        [JsonIgnore]
        public long NozzleIndexOffset { get; set; }

        /// <summary>
        /// Second dispenser group, with its own count, nozzle count and offsets that mirror the
        /// first group.
        /// </summary>
        [JsonPropertyName("dispensersNumber2")]
        public long NumberOfDispensers2 { get; set; }

        [JsonIgnore]
        public long NumberOfNozzles2 { get; set; }

        [JsonIgnore]
        public long DispenserIndexOffset2 { get; set; }

        [JsonIgnore]
        public long NozzleIndexOffset2 { get; set; }

        public string Header1 { get; set; }

        public string Header2 { get; set; }

        public string Header3 { get; set; }

        public long OptionalCard { get; set; }

        public long ExternalRelays { get; set; }

        public long ExternalOM4Relays { get; set; }

        public long ExternalOM4Relays2 { get; set; }

        public long ExternalOM4Relays3 { get; set; }

        public long MaxTanks { get; set; }

        public long MaxCsldTanks { get; set; }

        public long MaglinkType { get; set; }

        public long CustomerId { get; set; }

        public bool UseDailyPasswords { get; set; }
    }

    // Serializable model
    public class SystemSettingsModel
    {
        public double ReferenceTemperature { get; set; }

        public double StaticLeakageThreshold { get; set; }

        /// <summary>
        /// Serialized as alarmHysteresisLevel, not under the property's own name.
        /// </summary>
        [JsonPropertyName("alarmHysteresisLevel")]
        public double AlarmHysteresis { get; set; }

        public string DateFormat { get; set; }

        public long Language { get; set; }

        public long LevelUnit { get; set; }

        public string LevelUnitLabel { get; set; }

        public long VolumeUnit { get; set; }

        public string VolumeUnitLabel { get; set; }

        /// <summary>
        /// Starts at 1 instead of 0, so a settings object read from JSON without this key does not
        /// end up at 0.
        /// </summary>
        public long TemperatureUnit { get; set; } = 1;

        public long Temperature { get; set; }

        public string TemperatureUnitLabel { get; set; }

        public string LeakUnitLabel { get; set; }

        public string WeightUnitLabel { get; set; }

        /// <summary>
        /// Starts at long.MaxValue. Adding anything to it in the default unchecked context wraps:
        /// long.MaxValue + 1 becomes long.MinValue, so sums built from this value must allow for
        /// that.
        /// </summary>
        public long AlarmDuration { get; set; } = long.MaxValue;

        public string TimeZone { get; set; }

        public bool SldOfflineMode { get; set; }

        public string License { get; set; }

        public bool BlankDoor { get; set; }

        public long PnetLanPort { get; set; }

        public long RunningConfigurationTimestamp { get; set; }
    }

    // Serializable model
    public class ProtocolSettingsModel
    {
        public long Comm1 { get; set; }

        public long Comm2 { get; set; }

        public long TcpIpPort { get; set; }

        /// <summary>
        /// The list and the Modbus object start as new instances, so they are never null after
        /// construction unless the JSON or a caller sets null.
        /// </summary>
        public List<PosProtocol> PosProtocols { get; set; } = new List<PosProtocol>();

        public long Printer { get; set; }

        public bool PrinterCut { get; set; }

        public long DefaultLeakThreshold { get; set; }

        public ModbusProtocol Modbus { get; set; } = new ModbusProtocol();

        public bool EnableGilbarcoSetCommands { get; set; }

        /// <summary>
        /// Starts at 0x3F rather than 0 when the key is absent.
        /// </summary>
        public long GilbarcoInvalidDataFill { get; set; } = 0x3F;

        public bool PosOverfillAlarm { get; set; }
    }

    // Serializable model
    public class SmtpSettingsModel
    {
        public string EmailSender { get; set; }

        public string Server { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        public long Port { get; set; }

        /// <summary>
        /// Serialized as enableSSL; EltanoSettingsModel uses the same key for its own EnableSsl.
        /// </summary>
        [JsonPropertyName("enableSSL")]
        public bool EnableSsl { get; set; }

        /// <summary>
        /// Starts as true, so credentials stay enabled when the key is missing.
        /// </summary>
        [JsonPropertyName("enableCredentials")]
        public bool EnableCredentials { get; set; } = true;

        /// <summary>
        /// Builds a new instance and copies every member except Password, which is left blank. A
        /// member added to the class must also be copied here, or the clone keeps that member's
        /// initializer value; for EnableCredentials that would be true whatever the source held.
        /// Strings are shared rather than duplicated, which is harmless because .NET strings are
        /// immutable.
        /// </summary>
        public SmtpSettingsModel SafeClone()
        {
            var clone = new SmtpSettingsModel();

            clone.EmailSender = EmailSender;
            clone.Server = Server;
            clone.User = User;
            clone.Password = ""; // intentionally empty
            clone.Port = Port;
            clone.EnableSsl = EnableSsl;
            clone.EnableCredentials = EnableCredentials;

            return clone;
        }
    }

    // Serializable model
    public class IfsfSettingsModel
    {
        public string TlgModel { get; set; }

        public string TlgType { get; set; }

        public string TlgSerial { get; set; }

        public string Password { get; set; }

        public string CountryCode { get; set; }

        public long Node { get; set; }

        /// <summary>
        /// Same pattern as SmtpSettingsModel.SafeClone: the five other members are copied and
        /// Password is set blank, so any new member also needs a line here.
        /// </summary>
        public IfsfSettingsModel SafeClone()
        {
            var clone = new IfsfSettingsModel();

            clone.TlgModel = TlgModel;
            clone.TlgType = TlgType;
            clone.TlgSerial = TlgSerial;
            clone.Password = ""; // intentionally empty
            clone.CountryCode = CountryCode;
            clone.Node = Node;

            return clone;
        }

    }

    // Serializable model
    public class ShiftSettingsModel
    {
        public long EndOfDay { get; set; }

        /// <summary>
        /// The four shift members start at -1, while EndOfDay starts at 0.
        /// </summary>
        public long Shift1 { get; set; } = -1;

        public long Shift2 { get; set; } = -1;

        public long Shift3 { get; set; } = -1;

        public long Shift4 { get; set; } = -1;
    }

    // Serializable model
    public class ScheduledOpenCloseSettingsModel
    {
        /// <summary>
        /// DaysOfWeek starts at 0, the two times start at -1 and SiteOpen starts at 1.
        /// </summary>
        public long DaysOfWeek { get; set; }

        public long OpenTime { get; set; } = -1;

        public long CloseTime { get; set; } = -1;

        public long SiteOpen { get; set; } = 1;
    }

    // Serializable model
    public class ConsoleSettingsModel
    {
        public string Password { get; set; }

        public long PasswordTimeout { get; set; }
    }

    // Serializable model
    public class ConsoleConfigModel
    {
        /// <summary>
        /// Renames only some members: name, tanksNumber and version. NumberOfSensors keeps its own
        /// name here, whereas SiteSettingsModel writes the same count as sensorsNumber, so the two
        /// classes emit the count under different keys.
        /// </summary>
        [JsonPropertyName("name")]
        public string SiteName { get; set; }

        public string ConsoleSerial { get; set; }

        [JsonPropertyName("tanksNumber")]
        public long NumberOfTanks { get; set; }

        public long NumberOfSensors { get; set; }

        public long NumberOfLlds { get; set; }

        public string DateFormat { get; set; }

        public long Language { get; set; }

        public long LevelUnit { get; set; }

        public long VolumeUnit { get; set; }

        public long TemperatureUnit { get; set; }

        /// <summary>
        /// Serialized as version and starts as an empty string; the SofwareVersion members of
        /// SettingsModel and SettingsRepositoryModel are not renamed.
        /// </summary>
        [JsonPropertyName("version")]
        public string SofwareVersion { get; set; } = "";

        public string BuildDate { get; set; } = "";

        public string Header1 { get; set; }

        public string Header2 { get; set; }

        public string Header3 { get; set; }

        public bool BlankDoor { get; set; }
    }

    // Serializable model
    public class FeatureSettingsModel
    {
        public long MaglinkType { get; set; }

        public string SerialNumber { get; set; } = "";

        public bool WeightsMeasuresLock { get; set; }

        public long Feature { get; set; }
    }

    // Serializable model
    public class EltanoSettingsModel
    {
        /// <summary>
        /// Every string starts as an empty string, so a section read from JSON that lacks these
        /// keys gives "" rather than null.
        /// </summary>
        public string Server { get; set; } = "";

        public string Folder { get; set; } = "";

        public string User { get; set; } = "";

        public string Password { get; set; } = "";

        public string Id { get; set; } = "";

        public long Port { get; set; }

        public long UploadInterval { get; set; }

        [JsonPropertyName("enableSSL")]
        public bool EnableSsl { get; set; }

        public long TransferMode { get; set; }

        /// <summary>
        /// Copies all nine members except Password, which is left blank; as with the other
        /// SafeClone methods, a new member needs a matching line here.
        /// </summary>
        public EltanoSettingsModel SafeClone()
        {
            var clone = new EltanoSettingsModel();

            clone.Server = Server;
            clone.Folder = Folder;
            clone.User = User;
            clone.Password = ""; // intentionally empty
            clone.Id = Id;
            clone.Port = Port;
            clone.UploadInterval = UploadInterval;
            clone.EnableSsl = EnableSsl;
            clone.TransferMode = TransferMode;

            return clone;
        }

    }

    // Serializable model
    public class AnywhereSettingsModel
    {
        public string Hub { get; set; } = "";

        /// <summary>
        /// Scope and Key are JsonIgnore, so they never appear in serialized settings and stay ""
        /// after deserialization; only Hub and Enabled reach the JSON.
        /// </summary>
        [JsonIgnore]
        public string Scope { get; set; } = "";

        [JsonIgnore]
        public string Key { get; set; } = "";

        /// <summary>
        /// A long rather than a bool, starting at -1.
        /// </summary>
        public long Enabled { get; set; } = -1;
    }

    // Serializable model
    public class DipswitchModel
    {
        public bool Enabled { get; set; }

        /// <summary>
        /// Starts as the text "not used"; Description starts empty and Enabled starts false.
        /// </summary>
        public string Name { get; set; } = "not used";

        public string Description { get; set; } = "";

        public long Row { get; set; }
    }

    // Serializable model
    public class DataRetentionSettingsModel
    {
        public string Time { get; set; }

        public long Months { get; set; }

        public long MonthsCompliance { get; set; }
    }

    #endregion


    /// <summary>
    /// Class encapsulates console General settings to expose via ever changing API
    /// </summary>
    public class SettingsModel
    {
        /// <summary>
        /// No section has an initializer, so each stays null until assigned; only SofwareVersion
        /// starts with a value, an empty string.
        /// </summary>
        public SiteSettingsModel Site { get;set; }

        public SystemSettingsModel System { get; set; }

        public ProtocolSettingsModel Protocol { get; set; }

        public SmtpSettingsModel Smtp { get; set; }

        public IfsfSettingsModel Ifsf { get; set; }

        public ShiftSettingsModel Shift { get; set; }

        public ScheduledOpenCloseSettingsModel ScheduledOpenClose { get; set; }

        public ConsoleSettingsModel Console { get; set; }

        public FeatureSettingsModel Feature { get; set; }

        public EltanoSettingsModel Eltano { get; set; }

        public AnywhereSettingsModel Anywhere { get; set; }

        /// <summary>
        /// Null by default, unlike the lists in ProtocolSettingsModel and SiteMapModel, so readers
        /// must handle a missing list.
        /// </summary>
        public List<DipswitchModel> Dipswitches { get; set; }

        public bool IsApplyNeeded { get; set; }

        public DataRetentionSettingsModel DataRetention { get; set; }

        public string SofwareVersion { get; set; } = "";
    }

    /// <summary>
    /// Same member names, types and initializers as SettingsModel, one for one; adding a section to
    /// either class means adding it to both to keep them matched.
    /// </summary>
    public class SettingsRepositoryModel
    {
        public SiteSettingsModel Site { get; set; }

        public SystemSettingsModel System { get; set; }

        public ProtocolSettingsModel Protocol { get; set; }

        public SmtpSettingsModel Smtp { get; set; }

        public IfsfSettingsModel Ifsf { get; set; }

        public ShiftSettingsModel Shift { get; set; }

        public ScheduledOpenCloseSettingsModel ScheduledOpenClose { get; set; }

        public ConsoleSettingsModel Console { get; set; }

        public FeatureSettingsModel Feature { get; set; }

        public EltanoSettingsModel Eltano { get; set; }

        public AnywhereSettingsModel Anywhere { get; set; }

        public List<DipswitchModel> Dipswitches { get; set; }

        public bool IsApplyNeeded { get; set; }

        public DataRetentionSettingsModel DataRetention { get; set; }

        public string SofwareVersion { get; set; } = "";
    }

    #region Shift Data

    //======================================================

    public class HoseMapModel
    {
        /// <summary>
        /// Id, PosNumber and PumpNumber are JsonIgnore, so a hose map read from JSON has them at 0
        /// until code fills them in.
        /// </summary>
        [JsonIgnore]
        public long Id { get; set; }

        [JsonIgnore]
        public long PosNumber { get; set; }

        [JsonIgnore]
        public long PumpNumber { get; set; }

        /// <summary>
        /// Serialized as nozzleId.
        /// </summary>
        [JsonPropertyName("nozzleId")]
        public long HoseNumber { get; set; }

        /// <summary>
        /// A hose starts enabled unless the JSON or a caller says otherwise.
        /// </summary>
        public bool Enabled { get; set; } = true;

        public long TankNumber1 { get; set; }

        public long TankNumber2 { get; set; }

        public double Offset1 { get; set; }

        public double Offset2 { get; set; }

        public long LimInputAddress { get; set; }

        public long LimInputPosition { get; set; }

        public long LineNumber1 { get; set; }

        public long LineNumber2 { get; set; }

        /// <summary>
        /// Starts at 100 rather than 0.
        /// </summary>
        public double BlendRatio { get; set; } = 100;

        /// <summary>
        /// MemberwiseClone makes a shallow copy. Every member here is a long, double or bool, so
        /// the copy is fully independent: setting copy.TankNumber1 = 5 leaves the source at its old
        /// value. A reference-type member added later would be shared by both objects.
        /// </summary>
        public HoseMapModel Copy()
        {
            return (HoseMapModel)this.MemberwiseClone();
        }
    }

    //------------------------------------------------------

    public class DispenserModel
    {
        public long PosId { get; set; }

        public long DispenserId { get; set; }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<HoseMapModel> Nozzles { get; set; }
    }

    //======================================================

    public class SiteMapModel
    {
        /// <summary>
        /// Dispensers is null until assigned; both index offsets start at 1 and both counts start
        /// at 0, for each of the two dispenser groups.
        /// </summary>
        public List<DispenserModel> Dispensers { get; set; }

        public long DispenserIndexOffset { get; set; } = 1;

        public long NozzleIndexOffset { get; set; } = 1;

        public long NumberOfDispensers { get; set; } = 0;

        public long NumberOfNozzles { get; set; } = 0;

        public long DispenserIndexOffset2 { get; set; } = 1;

        public long NozzleIndexOffset2 { get; set; } = 1;

        public long NumberOfDispensers2 { get; set; } = 0;

        public long NumberOfNozzles2 { get; set; } = 0;
    }

    //======================================================

    public class ShiftDataModel
    {
        /// <summary>
        /// Each Initial member has a Final counterpart; FinalDeliveryVolume and
        /// FinalDeliveryVolumeComp have none.
        /// </summary>
        public double InitialProductLevel { get; set; }

        public double InitialProductVolume { get; set; }

        public double InitialProductVolumeComp { get; set; }

        public double InitialWaterLevel { get; set; }

        public double InitialWaterVolume { get; set; }

        public double InitialTemperature { get; set; }

        public double InitialProductWeight { get; set; }

        public double InitialUllage { get; set; }

        public double FinalProductLevel { get; set; }

        public double FinalProductVolume { get; set; }

        public double FinalProductVolumeComp { get; set; }

        public double FinalWaterLevel { get; set; }

        public double FinalWaterVolume { get; set; }

        public double FinalTemperature { get; set; }

        public double FinalProductWeight { get; set; }

        public double FinalUllage { get; set; }

        public double FinalDeliveryVolume { get; set; }

        public double FinalDeliveryVolumeComp { get; set; }
    }

    /// <summary>
    /// Adds the tank and the two times to the inherited Initial/Final figures.
    /// </summary>
    public class ShiftModel : ShiftDataModel
    {
        public long Id { get; set; }

        public long TankNumber { get; set; }

        public long InitialTime { get; set; }

        public long FinalTime { get; set; }
    }

    //======================================================
    #endregion


    #region SLD Parameters

    //======================================================

    public class SldCountersHeaderModel 
    {
        /// <summary>
        /// Each count is followed by a member whose name begins with Last; SldCountersModel extends
        /// the header with more pairs of the same form.
        /// </summary>
        public long TankNumber { get; set; }

        public long PassedTests { get; set; }

        public long LastPassed { get; set; }

        public long LeakDetected { get; set; }

        public long LastLeak { get; set; }

        public long Inconclusive { get; set; }

        public long LastInconclusive { get; set; }

    }

    public class SldCountersModel : SldCountersHeaderModel
    {
        public long HighLeakRate { get; set; }

        public long LastHighLeakRate { get; set; }

        public long ProductGain { get; set; }

        public long LastProductGain { get; set; }

        public long InsufficientData { get; set; }

        public long LastInsufficientData { get; set; }

        public long HighTemperature { get; set; }

        public long LastHighTemperature { get; set; }

        public long BottomTemperature { get; set; }

        public long LastBottomTemperature { get; set; }

        public long TempNoise { get; set; }

        public long LastTempNoise { get; set; }

        public long HeightNoise { get; set; }

        public long LastHeightNoise { get; set; }

        public long ThermalExpansion { get; set; }

        /// <summary>
        /// The serialized key follows the property name exactly as written, so changing the name
        /// also changes the JSON key unless a JsonPropertyName attribute keeps it.
        /// </summary>
        public long LastTermalExpansion { get; set; }

        public long HeightDifferential { get; set; }

        public long LastHeightDifferential { get; set; }

        public long ManifoldBroken { get; set; }

        public long LastManifoldBroken { get; set; }

        public long JumpCounter { get; set; }

        public long LastJumpCounter { get; set; }

        public long NotEnoughSegments { get; set; }

        public long LastNotEnoughSegments { get; set; }
    }

    //------------------------------------------------------

    public class SldDailyDiagnosticsModel
    {
        /// <summary>
        /// Beyond the timing, result and segment counts, most figures come in Min, Max, Avg and Var
        /// groups.
        /// </summary>
        public long InitialTime { get; set; }

        public long EndTime { get; set; }

        public long Duration { get; set; }

        public long Result { get; set; }

        public double CalculatedLeakRate { get; set; }

        public long ValidSegments { get; set; }

        public long InvalidSegments { get; set; }

        public long AccSegmentTime { get; set; }

        public double Throughput { get; set; }

        public double DeliveryFrequency { get; set; }

        public long mMnSegmentLen { get; set; }

        public long MaxSegmentLen { get; set; }

        public double MinProductHeight { get; set; }

        public double MaxProductHeight { get; set; }

        public double AvgProductHeight { get; set; }

        public double MinSegmentTemp { get; set; }

        public double MaxSegmentTemp { get; set; }

        public double AvgSegmentTemp { get; set; }

        public double VarSegmentTemp { get; set; }

        public double MinProductTemp { get; set; }

        public double MaxProductTemp { get; set; }

        public double AvgProductTemp { get; set; }

        public double VarProductTemp { get; set; }

        public double MinHt { get; set; }

        public double MaxHt { get; set; }

        public double AvgHt { get; set; }

        public double VarHt { get; set; }

        public double MinMn { get; set; }

        public double MaxMn { get; set; }

        public double AvgMn { get; set; }

        public double VarMn { get; set; }
    }

    //======================================================
    //======================================================
    #endregion


    #region SLD Manual Tests
    //======================================================

    public class SldLeakageModel
    {
        public long Id { get; set; }

        public long TankNumber { get; set; }

        public long LeakThreshold { get; set; }

        public long InitialTime { get; set; }

        public double InitialProductLevel { get; set; }

        public double InitialProductVolume { get; set; }

        public double InitialProductVolumeComp { get; set; }

        public double InitialWaterLevel { get; set; }

        public double InitialWaterVolume { get; set; }

        public double InitialTemperature { get; set; }

        public long InitialTankStatus { get; set; }

        public long FinalTime { get; set; }

        public double FinalProductLevel { get; set; }

        public double FinalProductVolume { get; set; }

        public double FinalProductVolumeComp { get; set; }

        public double FinalWaterLevel { get; set; }

        public double FinalWaterVolume { get; set; }

        public double FinalTemperature { get; set; }

        public long FinalTankStatus { get; set; }

        public double FinalLeakedVolume { get; set; }

        public double RegressionM { get; set; }

        public double RegressionQ { get; set; }

        public double HourlyLeakage { get; set; }

        public bool Passed { get; set; }

        public bool Aborted { get; set; }

        /// <summary>
        /// Valid, LeakagesId, State and InconclusiveCode are JsonIgnore, so they exist only in
        /// memory and reset to defaults after a JSON round trip.
        /// </summary>
        [JsonIgnore]
        public bool Valid { get; set; }

        public long AutoLeakTestType { get; set; }

        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        public string Reason { get; set; } = "";

        [JsonIgnore]
        public long LeakagesId { get; set; }

        [JsonIgnore]
        public string State { get; set; } = "";

        [JsonIgnore]
        public long InconclusiveCode { get; set; }

        public long ValidSegments { get; set; }

        public long InvalidSegments { get; set; }

        public long MinLength { get; set; }

        public long MaxLength { get; set; }

        public long TotalTime { get; set; }

        public double MinHeight { get; set; }

        public double MaxHeight { get; set; }

        public double AvrHeight { get; set; }

        public double MinTemp { get; set; }

        public double MaxTemp { get; set; }

        public double AvrTemp { get; set; }

        public double VarTemp { get; set; }

        public double DailyThroughput { get; set; }

        public double DeliveryRatio { get; set; }

        public double Evaporation { get; set; }

        public double MinTempSeg { get; set; }

        public double MaxTempSeg { get; set; }

        public double AvrTempSeg { get; set; }

        public double VarTempSeg { get; set; }

        public double MinHt { get; set; }

        public double MaxHt { get; set; }

        public double AvrHt { get; set; }

        public double VarHt { get; set; }

        public double MinMn { get; set; }

        public double MaxMn { get; set; }

        public double AvrMn { get; set; }

        public double VarMn { get; set; }

        public long EstimatedTime { get; set; }

        public double PercentProgress { get; set; }
    }

    //======================================================

    public class SldLeakageModelGroups : SldLeakageModel
    {
        public long TankGroup { get; set; }

        public string TankGroupName { get; set; } = "";

        /// <summary>
        /// Starts as an empty array; TankGroupName starts as an empty string.
        /// </summary>
        public long[] TankGroupIds { get; set; } = [];
        
    }

    //======================================================

    public class SldSegment
    {
        /// <summary>
        /// Uses uint for ids, time and length, where SldSegmentDataModel uses long for Length and
        /// Time, so values moved between them need conversion.
        /// </summary>
        public uint TankId { get; set; }

        public uint SegmentId { get; set; }

        public bool Valid { get; set; }

        public uint InconclusiveCode { get; set; }

        public uint Time { get; set; }

        public uint Length { get; set; }

        public double Mn { get; set; }

        public double Smn { get; set; }

        public double Sta { get; set; }

        public double Sht { get; set; }

        public double Mt { get; set; }

        public double Mr1 { get; set; }

        public double Mh { get; set; }

        /// <summary>
        /// Serialized as tave, the same word SldSegmentStatisticsModel uses for its Tave member.
        /// </summary>
        [JsonPropertyName("tave")]
        public double AvgTemperature { get; set; }

        public double Ht { get; set; }
    }

    //======================================================

    public class SldCounter
    {
        public uint TankId { get; set; }

        public uint Type { get; set; }

        public uint Value { get; set; }

        /// <summary>
        /// Time is a long here while the other members are uint.
        /// </summary>
        public long Time { get; set; }
    }

    //======================================================

    public class SldSegmentStatisticsModel
    {
        public long Length { get; set; }

        public double Mn { get; set; }

        public double Smn { get; set; }

        public double Sta { get; set; }

        public double Sht { get; set; }

        public double Mt { get; set; }

        public double Mr1 { get; set; }

        public double Mh { get; set; }

        public double Tave { get; set; }

        public double Ht { get; set; }
    }

    //======================================================

    public class SldSegmentDataModel : SldSegmentStatisticsModel
    {
        /// <summary>
        /// Adds only a time to the inherited statistics.
        /// </summary>
        public long Time { get; set; }
    }

    //======================================================

    public class SldSegmentsModel
    {
        public long TankNumber { get; set; }

        /// <summary>
        /// Max, Min, Avg and Segments have no initializer and stay null until assigned.
        /// </summary>
        public SldSegmentStatisticsModel Max { get; set; }

        public SldSegmentStatisticsModel Min { get; set; }

        public SldSegmentStatisticsModel Avg { get; set; }

        public List<SldSegment> Segments { get; set; }
    }

    //======================================================

    public class SldSegmentsValidityReport
    {
        /// <summary>
        /// Date is a uint, while the two counts are signed ints.
        /// </summary>
        public uint Date { get; set; }

        public int Valid { get; set; }

        public int Invalid { get; set; }
    }

    #endregion SLD Manual Tests

    /// <summary>
    /// Level, volume and difference each appear twice: once in the import unit and once under the
    /// Mm or Lt suffix.
    /// </summary>
    public class StraptableDetailsModel 
    {
        public double LevelImportUnit { get; set; }

        public double VolumeImportUnit { get; set; }

        public double DiffImportUnit { get; set; }

        public double LevelMm { get; set; }

        public double VolumeLt { get; set; }

        public double DiffLt { get; set; }

        public long AverageCalibration { get; set; }

        public double ReferenceVolume { get; set; }

        public double SegmentVolume { get; set; }

        public double SegmentHeight { get; set; }
    }



}
