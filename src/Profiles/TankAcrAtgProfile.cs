/*
 * Converts records read from the tank gauge into the application's models, and translates the
 * gauge's probe and alarm codes to and from a second set of codes. The AutoMapper profile
 * registers three maps. Two reconciliation maps rescale times and levels and fold water into the
 * product totals. The strapping table map hands the whole object to AutocalibrationTableConverter,
 * which sets the calibration state, rebuilds the strap table node by node and builds a completion
 * percentage from segment bounds and cycle counts read from the destination model. TankConstants
 * holds the code values and static translation methods that keep no state of their own.
 */
using Valdelio.AtgNotification;
using Valdelio.Models;
using AutoMapper;
using System;
using System.Linq.Expressions;

namespace Valdelio.Profiles
{
    /// <summary>
    /// AutoMapper reads these maps when the profile is added to its configuration. Constructing the
    /// profile only registers them and converts nothing.
    /// </summary>
    public class TankAcrAtgProfile : Profile
    {
        public TankAcrAtgProfile()
        {
            // The strapping table goes through a full type converter instead of member rules. No
            // member of AutocalibrationStatusModel is filled by name matching; everything comes
            // from Convert.
            CreateMap<sTankCalibrationStrappingTable, AutocalibrationStatusModel>()
                .ConvertUsing(new AutocalibrationTableConverter());

            // Each ForMember replaces the name-based copy for that one member, and members not
            // listed still map by matching names. Time is the source's User value divided by 1000.
            // ProductLevel is multiplied by 10, the same factor the converter applies to strap
            // table levels.
            CreateMap<sHourlyVarianceReconciliation, HourlyReconciliationModel>()
                .ForMember(m => m.Time, act =>
                    act.MapFrom(src => src.Time.User / 1000))
                .ForMember(m => m.ProductLevel, act =>
                    act.MapFrom(src => src.ProductLevel * 10))
                .ForMember(m => m.GrossProductVolume, act =>
                    act.MapFrom(src => src.GrossProductVolume + src.WaterVolume))
                .ForMember(m => m.NetProductVolume, act =>
                    act.MapFrom(src => src.NetProductVolume + src.WaterVolume));

            // The periodic record follows the same pattern. Open and close times are User divided
            // by 1000, and each stock figure adds the matching water stock, so opening product
            // 5000 with opening water 40 becomes 5040.
            CreateMap<sPeriodicVarianceReconciliation, DailyReconciliationModel>()
                .ForMember(m => m.OpenTime, act =>
                    act.MapFrom(src => src.OpenTime.User / 1000))
                .ForMember(m => m.CloseTime, act =>
                    act.MapFrom(src => src.CloseTime.User / 1000))
                .ForMember(m => m.OpeningProductStock, act =>
                    act.MapFrom(src => src.OpeningProductStock + src.OpeningWaterStock))
                .ForMember(m => m.ClosingProductStock, act =>
                    act.MapFrom(src => src.ClosingProductStock + src.ClosingWaterStock));
        }
    }

