/*
 * Maps user entities to user models one way, matching members by name.
 */
using Valdelio.Dbsch;
using Valdelio.Models;
using AutoMapper;

namespace Valdelio.Profiles
{
    public class UserProfile : Profile
    {
        public UserProfile()
        {
            CreateMap<Users, UserModel>();
        }
    }
}
