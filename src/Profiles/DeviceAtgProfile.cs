/*
 * Maps ATG alarm data to device alarm event models wholly through DeviceAlarmEventTypeConverter,
 * not member by member.
 */
using AutoMapper;
using Valdelio.AtgNotification;
using Valdelio.Models;

namespace Valdelio.Profiles
{
    public class DeviceAtgProfile : Profile
    {
        public DeviceAtgProfile()
        {
            CreateMap<AtgNotification.sAlarmData, DeviceAlarmEventModel>()
                .ConvertUsing(new DeviceAlarmEventTypeConverter());
        }
    }
}