    public class AutocalibrationTableConverter : ITypeConverter<sTankCalibrationStrappingTable, AutocalibrationStatusModel>
    {
        /// <summary>
        /// AutoMapper passes the existing destination as status, or null when mapping to a new
        /// object. The segment bounds and RequiredCalibrationCycles are read from that object and
        /// never set here, so a freshly created model keeps their default values. Every other
        /// member written below is reset first, so mapping onto an existing model carries over no
        /// earlier counts or details.
        /// </summary>
        public AutocalibrationStatusModel Convert(sTankCalibrationStrappingTable table, AutocalibrationStatusModel status, ResolutionContext context)
        {
            if (status == null)
            {
                status = new AutocalibrationStatusModel();
            }

            status.TankNumber = table.TankId;
            status.CalibrationStatus = 0;
            status.State = "NOT_CALIBRATED";

            // The gauge's status 2 becomes 1 and status 3 stays 3, matching CalibrationInProgress
            // and CalibrationCalibrated in TankConstants. Any other value, including 0, 1 and 4,
            // keeps the NOT_CALIBRATED defaults set just above.
            switch (table.CalibrationStatus)
            {
                case 2:
                    status.CalibrationStatus = 1;
                    status.State = "IN PROGRESS";
                    break;
                case 3:
                    status.CalibrationStatus = 3;
                    status.State = "CALIBRATED";
                    break;
                default:
                    break;
            }

            status.NumberOfCompletedSegments = 0;
            status.CompletedPercent = 0.0;

            // Each segment in range is worth an equal share of 100, split across its required
            // cycles. With Low 5, High 20 and Required 5 there are 16 segments, so the score is
            // 100 / 80 = 1.25 per cycle. If no cycles are required or High is below Low, the score
            // stays 0 and no division happens, so the loop adds nothing to the percent.
            double calibrationSegmentScore = 0.0;
            if (status.RequiredCalibrationCycles > 0 && status.HighCalibrationSegment >= status.LowCalibrationSegment)
            {
                calibrationSegmentScore = 100.0 / ((status.HighCalibrationSegment - status.LowCalibrationSegment + 1) * status.RequiredCalibrationCycles);
            }

            // A new strap table and detail list replace any earlier ones, so the list ends up with
            // exactly NumberOfNodes entries in table order.
            status.Straptable = new StraptableModel();
            status.Straptable.Details = new System.Collections.Generic.List<StraptableDetailsModel>();

            // Table is indexed up to NumberOfNodes - 1, so it must hold at least that many entries
            // or the indexer throws.
            for (uint i = 0; i < table.NumberOfNodes; ++i)
            {
                var detail = new StraptableDetailsModel();
                // Levels are multiplied by 10, the same factor the hourly reconciliation map uses
                // for ProductLevel.
                detail.LevelMm = table.Table[(int)i].Level * 10.0;
                detail.VolumeLt = table.Table[(int)i].Volume;
                detail.AverageCalibration = table.Table[(int)i].AverageNumber;

                // Segments are numbered from 1, so node i is segment i + 1, and both bounds are
                // inclusive. With Low 5 and High 20, nodes 4 through 19 count.
                if (i + 1 >= status.LowCalibrationSegment && i + 1 <= status.HighCalibrationSegment)
                {
                    // A segment's share is capped at the required cycles. With the example score
                    // of 1.25, a node averaging 7 cycles adds 6.25 and counts as completed, while
                    // a node averaging 3 adds 3.75 and is not counted.
                    if (detail.AverageCalibration >= status.RequiredCalibrationCycles)
                    {
                        status.NumberOfCompletedSegments += 1;
                        status.CompletedPercent += calibrationSegmentScore * status.RequiredCalibrationCycles;
                    }
                    else
                    {
                        status.CompletedPercent += calibrationSegmentScore * detail.AverageCalibration;
                    }
                }

                // This check sits inside the loop, so it only takes effect when the table has at
                // least one node. With zero nodes, CompletedPercent stays 0 whatever the state.
                if (status.CalibrationStatus == TankConstants.CalibrationCalibrated)
                {
                    // Prevents calibration status from showing up as 99%.
                    status.CompletedPercent = 100.0;
                }

                status.Straptable.Details.Add(detail);
            }

            return status;
        }
    }

