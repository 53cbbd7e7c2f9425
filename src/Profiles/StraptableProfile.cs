using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Profiles;

/// <summary>
/// Strapping tables and their rows, matched by name both ways; the tank maps take a tank's table
/// through these.
/// </summary>
public class StraptableProfile : Profile
{
    public StraptableProfile()
    {
        CreateMap<Straptables, StraptableModel>().ReverseMap();
        CreateMap<StraptableDetails, StraptableDetailsModel>().ReverseMap();
    }
}
