/*
 * Maps Contacts rows to ContactModel and back; the reverse map never overwrites the entity's Id.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Profiles
{
    public class ContactProfile : Profile
    {
        public ContactProfile()
        {
            CreateMap<Contacts, ContactModel>()
                .ReverseMap()
                .ForMember(m => m.Id, opt => opt.Ignore());
        }
    }
}
