/*
 * Registers AutoMapper mappings that turn leakage rows into an editable model and back, into list
 * and detail event models, and a header model into the list event model. In the event maps,
 * missing nullable source values become 0 before use, so a null time maps to the Unix epoch
 * (1970-01-01 UTC).
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Profiles
{
    public class LldLeakageProfile : Profile
    {
        /// <summary>
        /// In the event maps, Id is rebased to 10000000 plus the last six digits, so Id 12345678
        /// gives 10345678. The threshold is doubled, so 5 gives 10. Result 2 becomes 0, Result 3
        /// becomes 1, and any other value, including null, becomes 2. Ids is a one-element list
        /// holding LldNumber.
        /// </summary>
        public LldLeakageProfile()
        {
            // The Ignore after ReverseMap applies only to the model-to-row direction. Mapping a
            // model onto a row therefore leaves the row's Id untouched.
            CreateMap<LldLeakages, LldLeakageModel>().ReverseMap()
                .ForMember(m => m.Id, opt => opt.Ignore());

            // Mapping for LD Event list
            CreateMap<LldLeakages, LeakageEventModel>()
                .ForMember(m => m.Id, opt => opt.MapFrom(src => 10000000 + (src.Id % 1000000)))
                .ForMember(m => m.Type, opt => opt.MapFrom(s => 't'))
                .ForMember(m => m.Source, opt => opt.MapFrom(src => 10))
                .ForMember(m => m.Ids, opt => opt.MapFrom(src => new List<long> { src.LldNumber ?? 0 }))
                .ForMember(m => m.Time, opt => opt.MapFrom(src => DateTimeOffset.FromUnixTimeSeconds(src.FinalTime ?? 0).UtcDateTime))
                .ForMember(m => m.Timestamp, opt => opt.MapFrom(src => src.FinalTime ?? 0))
                .ForMember(m => m.LocationType, opt => opt.MapFrom(src => 0))
                .ForMember(m => m.LocationNumber, opt => opt.MapFrom(src => 0))
                .ForMember(m => m.UserLeakRateThreshold, opt => opt.MapFrom(src => (src.LeakRateThreshold ?? 0) * 2))
                .ForMember(m => m.Result, opt => opt.MapFrom(src => (src.Result ?? 0) == 2 ? 0L : (src.Result ?? 0) == 3 ? 1L : 2L));

            // Mapping for LD Event details
            CreateMap<LldLeakages, LeakageEventDetailModel>()
                .ForMember(m => m.Ids, opt => opt.MapFrom(src => new List<long> { src.LldNumber ?? 0 }))
                .ForMember(m => m.InitialDateTime, opt => opt.MapFrom(src => DateTimeOffset.FromUnixTimeSeconds(src.InitialTime ?? 0).UtcDateTime))
                .ForMember(m => m.InitialTimestamp, opt => opt.MapFrom(src => src.InitialTime ?? 0))
                .ForMember(m => m.FinalDateTime, opt => opt.MapFrom(src => DateTimeOffset.FromUnixTimeSeconds(src.FinalTime ?? 0).UtcDateTime))
                .ForMember(m => m.FinalTimestamp, opt => opt.MapFrom(src => src.FinalTime ?? 0))
                .ForMember(m => m.UserLeakRateThreshold, opt => opt.MapFrom(src => (src.LeakRateThreshold ?? 0) * 2))
                .ForMember(m => m.Result, opt => opt.MapFrom(src => (src.Result ?? 0) == 2 ? 0L : (src.Result ?? 0) == 3 ? 1L : 2L));

            // Mapping for LD Report
            CreateMap<LldHeaderModel, LeakageEventModel>()
                .ForMember(m => m.TankName, opt => opt.MapFrom(src => src.LldDescription))
                .ForMember(m => m.LocationNumber, opt => opt.MapFrom(src => src.TankNumber));
        }
    }
}
