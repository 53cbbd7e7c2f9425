/*
 * Registers AutoMapper maps between the gauge-side tank structures and the application's models
 * and database entities, so that converting a record is a single Map call once this profile is
 * loaded into the mapper configuration. Most of the complex conversions are handed to custom type
 * converters, and AutoMapper then calls that converter instead of copying members. The remaining
 * maps rename members or scale values inline, and several use ReverseMap so that one declaration
 * also covers the way back. Several destination types have more than one map from different
 * sources, and the source type chooses which one runs.
 */
using System.Collections.Generic;
using AutoMapper;
using Valdelio.AtgNotification;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Profiles
{
    /// <summary>
    /// For AutoMapper
    /// </summary>
    public class TankAtgProfile : Profile
    {
        /// <summary>
        /// Setup mappings needed.
        /// </summary>
        public TankAtgProfile()
        {
            //Auto mapper 
			
			CreateMap<sTankLogicalData, MeasurementModel>().ConvertUsing(new TankDataDataTypeConverter());
			// Tank entities, product labels, product types and relay settings each have their own
			// map onto sTankSetupData, and the converter picked depends on the source type.
			CreateMap<Tanks, sTankSetupData>().ConvertUsing(new TankSetupDataTypeConverter());
			CreateMap<sProductLabels, sTankSetupData>().ConvertUsing(new TankProductNameTypeConverter());
            CreateMap<List<ProductTypeModel>, sTankSetupData>().ConvertUsing(new TankProductTypeConverter());
            CreateMap<List<RelaysSettings>, sTankSetupData>().ConvertUsing(new TankSetupRelayConverter());
            CreateMap<Tanks, sTankAlarmsSetup>().ConvertUsing(new TankAlarmsSetupTypeConverter());
            // TankId is ignored, so the mapped setup keeps its default tank id, and the caller has
            // to set it. Each entry in Details is turned into a table row by the map on the next
            // line.
            CreateMap<Straptables, sTankCorrectionTableSetup>().ForMember(m => m.Table, act => act.MapFrom(src => src.Details)).ForMember(m => m.TankId, opt => opt.Ignore());
            // Level is LevelMm divided by 10, so a detail row at 1230 mm becomes a Level of 123.
            CreateMap<StraptableDetails, sTankCorrectionTableData>().ForMember(m => m.Level, act => act.MapFrom(src => src.LevelMm/10)).ForMember(m => m.Volume, act => act.MapFrom(src => src.VolumeLt));
            // ReverseMap adds the opposite direction, and both directions copy members whose names
            // match.
            CreateMap<TestVendPosModel, sTestVendPos>().ReverseMap();
			// Cycle times are multiplied by 1000 going out and divided by 1000 coming back. For
			// example, a CurrentCycleStart of 1700 becomes 1700000 and returns as 1700.
			CreateMap<TankRecirculationModel, sTankRecirculationData>().ForMember(m => m.TankId, act => act.MapFrom(src => src.TankNumber)).ForMember(m => m.Status, act => act.MapFrom(src => src.Status)).ForMember(m => m.CurrentCycleStartUserTime, act => act.MapFrom(src => src.CurrentCycleStart * 1000)).ForMember(m => m.LastCycleStartUserTime, act => act.MapFrom(src => src.LastCycleStart * 1000)).ForMember(m => m.LastCycleEndUserTime, act => act.MapFrom(src => src.LastCycleEnd * 1000)).ReverseMap().ForMember(m => m.TankNumber, act => act.MapFrom(src => src.TankId)).ForMember(m => m.Status, act => act.MapFrom(src => src.Status)).ForMember(m => m.CurrentCycleStart, act => act.MapFrom(src => src.CurrentCycleStartUserTime / 1000)).ForMember(m => m.LastCycleStart, act => act.MapFrom(src => src.LastCycleStartUserTime / 1000)).ForMember(m => m.LastCycleEnd, act => act.MapFrom(src => src.LastCycleEndUserTime / 1000));
			
			// On the way out, DeliveryStartUserTime is always -1 and BookstockNet is always -0.1,
			// whatever the source holds. On the way back, BookstockNet fills VolumeComp, and
			// DeliveryStartUserTime is not mapped explicitly.
			CreateMap<BookstockPosModel, sDeliveryTankBookstock>().ForMember(m => m.TankId, act => act.MapFrom(src => src.TankNumber)).ForMember(m => m.DeliveryStartUserTime, act => act.MapFrom(src => -1)).ForMember(m => m.Bookstock, act => act.MapFrom(src => src.Volume)).ForMember(m => m.BookstockNet, act => act.MapFrom(src => -0.1)).ForMember(m => m.BookstockTemperature, act => act.MapFrom(src => src.Temperature)).ForMember(m => m.BookstockDensity, act => act.MapFrom(src => src.Density)).ForMember(m => m.BookstockDensityTemperature, act => act.MapFrom(src => src.DensityTemperature)).ReverseMap().ForMember(m => m.TankNumber, act => act.MapFrom(src => src.TankId)).ForMember(m => m.Volume, act => act.MapFrom(src => src.Bookstock)).ForMember(m => m.VolumeComp, act => act.MapFrom(src => src.BookstockNet)).ForMember(m => m.Temperature, act => act.MapFrom(src => src.BookstockTemperature)).ForMember(m => m.Density, act => act.MapFrom(src => src.BookstockDensity)).ForMember(m => m.DensityTemperature, act => act.MapFrom(src => src.BookstockDensityTemperature));
            // DeliveryStart is multiplied by 1000 going out and divided by 1000 on the way back, as
            // the recirculation cycle times above.
            CreateMap<BookstockModel, sDeliveryTankBookstock>().ForMember(m => m.TankId, act => act.MapFrom(src => src.TankNumber)).ForMember(m => m.DeliveryStartUserTime, act => act.MapFrom(src => src.DeliveryStart * 1000)).ForMember(m => m.Bookstock, act => act.MapFrom(src => src.Volume)).ForMember(m => m.BookstockNet, act => act.MapFrom(src => src.VolumeComp)).ForMember(m => m.BookstockTemperature, act => act.MapFrom(src => src.Temperature)).ForMember(m => m.BookstockDensity, act => act.MapFrom(src => src.Density)).ForMember(m => m.BookstockDensityTemperature, act => act.MapFrom(src => src.DensityTemperature)).ReverseMap().ForMember(m => m.TankNumber, act => act.MapFrom(src => src.TankId)).ForMember(m => m.DeliveryStart, act => act.MapFrom(src => src.DeliveryStartUserTime / 1000)).ForMember(m => m.Volume, act => act.MapFrom(src => src.Bookstock)).ForMember(m => m.VolumeComp, act => act.MapFrom(src => src.BookstockNet)).ForMember(m => m.Temperature, act => act.MapFrom(src => src.BookstockTemperature)).ForMember(m => m.Density, act => act.MapFrom(src => src.BookstockDensity)).ForMember(m => m.DensityTemperature, act => act.MapFrom(src => src.BookstockDensityTemperature));
			
			// Delivery records come either from a gauge delivery structure or from a measurement.
			CreateMap<sTankDelivery,  DeliveryModel>().ConvertUsing(new DeliveryDataTypeConverter());
			CreateMap<MeasurementModel, DeliveryModel>().ConvertUsing(new MeasurementToDeliveryConverter());
			
			// Leakage records likewise come either from a timed leak test or from a measurement.
			CreateMap<sTankTimedLeakTest,  LeakageModel>().ConvertUsing(new LeakageDataTypeConverter());
			CreateMap<MeasurementModel, LeakageModel>().ConvertUsing(new MeasurementToLeakageConverter());
			
			CreateMap<sTankShiftReport, ShiftModel>().ConvertUsing(new ShiftDataTypeConverter());
			
            // Offline data maps both ways by matching member names.
            CreateMap<OfflineModel, sOfflineData>().ReverseMap();

			// Three SLD structures (a result, a diagnostic result and a status) all produce a
			// SldLeakageModel.
			CreateMap<sSldTestLeakResult, SldLeakageModel>().ConvertUsing(new SldLeakageResultTypeConverter());
			CreateMap<sSldTestLeakResultDiag, SldLeakageModel>().ConvertUsing(new SldLeakageResultDiagTypeConverter());
			CreateMap<sSldTestLeakStatus, SldLeakageModel>().ConvertUsing(new SldLeakageDataTypeConverter());
			// The SldLeakageModel built by the maps above can then be turned into SldLeakagesDiag.
			CreateMap<SldLeakageModel, SldLeakagesDiag>().ConvertUsing(new SldLeakageDiagTypeConverter());
			
			
			CreateMap<sManifoldBrokenData, TankManifoldBrokenModel>().ConvertUsing(new ManifoldBrokenDataTypeConverter());
			
            // No converter or member rules are given here, so only members with matching names are
            // copied.
            CreateMap<sDiagnostic, DiagnosticModbusModel>();
        }

    }
}
