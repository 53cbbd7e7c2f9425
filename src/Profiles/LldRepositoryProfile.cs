/*
 * Maps the Llds entity to and from the repository model, forcing bit 0 of ShutdownEnableMask and
 * ignoring Id on the way back. It then derives the status, config, header, calibration and
 * leak-test models from the repository model one way, matching members by name.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Profiles;

public class LldRepositoryProfile : Profile
{
	public LldRepositoryProfile()
	{
		CreateMap<Llds, LldRepositoryModel>()
		.ForMember(m => m.ShutdownEnableMask, opt => opt.MapFrom(src => src.ShutdownEnableMask | 1))
		.ReverseMap()
		.ForMember(m => m.ShutdownEnableMask, opt => opt.MapFrom(src => src.ShutdownEnableMask | 1))
		.ForMember(m => m.Id, opt => opt.Ignore())
		;

		CreateMap<LldRepositoryModel, LldStatusModel>();

		CreateMap<LldRepositoryModel, LldConfigModel>();

		CreateMap<LldRepositoryModel, LldHeaderModel>();

		CreateMap<LldRepositoryModel, LldCalibrationStatusModel>();

		CreateMap<LldRepositoryModel, LldTestLeakStatusModel>();
	}
}
