/*
 * Maps Notifications rows to NotificationModel and back; mapping a model onto an entity never
 * overwrites its Id.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Profiles
{
    public class NotificationProfile : Profile
    {
        public NotificationProfile()
        {
            CreateMap<Notifications, NotificationModel>()
                .ReverseMap()
                .ForMember(m => m.Id, opt => opt.Ignore());
        }
    }
}
