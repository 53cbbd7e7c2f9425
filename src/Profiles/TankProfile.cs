/*
 * Registers the AutoMapper maps that convert Tanks entities to and from several tank models, and
 * tank groups and measurements to their models. Recirculation sensor lists go through converter
 * objects in both directions. The TankModel and TankConfigModel maps share one set of rules:
 * leak-test value selection, a working-capacity percentage, temperature defaults and renamed
 * recirculation fields. Their reverse maps apply the selection and renames again on the way back
 * and skip Id. All maps are declared once in the constructor, and only the lambdas run during each
 * mapping.
 */
using System.Collections.Generic;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Profiles
{
    /// <summary>
    /// The maps below take effect only after this profile is added to a mapper configuration,
    /// because all of them are declared in the constructor.
    /// </summary>
    public class TankProfile : AutoMapper.Profile
    {
        public TankProfile()
        {
            // These two maps cover a whole list at once, so the converters decide the output for
            // these list types instead of AutoMapper mapping each element. The converter instance
            // created here is reused for every mapping.
            CreateMap<List<RecirculationSensors>, List<long>>()
                .ConvertUsing(new TankRecirculationSensorsToLongConverter());
            CreateMap<List<long>, List<RecirculationSensors>>()
                .ConvertUsing(new TankLongToRecirculationSensorsConverter());
    
            // When AutoLeakTestType is 2, both the Sld and the Auto destination fields take the
            // Sld source values; for any other type both take the Auto values. For example, with
            // type 2, SldLeakTestRepetition 7 and AutoLeakTestRepetition 3, both model fields
            // become 7. WorkingCapacity is derived only when MaxVolume is above zero, which keeps
            // a zero divisor out of the formula; otherwise the stored value passes through. The
            // ratio plus 0.005, times 100, is truncated by the long cast, so it rounds to the
            // nearest percent: a ratio of 0.957 gives 96.2 and then 96. A null ProbeWaterFloat
            // becomes 1, and a null temperature threshold becomes -100. After ReverseMap, Id is
            // ignored so the entity's key is left alone. The leak-test selection and
            // WorkingCapacity are then recomputed from the model's own fields.
            CreateMap<Tanks, TankModel>()
                                   .ForMember(m => m.ProbeWaterFloat,   opt => opt.MapFrom(src=> src.ProbeWaterFloat ?? 1))
                                   .ForMember(m => m.SldLeakTestRepetition,          opt => opt.MapFrom(src=> src.AutoLeakTestType == 2 ? src.SldLeakTestRepetition : src.AutoLeakTestRepetition))
                                   .ForMember(m => m.SldLeakTestWarningPeriod,       opt => opt.MapFrom(src=> src.AutoLeakTestType == 2 ? src.SldLeakTestWarningPeriod : src.AutoLeakTestWarningPeriod))
                                   .ForMember(m => m.AutoLeakTestRepetition,          opt => opt.MapFrom(src=> src.AutoLeakTestType != 2 ? src.AutoLeakTestRepetition : src.SldLeakTestRepetition))
                                   .ForMember(m => m.AutoLeakTestWarningPeriod,       opt => opt.MapFrom(src=> src.AutoLeakTestType != 2 ? src.AutoLeakTestWarningPeriod : src.SldLeakTestWarningPeriod))
                                   .ForMember(m => m.WorkingCapacity,               opt => opt.MapFrom(src => src.MaxVolume > 0 ? (long)(((src.SafeWorkingCapacity/src.MaxVolume)+0.005)*100) : src.WorkingCapacity))
                                   .ForMember(m => m.HighTemperatureThreshold,      opt => opt.MapFrom(src=> src.HighTemperatureThreshold ?? -100))
                                   .ForMember(m => m.LowTemperatureThreshold,       opt => opt.MapFrom(src=> src.LowTemperatureThreshold ?? -100))
                                   .ForMember(m => m.RecirculationSensorsNumber,    opt => opt.MapFrom(src=> src.RecirculationSensors))
                                   .ForMember(m => m.RecirculationOutputLocation,   opt => opt.MapFrom(src=> src.RecirculationOutputType))
                                   .ForMember(m => m.RecirculationOutputNumber,     opt => opt.MapFrom(src=> src.RecirculationOutputAddress))
                                   .ReverseMap()
                                   .ForMember(m => m.Id, opt=> opt.Ignore())
                                   .ForMember(m => m.SldLeakTestRepetition, opt => opt.MapFrom(src=> src.AutoLeakTestType == 2 ? src.SldLeakTestRepetition : src.AutoLeakTestRepetition))
                                   .ForMember(m => m.SldLeakTestWarningPeriod, opt => opt.MapFrom(src=> src.AutoLeakTestType == 2 ? src.SldLeakTestWarningPeriod : src.AutoLeakTestWarningPeriod))
                                   .ForMember(m => m.AutoLeakTestRepetition, opt => opt.MapFrom(src=> src.AutoLeakTestType != 2 ? src.AutoLeakTestRepetition : src.SldLeakTestRepetition))
                                   .ForMember(m => m.AutoLeakTestWarningPeriod, opt => opt.MapFrom(src=> src.AutoLeakTestType != 2 ? src.AutoLeakTestWarningPeriod : src.SldLeakTestWarningPeriod))
                                   .ForMember(m => m.RecirculationSensors,          opt => opt.MapFrom(src => src.RecirculationSensorsNumber))
                                   .ForMember(m => m.RecirculationOutputType,       opt => opt.MapFrom(src=> src.RecirculationOutputLocation))
                                   .ForMember(m => m.RecirculationOutputAddress,    opt => opt.MapFrom(src=> src.RecirculationOutputNumber))        
                                   .ForMember(m => m.WorkingCapacity,               opt => opt.MapFrom(src => src.MaxVolume > 0 ? (long)(((src.SafeWorkingCapacity / src.MaxVolume ) + 0.005) * 100) : src.WorkingCapacity));        

            // The status map only derives the working capacity and renames the recirculation
            // fields. Leak-test and temperature fields map by name, with no selection and no -100
            // default. The reverse map also ignores Id.
            CreateMap<Tanks, TankStatusModel>()
                                            .ForMember(m => m.WorkingCapacity,      opt => opt.MapFrom(src => src.MaxVolume > 0 ? (long)(((src.SafeWorkingCapacity / src.MaxVolume ) + 0.005) * 100) : src.WorkingCapacity))
                                            .ForMember(m => m.RecirculationSensorsNumber, opt => opt.MapFrom(src => src.RecirculationSensors))
                                            .ForMember(m => m.RecirculationOutputLocation, opt => opt.MapFrom(src => src.RecirculationOutputType))
                                            .ForMember(m => m.RecirculationOutputNumber, opt => opt.MapFrom(src => src.RecirculationOutputAddress))        
                                            .ReverseMap()
                                            .ForMember(m => m.Id, opt => opt.Ignore())
                                            .ForMember(m => m.RecirculationSensors, opt => opt.MapFrom(src => src.RecirculationSensorsNumber))
                                            .ForMember(m => m.RecirculationOutputType, opt => opt.MapFrom(src => src.RecirculationOutputLocation))
                                            .ForMember(m => m.RecirculationOutputAddress, opt => opt.MapFrom(src => src.RecirculationOutputNumber));

            // This map follows the same leak-test, working-capacity, threshold and recirculation
            // rules as the TankModel map, except that it gives ProbeWaterFloat no default of 1. A
            // change to one of these two maps usually needs the same change in the other.
            CreateMap<Tanks, TankConfigModel>()
                                    .ForMember(m => m.SldLeakTestRepetition,      opt => opt.MapFrom(src=> src.AutoLeakTestType == 2 ? src.SldLeakTestRepetition : src.AutoLeakTestRepetition))
                                    .ForMember(m => m.SldLeakTestWarningPeriod,   opt => opt.MapFrom(src=> src.AutoLeakTestType == 2 ? src.SldLeakTestWarningPeriod : src.AutoLeakTestWarningPeriod))
                                    .ForMember(m => m.AutoLeakTestRepetition,     opt => opt.MapFrom(src=> src.AutoLeakTestType != 2 ? src.AutoLeakTestRepetition : src.SldLeakTestRepetition))
                                    .ForMember(m => m.AutoLeakTestWarningPeriod,  opt => opt.MapFrom(src=> src.AutoLeakTestType != 2 ? src.AutoLeakTestWarningPeriod : src.SldLeakTestWarningPeriod))
                                    .ForMember(m => m.WorkingCapacity,            opt => opt.MapFrom(src => src.MaxVolume > 0 ? (long)(((src.SafeWorkingCapacity/src.MaxVolume)+0.005)*100) : src.WorkingCapacity))
                                    .ForMember(m => m.HighTemperatureThreshold,   opt => opt.MapFrom(src=> src.HighTemperatureThreshold ?? -100))
                                    .ForMember(m => m.LowTemperatureThreshold,    opt => opt.MapFrom(src=> src.LowTemperatureThreshold ?? -100))   
                                    .ForMember(m => m.RecirculationSensorsNumber, opt => opt.MapFrom(src=> src.RecirculationSensors))
                                    .ForMember(m => m.RecirculationOutputLocation,opt => opt.MapFrom(src=> src.RecirculationOutputType))
                                    .ForMember(m => m.RecirculationOutputNumber,  opt => opt.MapFrom(src=> src.RecirculationOutputAddress))
                                    .ReverseMap()
                                    .ForMember(m => m.Id, opt=> opt.Ignore())
                                    .ForMember(m => m.SldLeakTestRepetition,      opt => opt.MapFrom(src=> src.AutoLeakTestType == 2 ? src.SldLeakTestRepetition : src.AutoLeakTestRepetition))
                                    .ForMember(m => m.SldLeakTestWarningPeriod,   opt => opt.MapFrom(src=> src.AutoLeakTestType == 2 ? src.SldLeakTestWarningPeriod : src.AutoLeakTestWarningPeriod))
                                    .ForMember(m => m.AutoLeakTestRepetition,     opt => opt.MapFrom(src=> src.AutoLeakTestType != 2 ? src.AutoLeakTestRepetition : src.SldLeakTestRepetition))
                                    .ForMember(m => m.AutoLeakTestWarningPeriod,  opt => opt.MapFrom(src=> src.AutoLeakTestType != 2 ? src.AutoLeakTestWarningPeriod : src.SldLeakTestWarningPeriod))
                                    .ForMember(m => m.RecirculationSensors,       opt => opt.MapFrom(src => src.RecirculationSensorsNumber))
                                    .ForMember(m => m.RecirculationOutputType,    opt => opt.MapFrom(src=> src.RecirculationOutputLocation))
                                    .ForMember(m => m.RecirculationOutputAddress, opt => opt.MapFrom(src=> src.RecirculationOutputNumber))        
                                    .ForMember(m => m.WorkingCapacity,            opt => opt.MapFrom(src => src.MaxVolume > 0 ? (long)(((src.SafeWorkingCapacity / src.MaxVolume ) + 0.005) * 100) : src.WorkingCapacity));

            // This map matches members by name only and has no reverse, so header models cannot be
            // mapped back onto Tanks.
            CreateMap<Tanks, TankHeaderModel>();
            
            // Both tank group maps match members by name in both directions. On the reverse, Id is
            // not ignored here, unlike the Tanks maps.
            CreateMap<TankGroups, TankGroupModel>().ReverseMap();
            CreateMap<TankGroups, TankGroupInventoryModel>().ReverseMap();
            
            // The converter builds the whole inventory model from a measurement, so member-level
            // configuration would not apply to this map.
            CreateMap<MeasurementModel, TankGroupInventoryModel>()
                .ConvertUsing(new TankGroupMeasurementConverter());
        
            // Alarm status is filled from a measurement by name matching, in one direction only.
            CreateMap<MeasurementModel, TankAlarmStatusModel>();
        }
    }
}