    /// <summary>
    /// Holds numeric codes, defaults and limits, plus static methods that translate probe types and
    /// alarm identities between these long and EventIdentity codes and the eEventId and
    /// eTankProbeType enums.
    /// </summary>
    public class TankConstants
    {
        // Probe Types
        public const long ProbeTypeNormal = 0x00;
        /// <summary>
        /// Codes 0x01, 0x03 and 0x09 have no constant here, so MapFromMaglinkProbeType returns
        /// TPT_NONE for them.
        /// </summary>
        public const long ProbeTypeXMTRF = 0x02;
        public const long ProbeTypeAEF = 0x04;
        public const long ProbeTypeAEFRF = 0x05;   // AEF, XMT, with RF module
        public const long ProbeTypeDMPNormal = 0x06;
        public const long ProbeTypeDMPDensity = 0x07;
        public const long ProbeTypeDMPAEF = 0x08;  // AEF, FPP/DMP
        public const long ProbeTypeDMPAEFRF = 0x0A;   // AEF, XMT/XEV, with RF module
        public const long ProbeTypeDMPDensityAEF = 0x0B;
        public const long ProbeTypeOPW924B = 0x0C;
        public const long ProbeTypeDMPOneWire = 0x0D;
        public const long ProbeTypeAnalog = 0x0E;
        public const long ProbeTypeDMPOneWireNoEPA = 0x0F;   // Same as above, but supported by more modern firmware.
        public const long ProbeTypeRadar = 0x10;
        public const long ProbeTypeDMPFlex = 0x11;   // DMP PV6 VPT with extra long length
        public const long ProbeTypeOPW924A = 0x12;
        public const long ProbeTypeXMTEXd = 0x13;       // XMT EXd, with RF module
        public const long ProbeTypeDMPFlexOneWire = 0x14;   // DMP PV6 OneWire with extra long length
        public const long ProbeTypeDMPMagRF = 0x15;   // DMP Magnetostrictive RF with compact length
        public const long ProbeTypeDMPFlexMagRF = 0x16;   // DMP Magnetostrictive RT with extra long length

        public const double DefaultProductDensity = 760.0;
        public const double DefaultProductDensityTemperature = 15.0;

        // Other Constants
        public const double DmpFlexProbeMinLength = 5000.0; // Probes longer than 500.0 cm a DMPFlex. This minimum threshold helps in cases where DMP PVT is actually longer than we had though.

        // Leak Tests
        public const long LeakTestStatic = 1;
        public const long LeakTestVlld = 2;
        public const long LeakTestPlld = 3;
        public const long LeakTestSld = 4;

        // Leak Thresholds
        public const long LeakThreshold010GPH = 0;
        public const long LeakThreshold020GPH = 1;
        public const long LeakThresholdCustomGPH = 2;

        // Leak Test Results
        public const long LeakTestPassed = 0;
        public const long LeakTestLeakDetected = 1;
        public const long LeakTestInconclusive = 2;

        // Calibration States
        public const long CalibrationOff = 0;
        public const long CalibrationInProgress = 1;
        public const long CalibrationStopped = 2;
        /// <summary>
        /// The converter compares status.CalibrationStatus against this value to force the
        /// completed percent to 100.
        /// </summary>
        public const long CalibrationCalibrated = 3;
        public const long CalibrationError = 4;

        // Calibration defaults for unset tank settings (the same the tank setup sends the gauge)
        public const long DEFAULT_NUMBER_OF_CALIBRATION_SEGMENTS = 25;
        /// <summary>
        /// A model holding these defaults gives the converter a range of segments 5 to 20, 16 in
        /// all. With 5 required cycles, each cycle is worth 1.25 percent.
        /// </summary>
        public const long DEFAULT_LOW_CALIBRATION_SEGMENT = 5;
        public const long DEFAULT_HIGH_CALIBRATION_SEGMENT = 20;
        public const long DEFAULT_MAX_CALIBRATION_CYCLES = 9;
        public const long DEFAULT_REQUIRED_CALIBRATION_CYCLES = 5;

        // Thermal Expansion Algorithms
        public const long ThermalExpansionAlgorithmRegular = 0;
        public const long ThermalExpansionAlgorithmLinear = 1;

        // Autodiscovery
        public const long AutodetectAllDevices = 0b00010000; // 16

        // Maximum numbers of tanks
        public const long MaxLxuTanks = 32;
        public const long MaxLxuSldTanks = 32;
        public const long MaxLxuTanks2PBs = 48; // Maxwell unit only, which has 2 PBs
        public const long MaxLxuSldTanks2PBs = 48; // Maxwell unit only, which has 2 PBs
        public const long MaxLx4Tanks = 16;
        public const long MaxLxPlusTanks = 12;
        public const long MaxLxPlusSldTanks = 6;

