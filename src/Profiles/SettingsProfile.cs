/*
 * Registers convention-based maps from the three settings models into ConsoleConfigModel, and from
 * stored Countries rows into CountryModel.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Profiles;

public class SettingsProfile : Profile
{
    public SettingsProfile()
    {
        CreateMap<SettingsModel, ConsoleConfigModel>();
        CreateMap<SystemSettingsModel, ConsoleConfigModel>();
        CreateMap<SiteSettingsModel, ConsoleConfigModel>();
        CreateMap<Countries, CountryModel>();
    }
}
