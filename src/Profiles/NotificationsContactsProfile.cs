/*
 * Flattens a NotificationsContacts join row into a ContactModel or a NotificationModel by reading
 * the linked Contact or Notification, and reverses each map by filling only the matching foreign
 * key.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Profiles
{
    public class NotificationsContactsProfile : Profile
    {
        public NotificationsContactsProfile()
        {
            // Reversing puts the model's Id into ContactsId and ignores NotificationsId, so the
            // caller must set the notification side of the link.
            CreateMap<NotificationsContacts, ContactModel>()
                .ForMember(m => m.Id, opt => opt.MapFrom(s => s.Contact.Id))
                .ForMember(m => m.Name, opt => opt.MapFrom(s => s.Contact.Name))
                .ForMember(m => m.Email, opt => opt.MapFrom(s => s.Contact.Email))
                .ForMember(m => m.Phone, opt => opt.MapFrom(s => s.Contact.Phone))
                .ReverseMap()
                .ForMember(m => m.ContactsId, opt => opt.MapFrom(s => s.Id))
                .ForMember(m => m.NotificationsId, opt => opt.Ignore());
            // Mirrors the contact map: the model Id becomes NotificationsId and ContactsId is left
            // for the caller.
            CreateMap<NotificationsContacts, NotificationModel>()
                .ForMember(m => m.Id, opt => opt.MapFrom(s => s.Notification.Id))
                .ForMember(m => m.Key, opt => opt.MapFrom(s => s.Notification.Key))
                .ForMember(m => m.Name, opt => opt.MapFrom(s => s.Notification.Name))
                .ForMember(m => m.Email, opt => opt.MapFrom(s => s.Notification.Email))
                .ForMember(m => m.Print, opt => opt.MapFrom(s => s.Notification.Print))
                .ForMember(m => m.Sms, opt => opt.MapFrom(s => s.Notification.Sms))                
                .ReverseMap()
                .ForMember(m => m.NotificationsId, opt => opt.MapFrom(s => s.Id))
                .ForMember(m => m.ContactsId, opt => opt.Ignore());
        }
    }
}