        // Tank status translations
        public static readonly EventIdentity ProbeStatusOK = DeviceConstants.DeviceStatusOK;
        public static readonly EventIdentity ProbeStatusWater = DeviceConstants.DeviceStatusWaterHigh;
        public static readonly EventIdentity ProbeStatusAlarmLL = new EventIdentity(2, 0, 0);
        public static readonly EventIdentity ProbeStatusAlarmL = new EventIdentity(4, 0, 0);
        public static readonly EventIdentity ProbeStatusAlarmH = DeviceConstants.DeviceStatusProductHigh;
        public static readonly EventIdentity ProbeStatusAlarmHH = new EventIdentity(16, 0, 0);
        public static readonly EventIdentity ProbeStatusLargeLeak = new EventIdentity(256, 0, 0);
        public static readonly EventIdentity ProbeStatusProbe = DeviceConstants.DeviceStatusBadData;
        public static readonly EventIdentity ProbeStatusEthanol = new EventIdentity(2048, 0, 0); // This value is not reported on the screen, but it should confuse POS system the least.
        public static readonly EventIdentity ProbeStatusWaterHighHigh = DeviceConstants.DeviceStatusWaterHighHigh;
        public static readonly EventIdentity ProbeStatusManifoldBroken = new EventIdentity(67108864, 0, 0);
        public static readonly EventIdentity ProbeStatusDensityRange = new EventIdentity(134217728, 0, 0);

        /// <summary>
        /// Unlisted event ids, including EID_NONE, fall to the default and return ProbeStatusOK, so
        /// they read as no alarm. Several ids map straight to DeviceConstants values instead of
        /// ProbeStatus fields.
        /// </summary>
        public static EventIdentity MapToMaglinkAlarm(eEventId eventId)
        {
            switch (eventId)
            {
                case eEventId.EID_HIGH_WATER: return ProbeStatusWater;
                case eEventId.EID_HIGH_HIGH_WATER: return ProbeStatusWaterHighHigh;
                case eEventId.EID_LOW_LOW_PRODUCT: return ProbeStatusAlarmLL;
                case eEventId.EID_LOW_PRODUCT: return ProbeStatusAlarmL;
                case eEventId.EID_HIGH_PRODUCT: return ProbeStatusAlarmH;
                case eEventId.EID_HIGH_HIGH_PRODUCT: return ProbeStatusAlarmHH;
                case eEventId.EID_PROBE_FAILURE: return DeviceConstants.DeviceStatusNoLink;
                case eEventId.EID_PROBE_READ_ERROR: return ProbeStatusProbe;
                case eEventId.EID_PROBE_DISABLED: return DeviceConstants.DeviceStatusDisabled;
                case eEventId.EID_AEF_SEPARATION: return ProbeStatusEthanol;
                case eEventId.EID_FAILED_LEAK_TEST: return DeviceConstants.DeviceStatusLeak;
                case eEventId.EID_NO_LEAK_TEST: return DeviceConstants.DeviceStatusNoLeakTest;
                case eEventId.EID_SUDDEN_LOSS: return DeviceConstants.DeviceStatusSuddenLoss;
                case eEventId.EID_MANIFOLD_BROKEN: return ProbeStatusManifoldBroken;
                case eEventId.EID_DENSITY_RANGE_ALARM: return ProbeStatusDensityRange;
                case eEventId.EID_BATTERY_LOW: return DeviceConstants.DeviceStatusBatteryLow;
                case eEventId.EID_HIGH_TEMPERATURE: return DeviceConstants.DeviceTemperatureHigh;
                case eEventId.EID_LOW_TEMPERATURE: return DeviceConstants.DeviceTemperatureLow;
                case eEventId.EID_LARGE_LEAK: return DeviceConstants.DeviceStatusLargeLeak;
                default: return ProbeStatusOK;
            }
        }

