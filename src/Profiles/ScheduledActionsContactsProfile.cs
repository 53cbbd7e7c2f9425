/*
 * Flattens ScheduledActionsContacts join rows into a contact view or a scheduled-action view,
 * reading values through the Contact or ScheduledAction navigation. Each reverse map sets only its
 * own foreign key from the model Id.
 */
using Valdelio.Dbsch;
using Valdelio.Models;
using AutoMapper;

namespace Valdelio.Profiles
{
    public class ScheduledActionsContactsProfile : Profile
    {
        public ScheduledActionsContactsProfile()
        {
            CreateMap<ScheduledActionsContacts, ContactModel>()
                .ForMember(m => m.Id, opt => opt.MapFrom(s => s.Contact.Id))
                .ForMember(m => m.Name, opt => opt.MapFrom(s => s.Contact.Name))
                .ForMember(m => m.Email, opt => opt.MapFrom(s => s.Contact.Email))
                .ReverseMap()
                .ForMember(m => m.ContactsId, opt => opt.MapFrom(s => s.Id))
                .ForMember(m => m.ScheduledActionsId, opt => opt.Ignore())
                ;
            CreateMap<ScheduledActionsContacts, ScheduledActionModel>()
                .ForMember(m => m.Id, opt => opt.MapFrom(s => s.ScheduledAction.Id))
                .ForMember(m => m.Email, opt => opt.MapFrom(s => s.ScheduledAction.Email))
                .ForMember(m => m.Print, opt => opt.MapFrom(s => s.ScheduledAction.Print))
                .ReverseMap()
                .ForMember(m => m.ScheduledActionsId, opt => opt.MapFrom(s => s.Id))
                .ForMember(m => m.ContactsId, opt => opt.Ignore())
                ;
        }
    }
}
