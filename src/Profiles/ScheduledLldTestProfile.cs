using AutoMapper;
using Valdelio.AtgNotification;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Profiles;

public class ScheduledLldTestProfile : Profile
{
    public ScheduledLldTestProfile()
    {
        // The ScheduledTests map and the start converter for both test kinds are registered once,
        // in the tank test profile.
        // LldNumber is the scheduled Number; on the way back the line device type and LLD test
        // type are forced, and Param2 and Param3 are left as they are.
        CreateMap<ScheduledTestModel, ScheduledLldLeakTestModel>()
            .ForMember(m => m.LeakageType, opt => opt.MapFrom(s => (long)s.Param1))
            .ForMember(m => m.LldNumber, opt => opt.MapFrom(s => s.Number))
            .ReverseMap()
            .ForMember(m => m.DeviceType, opt => opt.MapFrom(s => DeviceConstants.DeviceLine))
            .ForMember(m => m.Number, opt => opt.MapFrom(s => s.LldNumber))
            .ForMember(m => m.Type, opt => opt.MapFrom(s => TankConstants.LeakTestPlld))
            .ForMember(m => m.Param1, opt => opt.MapFrom(s => s.LeakageType))
            .ForMember(m => m.Param2, opt => opt.Ignore())
            .ForMember(m => m.Param3, opt => opt.Ignore());
    }
}