        /// <summary>
        /// Cases are tested top to bottom with ==, so if two of these identities compare equal, the
        /// earlier case decides the result. Anything unmatched, and DeviceStatusNotInitialized,
        /// yields EID_NONE.
        /// </summary>
        public static eEventId MapFromMaglinkAlarm(EventIdentity trigger)
        {
            switch (trigger)
            {
                case var e when e == ProbeStatusOK: return eEventId.EID_NONE;
                case var e when e == ProbeStatusWater: return eEventId.EID_HIGH_WATER;
                case var e when e == ProbeStatusWaterHighHigh: return eEventId.EID_HIGH_HIGH_WATER;
                case var e when e == ProbeStatusAlarmLL: return eEventId.EID_LOW_LOW_PRODUCT;
                case var e when e == ProbeStatusAlarmL: return eEventId.EID_LOW_PRODUCT;
                case var e when e == ProbeStatusAlarmH: return eEventId.EID_HIGH_PRODUCT;
                case var e when e == ProbeStatusAlarmHH: return eEventId.EID_HIGH_HIGH_PRODUCT;
                case var e when e == DeviceConstants.DeviceStatusNoLink: return eEventId.EID_PROBE_FAILURE;
                case var e when e == DeviceConstants.DeviceStatusDisabled: return eEventId.EID_PROBE_DISABLED;
                case var e when e == DeviceConstants.DeviceStatusNotInitialized: return eEventId.EID_NONE; // This would be only set upon a new monitor report and should not trigger.
                case var e when e == DeviceConstants.DeviceStatusLargeLeak: return eEventId.EID_LARGE_LEAK;
                case var e when e == ProbeStatusProbe: return eEventId.EID_PROBE_READ_ERROR;
                case var e when e == ProbeStatusEthanol: return eEventId.EID_AEF_SEPARATION;
                case var e when e == DeviceConstants.DeviceStatusLeak: return eEventId.EID_FAILED_LEAK_TEST;
                case var e when e == DeviceConstants.DeviceStatusNoLeakTest: return eEventId.EID_NO_LEAK_TEST;
                case var e when e == DeviceConstants.DeviceStatusSuddenLoss: return eEventId.EID_SUDDEN_LOSS;
                case var e when e == ProbeStatusManifoldBroken: return eEventId.EID_MANIFOLD_BROKEN;
                case var e when e == ProbeStatusDensityRange: return eEventId.EID_DENSITY_RANGE_ALARM;
                case var e when e == DeviceConstants.DeviceStatusBatteryLow: return eEventId.EID_BATTERY_LOW;
                case var e when e == DeviceConstants.DeviceTemperatureHigh: return eEventId.EID_HIGH_TEMPERATURE;
                case var e when e == DeviceConstants.DeviceTemperatureLow: return eEventId.EID_LOW_TEMPERATURE;
                default: return eEventId.EID_NONE;
            }
        }

        /// <summary>
        /// The mapping is many-to-one. The plain and AEF codes both become TPT_XMT_XSI, and all
        /// five DMP variants become TPT_DMP, so the original code cannot be recovered from the
        /// result. Unknown codes give TPT_NONE.
        /// </summary>
        public static eTankProbeType MapFromMaglinkProbeType(long probeType)
        {
            switch (probeType)
            {
                case ProbeTypeNormal: return eTankProbeType.TPT_XMT_XSI;
                case ProbeTypeXMTRF: return eTankProbeType.TPT_XSI_RF;
                case ProbeTypeAEF: return eTankProbeType.TPT_XMT_XSI;
                case ProbeTypeAEFRF: return eTankProbeType.TPT_XSI_RF;
                case ProbeTypeDMPNormal: return eTankProbeType.TPT_DMP;
                case ProbeTypeDMPDensity: return eTankProbeType.TPT_DMP;
                case ProbeTypeDMPAEF: return eTankProbeType.TPT_DMP;
                case ProbeTypeDMPAEFRF: return eTankProbeType.TPT_DMP;
                case ProbeTypeDMPDensityAEF: return eTankProbeType.TPT_DMP;
                case ProbeTypeOPW924B: return eTankProbeType.TPT_PV_924B;
                case ProbeTypeDMPOneWire: return eTankProbeType.TPT_DMP_ONE_WIRE;
                case ProbeTypeAnalog: return eTankProbeType.TPT_PN_ANALOG;
                case ProbeTypeDMPOneWireNoEPA: return eTankProbeType.TPT_DMP_ONE_WIRE;
                case ProbeTypeRadar: return eTankProbeType.TPT_RADAR;
                case ProbeTypeDMPFlex: return eTankProbeType.TPT_DMP_FLEX;
                case ProbeTypeOPW924A: return eTankProbeType.TPT_PV_924A;
                case ProbeTypeXMTEXd: return eTankProbeType.TPT_XMT_EXD;
                case ProbeTypeDMPFlexOneWire: return eTankProbeType.TPT_DMP_FLEX_ONE_WIRE;
                case ProbeTypeDMPMagRF: return eTankProbeType.TPT_DMP_MAG_RF;
                case ProbeTypeDMPFlexMagRF: return eTankProbeType.TPT_DMP_FLEX_MAG_RF;
                default: return eTankProbeType.TPT_NONE;
            }
        }

