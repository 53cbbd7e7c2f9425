/*
 * Maps HoseMapModel onto sSiteHoseSetup by AutoMapper's matching member names.
 */
using Valdelio.Models;
using AutoMapper;
using Valdelio.AtgNotification;

namespace Valdelio.Profiles
{
	public class SiteAtgProfile : Profile
	{
		public SiteAtgProfile()
		{
			CreateMap<HoseMapModel, sSiteHoseSetup>();
		}
	}
}
