/*
 * AutoMapper profile that turns delivery records into delivery, event and event-detail models and
 * maps delivery models back into records. It also copies tank header data onto event models.
 * Unix-second timestamps become UTC DateTime values, with a null timestamp treated as zero. A
 * nullable tank number is wrapped into a one-element tank list.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Profiles
{
    public class DeliveryProfile : Profile
    {
        public DeliveryProfile()
        {
            // A delivery is "IDLE" only when FinalTime is above zero and it was not aborted; a
            // null FinalTime fails the lifted comparison and gives "PROGRESS". On the reverse map,
            // Id is kept as it is on the destination, and EltanoOn becomes 0 under that same
            // condition, otherwise -1.
            CreateMap<Deliveries, DeliveryModel>()
                .ForMember(m => m.State, opt => opt.MapFrom(src => (src.FinalTime > 0 && !src.Aborted) ? "IDLE" : "PROGRESS"))
                .ReverseMap()
                .ForMember(m => m.Id, opt => opt.Ignore())
                .ForMember(m => m.EltanoOn, opt => opt.MapFrom(src => src.FinalTime > 0 && !src.Aborted ? 0 : -1));

            // Type and Source stay unset. A null InitialTime maps to the epoch, so 86400 gives
            // 1970-01-02 00:00 UTC.
            CreateMap<Deliveries, DeliveryEventModel>()
                .ForMember(m => m.Type, opt => opt.Ignore())
                .ForMember(m => m.Source, opt => opt.Ignore())
                .ForMember(m => m.TankIds, opt => opt.MapFrom(src => new List<long> { src.TankNumber ?? 0 }))
                .ForMember(m => m.Time, opt => opt.MapFrom(src => DateTimeOffset.FromUnixTimeSeconds((src.InitialTime ?? 0)).UtcDateTime))
                .ForMember(m => m.Timestamp, opt => opt.MapFrom(src => (src.InitialTime ?? 0)));

            // A null InitialTime or FinalTime becomes timestamp 0 and time 1970-01-01 UTC, not a
            // null value.
            CreateMap<Deliveries, DeliveryEventDetailModel>()
                .ForMember(m => m.TankIds, opt => opt.MapFrom(src => new List<long> { src.TankNumber ?? 0 }))
                .ForMember(m => m.InitialTime, opt => opt.MapFrom(src => DateTimeOffset.FromUnixTimeSeconds((src.InitialTime ?? 0)).UtcDateTime))
                .ForMember(m => m.InitialTimestamp, opt => opt.MapFrom(src => (src.InitialTime ?? 0)))
                .ForMember(m => m.FinalTime, opt => opt.MapFrom(src => DateTimeOffset.FromUnixTimeSeconds((src.FinalTime ?? 0)).UtcDateTime))
                .ForMember(m => m.FinalTimestamp, opt => opt.MapFrom(src => (src.FinalTime ?? 0)));

            CreateMap<TankHeaderModel, DeliveryEventModel>()
                .ForMember(m => m.TankName, opt => opt.MapFrom(src => src.TankDescription));
        }
    }
}
