/*
 * AutoMapper profile that maps stored Leakages rows to and from the leakage view models and builds
 * event models whose ids, times, thresholds and result codes are computed from each row. Lists of
 * tank rows are turned into group objects by custom converters.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Profiles
{
    public class LeakageProfile : Profile
    {
        public LeakageProfile()
        {
            // ReverseMap returns the model-to-entity map, so ignoring Id here only protects the
            // entity key when a model is written back onto Leakages.
            CreateMap<Leakages, LeakageModel>().ReverseMap()
                .ForMember(m => m.Id, opt => opt.Ignore());

            CreateMap<Leakages, LeakageModelGroups>().ReverseMap()
                .ForMember(m => m.Id, opt => opt.Ignore());

            // The whole list becomes one groups object, and the converter alone builds the result,
            // with no member-level configuration.
            CreateMap<List<TankRepositoryModel>, LeakageModelGroups>().ConvertUsing(new LeakageModelGroupsTypeConverter());

            CreateMap<Leakages, SldLeakageModel>().ReverseMap()
                .ForMember(m => m.Id, opt => opt.Ignore());

            CreateMap<Leakages, SldLeakageModelGroups>().ReverseMap()
                .ForMember(m => m.Id, opt => opt.Ignore());

            CreateMap<List<TankRepositoryModel>, SldLeakageModelGroups>().ConvertUsing(new SldLeakageModelGroupsTypeConverter());

            // Unlike the maps above, Id is ignored in both directions here.
            CreateMap<SldLeakagesDetails, SldLeakageModel>()
                .ForMember(m => m.Id, opt => opt.Ignore())
                .ReverseMap().ForMember(m => m.Id, opt => opt.Ignore());

            CreateMap<Leakages, LeakageEventModel>()
                .ForMember(m => m.Id, opt => opt.MapFrom(src => 4000000 + src.Id % 1000000))
                .ForMember(m => m.Type, opt => opt.MapFrom(s => 't'))
                .ForMember(m => m.Source, opt => opt.MapFrom(src => 4))
                .ForMember(m => m.Ids, opt => opt.MapFrom(src => new List<long> { src.TankNumber ?? 0 }))
                .ForMember(m => m.Time, opt => opt.MapFrom(src => DateTimeOffset.FromUnixTimeSeconds(src.FinalTime ?? 0).UtcDateTime))
                .ForMember(m => m.Timestamp, opt => opt.MapFrom(src => src.FinalTime ?? 0))
                .ForMember(m => m.LocationType, opt => opt.MapFrom(src => 0))
                .ForMember(m => m.LocationNumber, opt => opt.MapFrom(src => src.TankNumber ?? 0))
                .ForMember(m => m.UserLeakRateThreshold, opt => opt.MapFrom(src => (src.LeakThreshold ?? 0) == 0 ? 0.37854118 : (src.LeakThreshold ?? 0) == 1 ? 0.75708236 : 0))
                .ForMember(m => m.Result, opt => opt.MapFrom(src => (bool)src.Valid && !(bool)src.Aborted && (bool)src.Passed ? 0 : ((bool)src.Valid && !(bool)src.Aborted && !(bool)src.Passed ? 1 : 2)));

            // This uses the same conversions as the event map but keeps both the initial and the
            // final times. LeakRate is taken from HourlyLeakage.
            CreateMap<Leakages, LeakageEventDetailModel>()
                .ForMember(m => m.Ids, opt => opt.MapFrom(src => new List<long> { src.TankNumber ?? 0 }))
                .ForMember(m => m.InitialDateTime, opt => opt.MapFrom(src => DateTimeOffset.FromUnixTimeSeconds(src.InitialTime ?? 0).UtcDateTime))
                .ForMember(m => m.InitialTimestamp, opt => opt.MapFrom(src => src.InitialTime ?? 0))
                .ForMember(m => m.FinalDateTime, opt => opt.MapFrom(src => DateTimeOffset.FromUnixTimeSeconds(src.FinalTime ?? 0).UtcDateTime))
                .ForMember(m => m.FinalTimestamp, opt => opt.MapFrom(src => src.FinalTime ?? 0))
                .ForMember(m => m.UserLeakRateThreshold, opt => opt.MapFrom(src => (src.LeakThreshold ?? 0) == 0 ? 0.37854118 : (src.LeakThreshold ?? 0) == 1 ? 0.75708236 : 0))
                .ForMember(m => m.LeakRate, opt => opt.MapFrom(src => src.HourlyLeakage))
                .ForMember(m => m.Result, opt => opt.MapFrom(src => (bool)src.Valid && !(bool)src.Aborted && (bool)src.Passed ? 0 : ((bool)src.Valid && !(bool)src.Aborted && !(bool)src.Passed ? 1 : 2)));

            // TankName is taken from TankDescription, and the remaining members map by matching
            // names.
            CreateMap<TankHeaderModel, LeakageEventModel>()
                .ForMember(m => m.TankName, opt => opt.MapFrom(src => src.TankDescription));
        }
    }
}
