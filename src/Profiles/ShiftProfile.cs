/*
 * Maps shift rows to shift models by matching members and back, leaving the row's Id untouched in
 * reverse.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Profiles
{
    public class ShiftProfile : Profile
    {
        public ShiftProfile()
        {
            CreateMap<Shifts, ShiftModel>().ReverseMap()
               .ForMember(m => m.Id, opt => opt.Ignore())
              ;
        }
    }
}
