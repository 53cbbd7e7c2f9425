/*
 * Converts ScheduledActions rows to and from ScheduledActionModel. The row stores device numbers
 * as one space-separated string, and the model holds them as a list of longs.
 */
using Valdelio.Dbsch;
using Valdelio.Models;
using AutoMapper;
using System.Collections.Generic;

namespace Valdelio.Profiles
{
    public class ScheduledActionProfile : Profile
    {
        public ScheduledActionProfile()
        {
            // The reverse map joins with single spaces, the separator the resolver splits on, so a
            // list survives a round trip. The reverse map also ignores ExecutedOn and Id, so
            // mapping a model onto a row leaves them unchanged.
            CreateMap<ScheduledActions, ScheduledActionModel>()
                .ForMember(dest => dest.DeviceNumbers, opt => opt.MapFrom<StringToListOfLongResolver>())
                .ReverseMap()
                .ForMember(dest => dest.DeviceNumbers, opt => opt.MapFrom(src => string.Join(" ", src.DeviceNumbers)))
                .ForMember(m => m.ExecutedOn, opt => opt.Ignore())
                .ForMember(m => m.Id, opt => opt.Ignore())
                ;


            CreateMap<ScheduledActions, ScheduledActionExecutionModel>()
               .ReverseMap()
               .ForMember(m => m.Id, opt => opt.Ignore())
               ;
        }
    }

    public class StringToListOfLongResolver : IValueResolver<ScheduledActions, ScheduledActionModel, List<long>>
    {
        /// <summary>
        /// A null or empty string gives an empty list. Tokens that fail long.TryParse are dropped
        /// without error, including the empty tokens from repeated spaces; for example, "12  x 7"
        /// yields [12, 7].
        /// </summary>
        public List<long> Resolve(ScheduledActions source, ScheduledActionModel destination, List<long> dest, ResolutionContext context)
        {
            if (string.IsNullOrEmpty(source.DeviceNumbers))
            {
                return new List<long>();
            }

            var list = new List<long>();
            var items = source.DeviceNumbers.Split(' ');
            foreach (var item in items)
            {
                if (long.TryParse(item, out var result))
                {
                    list.Add(result);
                }
            }
            return list;
        }
    }
}
