/*
 * Maps stored Detections rows to DetectionModel and back, leaving the entity Id untouched on the
 * reverse map.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Profiles;

public class DetectionProfile : Profile
{
    public DetectionProfile()
    {
        CreateMap<Detections, DetectionModel>()
            .ReverseMap()
            .ForMember(m => m.Id, opt => opt.Ignore());
    }
}
