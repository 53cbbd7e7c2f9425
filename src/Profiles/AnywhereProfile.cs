/*
 * Registers AutoMapper maps from measurement, delivery, alarm, tank and settings models to their
 * Anywhere counterparts. Members are matched by name, except that the MeasurementModel and
 * TankAlarmModel maps fill ProbeStatus from the source's ProbeStatusEx.EventMask1.
 */
using Valdelio.Dbsch;
using AutoMapper;
using Valdelio.Models;
using Valdelio.Profiles;

namespace Valdelio.Profiles
{
    public class AnywhereProfile : Profile
    {
        public AnywhereProfile()
        {
            CreateMap<Measurements, InventoryModelAnywhere>();

            CreateMap<MeasurementModel, InventoryModelAnywhere>()
            .ForMember(dest => dest.ProbeStatus, 
                opt => opt.MapFrom(src => src.ProbeStatusEx.EventMask1));

            CreateMap<DeliveryModel, DeliveryModelAnywhere>();

            CreateMap<TankAlarmModel, TankAlarmModelAnywhere>()
            .ForMember(dest => dest.ProbeStatus,
                opt => opt.MapFrom(src => src.ProbeStatusEx.EventMask1));

            CreateMap<TankRepositoryModel, TankSetupModelAnywhere>();

            CreateMap<SystemSettingsModel, SetupDataAnywhere>();
        }
    }
}
