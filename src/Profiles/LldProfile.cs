/*
 * Configures AutoMapper conversions between the Llds database entity and several LLD view models.
 * Most maps run both ways, and each two-way map ORs 1 into ShutdownEnableMask in both directions.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Profiles;

public class LldProfile : Profile
{
	public LldProfile()
	{
		// Forcing bit 0 means a stored mask of 4 maps to 5, and 5 stays 5. Id is ignored on the
		// reverse map, so mapping a model onto an entity leaves the entity's key untouched.
		CreateMap<Llds, LldModel>()
		.ForMember(m => m.ShutdownEnableMask, opt => opt.MapFrom(src => src.ShutdownEnableMask | 1))
		.ReverseMap()
		.ForMember(m => m.ShutdownEnableMask, opt => opt.MapFrom(src => src.ShutdownEnableMask | 1))
		.ForMember(m => m.Id, opt => opt.Ignore())
		;

		CreateMap<Llds, LldStatusModel>()
		.ForMember(m => m.ShutdownEnableMask, opt => opt.MapFrom(src => src.ShutdownEnableMask | 1))
		.ReverseMap()
		.ForMember(m => m.ShutdownEnableMask, opt => opt.MapFrom(src => src.ShutdownEnableMask | 1))
		.ForMember(m => m.Id, opt => opt.Ignore())
		;

		// The reverse config map also ignores Relays and LldShutdowns, so applying a config model
		// leaves those entity collections as they were.
		CreateMap<Llds, LldConfigModel>()
		.ForMember(m => m.ShutdownEnableMask, opt => opt.MapFrom(src => src.ShutdownEnableMask | 1))
		.ReverseMap()
		.ForMember(m => m.Id, opt => opt.Ignore())
		.ForMember(m => m.Relays, opt => opt.Ignore()) // dette feltet skal ikke in og leke. 
		.ForMember(m => m.ShutdownEnableMask, opt => opt.MapFrom(src => src.ShutdownEnableMask | 1))
		.ForMember(m => m.LldShutdowns, opt => opt.Ignore()) //dette feltet skal ikke in og leke. 
		;

		// These maps run one way only and match members by name alone.
		CreateMap<Llds, LldHeaderModel>();

		CreateMap<LldMeasurementModel, LldAlarmStatusModel>();
	}
}
