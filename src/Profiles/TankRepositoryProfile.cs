/*
 * Maps tank entities to the repository model and back, filling defaults for nullable columns and
 * deriving the leak rate and working capacity percentage. It renames the recirculation fields in
 * both directions. The repository model then feeds four view models by matching member names.
 */
using Valdelio.Dbsch;
using Valdelio.Models;
using AutoMapper;
using System.Collections.Generic;

namespace Valdelio.Profiles
{
    public class TankRepositoryProfile : Profile
    {
        /// <summary>
        /// For CustomTankLeakRate, a stored value wins. Otherwise it is MaxVolume/MaxLevel when
        /// that exceeds 1, or 1 when it does not, or 11 when MaxLevel is not positive or is null.
        /// The result is rounded to one decimal, so MaxVolume 20000 and MaxLevel 2500 gives 8. When
        /// AutoLeakTestType is 2, both the Sld and Auto leak test fields take the source's Sld
        /// values; otherwise both take the Auto values. The reverse map applies the same rule, so
        /// each pair ends up equal. WorkingCapacity is (SafeWorkingCapacity / MaxVolume + 0.005) *
        /// 100 truncated to long when MaxVolume is positive; otherwise the stored value is kept.
        /// Null ProbeWaterFloat becomes 1, and null temperature thresholds become -100. The reverse
        /// map ignores Id, so mapping a model onto an entity never overwrites its key.
        /// </summary>
        public TankRepositoryProfile()
        {   
            // The recirculation sensor list converters are registered once, in TankProfile.

            CreateMap<Tanks, TankRepositoryModel>()
                .ForMember(m => m.CustomTankLeakRate, opt => opt.MapFrom(t => 
                                                                System.Math.Round((double)(t.CustomTankLeakRate ?? (t.MaxLevel > 0 ? (t.MaxVolume / t.MaxLevel > 1 ? t.MaxVolume / t.MaxLevel : 1) : 11)), 1)))
                .ForMember(m => m.ProbeWaterFloat, opt => opt.MapFrom(src => src.ProbeWaterFloat ?? 1))
                .ForMember(m => m.SldLeakTestRepetition, opt => opt.MapFrom(src => src.AutoLeakTestType == 2 ? src.SldLeakTestRepetition : src.AutoLeakTestRepetition))
                .ForMember(m => m.SldLeakTestWarningPeriod, opt => opt.MapFrom(src => src.AutoLeakTestType == 2 ? src.SldLeakTestWarningPeriod : src.AutoLeakTestWarningPeriod))
                .ForMember(m => m.AutoLeakTestRepetition, opt => opt.MapFrom(src => src.AutoLeakTestType != 2 ? src.AutoLeakTestRepetition : src.SldLeakTestRepetition))
                .ForMember(m => m.AutoLeakTestWarningPeriod, opt => opt.MapFrom(src => src.AutoLeakTestType != 2 ? src.AutoLeakTestWarningPeriod : src.SldLeakTestWarningPeriod))
                .ForMember(m => m.WorkingCapacity, opt => opt.MapFrom(src => src.MaxVolume > 0 ? (long)(((src.SafeWorkingCapacity ?? 0) / (src.MaxVolume ?? 0) + 0.005) * 100) : src.WorkingCapacity))
                .ForMember(m => m.HighTemperatureThreshold, opt => opt.MapFrom(src => src.HighTemperatureThreshold ?? -100))
                .ForMember(m => m.LowTemperatureThreshold, opt => opt.MapFrom(src => src.LowTemperatureThreshold ?? -100))
                .ForMember(m => m.RecirculationSensorsNumber, opt => opt.MapFrom(src => src.RecirculationSensors))
                .ForMember(m => m.RecirculationOutputLocation, opt => opt.MapFrom(src => src.RecirculationOutputType))
                .ForMember(m => m.RecirculationOutputNumber, opt => opt.MapFrom(src => src.RecirculationOutputAddress))
                .ReverseMap()
                    .ForMember(m => m.Id, opt => opt.Ignore())
                    .ForMember(m => m.SldLeakTestRepetition, opt => opt.MapFrom(src => src.AutoLeakTestType == 2 ? src.SldLeakTestRepetition : src.AutoLeakTestRepetition))
                    .ForMember(m => m.SldLeakTestWarningPeriod, opt => opt.MapFrom(src => src.AutoLeakTestType == 2 ? src.SldLeakTestWarningPeriod : src.AutoLeakTestWarningPeriod))
                    .ForMember(m => m.AutoLeakTestRepetition, opt => opt.MapFrom(src => src.AutoLeakTestType != 2 ? src.AutoLeakTestRepetition : src.SldLeakTestRepetition))
                    .ForMember(m => m.AutoLeakTestWarningPeriod, opt => opt.MapFrom(src => src.AutoLeakTestType != 2 ? src.AutoLeakTestWarningPeriod : src.SldLeakTestWarningPeriod))
                    .ForMember(m => m.RecirculationSensors, opt => opt.MapFrom(src => src.RecirculationSensorsNumber))
                    .ForMember(m => m.RecirculationOutputType, opt => opt.MapFrom(src => src.RecirculationOutputLocation))
                    .ForMember(m => m.RecirculationOutputAddress, opt => opt.MapFrom(src => src.RecirculationOutputNumber))
                ;
            // These four maps copy members by name only, so each target sees the defaults and
            // derived values computed above.
            CreateMap<TankRepositoryModel, TankStatusModel>();
            CreateMap<TankRepositoryModel, TankStatusModelGui>();
            CreateMap<TankRepositoryModel, TankConfigModel>();
            CreateMap<TankRepositoryModel, TankHeaderModel>();
        }
    }
}