        /// <summary>
        /// Derives a probe code from an autodiscovery record. It returns -1 when DevType is not 80
        /// or DeviceServer is outside 0 to 3, and otherwise always returns one of the ProbeType
        /// constants.
        /// </summary>
        public static long MapToMaglinkProbeType(sAutoDiscoveryData device)
        {
            if (device.DevType != 80)
                return -1;

            if (device.DeviceServer == 0 ||
                device.DeviceServer == 2 ||
                device.DeviceServer == 3)
            {
                // Only the part of Signature above its lowest byte is compared, so the low byte
                // may hold any value. Length is multiplied by 10 before the 5000 threshold: Length
                // 480 gives 4800 and the one-wire code, while 520 gives 5200 and the flex one-wire
                // code.
                if ((device.Signature >> 8) == 0x444D50)
                {
                    // Could be DMP_PVT or DMP_PVT_FLEX.
                    if (device.Length*10.0 >= DmpFlexProbeMinLength)
                        return ProbeTypeDMPFlexOneWire;
                    return ProbeTypeDMPOneWire;
                }

                // These three signature values all give the analog code. Any other nonzero
                // signature that is not matched above falls to the one-wire default.
                if (device.Signature == 83 ||
                    device.Signature == 76 ||
                    device.Signature == 69)
                {
                    return ProbeTypeAnalog;
                }

                // A zero signature is sorted by SoftwareVersion. A version of 500 or more gives
                // 924B, 300 to 499 gives 924A, and anything lower drops through to the one-wire
                // default below.
                if (device.Signature == 0)
                {
                    if (device.SoftwareVersion >= 500)
                        return ProbeTypeOPW924B;
                    if (device.SoftwareVersion >= 300)
                        return ProbeTypeOPW924A;
                }

                return ProbeTypeDMPOneWire;
            }
            else if (device.DeviceServer == 1)
            {
                // Model is tested by substring in this order, so VRIC_RF_PLUS_L must stay ahead of
                // VRIC_RF, which it contains. A model containing DMP wins over every later test.
                // The Signature check only runs when no model substring matched, and anything left
                // over becomes DMPNormal.
                if (device.Model.Contains("DMP"))
                {
                    // Could be DMP_PVT or DMP_PVT_FLEX.
                    if (device.Length*10.0 >= DmpFlexProbeMinLength)
                        return ProbeTypeDMPFlex;
                    return ProbeTypeDMPNormal;
                }
                else if (device.Model.Contains("VRIC_RF_PLUS_L"))
                {
                    // Could be DMP_MAG_RF or DMP_MAG_RF_FLEX.
                    if (device.Length*10.0 >= DmpFlexProbeMinLength)
                        return ProbeTypeDMPFlexMagRF;
                    return ProbeTypeDMPMagRF;
                }
                else if (device.Model.Contains("VRIC_RF")) return ProbeTypeXMTRF;
                else if (device.Model.Contains("IMT")) return ProbeTypeNormal;
                else if (device.Model.Contains("XMT")) return ProbeTypeXMTEXd;
                else if (device.Signature == 0x52) return ProbeTypeRadar;

                return ProbeTypeDMPNormal;
            }

            return -1;
        }
    }
}
