/*
 * Maps raw probe command data to the ProbeCommand model, and that model to its GUI form. Token is
 * renamed to AtgToken, and CreatedOn and Token are left unset.
 */
using AutoMapper;
using AutoMapper.Internal.Mappers;
using Valdelio.AtgNotification;
using Valdelio.Helpers;
using Valdelio.Models;
using System;

namespace Valdelio.Profiles
{
	public class ProbeCommandProfile : Profile
	{
		public ProbeCommandProfile()
		{
			// Address 42 becomes Serial "00042". A status of 0 or 65535 counts as completed, but
			// only 0 keeps the trimmed Response; other statuses give null.
			CreateMap<sTankProbeCmdData, ProbeCommand>()
				.ForMember(m => m.Serial, act => act.MapFrom(src => src.Address.ToString("00000")))
				.ForMember(m => m.Completed, act => act.MapFrom(src => ((src.CompleteStatus == 0) || (src.CompleteStatus == 65535)) ? true : false))
				.ForMember(m => m.ExecutedOn, act => act.MapFrom(src => src.ExecutedOn.User / 1000))
				.ForMember(m => m.Response, act => act.MapFrom(src => (src.CompleteStatus == 0) ? src.Response.ToString().Trim() : null))
				.ForMember(m => m.AtgToken, act => act.MapFrom(src => src.Token))
				.ForMember(m => m.CreatedOn, act => act.Ignore())
				.ForMember(m => m.Token, act => act.Ignore());

			CreateMap<ProbeCommand, ProbeCommandGui>()
				.ForMember(m => m.Serial, act => act.MapFrom(src => int.Parse(src.Serial)));
		}
	}
}
