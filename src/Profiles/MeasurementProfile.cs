/*
 * Configures two-way mappings between stored measurement rows and the measurement model. Probe
 * status is three nullable columns on the row but one combined identity on the model. Thermistor
 * temperatures are nullable on the row but carry 999.999 in place of null on the model. Both
 * reverse maps skip Id, so mapping a model onto a row keeps the row's key.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Profiles
{
    public class MeasurementProfile : Profile
    {
        public MeasurementProfile()
        {
            CreateMap<Measurements, MeasurementModel>()
            .ForMember(m => m.ProbeStatus, opt => opt.MapFrom(src => src.ProbeStatus))
            .ForMember(m => m.ProbeStatusEx, opt => opt.MapFrom(src => new EventIdentity(src.ProbeStatus ?? 0, src.ProbeStatus2 ?? 0, src.ProbeStatus3 ?? 0)))
            .ReverseMap()
            .ForMember(m => m.Id, opt => opt.Ignore())
            .ForMember(m => m.ProbeStatus, opt => opt.MapFrom(src => src.ProbeStatusEx.EventMask1))
            .ForMember(m => m.ProbeStatus2, opt => opt.MapFrom(src => src.ProbeStatusEx.EventMask2))
            .ForMember(m => m.ProbeStatus3, opt => opt.MapFrom(src => src.ProbeStatusEx.EventMask3))
            ;
            CreateMap<ThermistorMeasurements, MeasurementModel>()
                .ForMember(m => m.Th1Temperature, opt => opt.MapFrom(src => src.Th1Temperature == null ? 999.999 : src.Th1Temperature))
               .ForMember(m => m.Th2Temperature, opt => opt.MapFrom(src => src.Th2Temperature == null ? 999.999 : src.Th2Temperature))
               .ForMember(m => m.Th3Temperature, opt => opt.MapFrom(src => src.Th3Temperature == null ? 999.999 : src.Th3Temperature))
               .ForMember(m => m.Th4Temperature, opt => opt.MapFrom(src => src.Th4Temperature == null ? 999.999 : src.Th4Temperature))
               .ForMember(m => m.Th5Temperature, opt => opt.MapFrom(src => src.Th5Temperature == null ? 999.999 : src.Th5Temperature))
               .ReverseMap()
               .ForMember(m => m.Id, opt => opt.Ignore())
               .ForMember(m => m.Th1Temperature, opt => opt.MapFrom(src => src.Th1Temperature < 999 ? src.Th1Temperature : (double?)null))
               .ForMember(m => m.Th2Temperature, opt => opt.MapFrom(src => src.Th2Temperature < 999 ? src.Th2Temperature : (double?)null))
               .ForMember(m => m.Th3Temperature, opt => opt.MapFrom(src => src.Th3Temperature < 999 ? src.Th3Temperature : (double?)null))
               .ForMember(m => m.Th4Temperature, opt => opt.MapFrom(src => src.Th4Temperature < 999 ? src.Th4Temperature : (double?)null))
               .ForMember(m => m.Th5Temperature, opt => opt.MapFrom(src => src.Th5Temperature < 999 ? src.Th5Temperature : (double?)null))
               ;
        }
    }
}
