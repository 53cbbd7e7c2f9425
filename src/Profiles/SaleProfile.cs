/*
 * Maps ATG pump status and pump transaction notifications into SaleModel, and maps the Sales
 * database entity to and from SaleModel. The notification maps read the position and pump numbers
 * from the nested Hose and cast them to int. The Sales map renames PosNumber to PosId in both
 * directions.
 */
using Valdelio.AtgNotification;
using Valdelio.Dbsch;
using Valdelio.Models;
using AutoMapper;

namespace Valdelio.Profiles
{
    public class SaleProfile : Profile
    {
        public SaleProfile()
        {
            // A status snapshot is incomplete only while HoseStatus equals 1, and any other value
            // marks it complete. Both meter ids are always 0 here, so no meter is reported.
            CreateMap<sSalePumpStatus, SaleModel>()
                .ForMember(m => m.PosId, act => act.MapFrom(src => (int)src.Hose.PosId))
                .ForMember(m => m.FuelingPosition, act => act.MapFrom(src => (int)src.Hose.PumpId))
                .ForMember(m => m.Complete, act => act.MapFrom(src => src.HoseStatus == 1u ? false : true))
                .ForMember(m => m.MeterId, act => act.MapFrom(src => 0))
                .ForMember(m => m.MeterId2, act => act.MapFrom(src => 0));
            // Each of the two meter slots is filled only when its vend volume or totalizer is
            // positive; otherwise its id, volume and cumulative all map to 0. For example,
            // VendVolume1 = 0 and Totalizer1 = 1500 gives MeterId = HoseId, TransactionVolume = 0
            // and CumulativeVolume = 1500. Both slots take the same HoseId, and a transaction is
            // always complete.
            CreateMap<sSalePumpTransaction, SaleModel>()
               .ForMember(m => m.PosId, act => act.MapFrom(src => (int)src.Hose.PosId))
               .ForMember(m => m.FuelingPosition, act => act.MapFrom(src => (int)src.Hose.PumpId))
               .ForMember(m => m.EventId, act => act.MapFrom(src => src.SequenceNumber))
               .ForMember(m => m.Complete, act => act.MapFrom(src => true))
               .ForMember(m => m.MeterId, act => act.MapFrom(src => src.VendVolume1 > 0 || src.Totalizer1 > 0 ? (int)src.Hose.HoseId : 0))
               .ForMember(m => m.TransactionVolume, act => act.MapFrom(src => src.VendVolume1 > 0 || src.Totalizer1 > 0 ? src.VendVolume1 : 0))
               .ForMember(m => m.CumulativeVolume, act => act.MapFrom(src => src.VendVolume1 > 0 || src.Totalizer1 > 0 ? src.Totalizer1 : 0))
               .ForMember(m => m.MeterId2, act => act.MapFrom(src => src.VendVolume2 > 0 || src.Totalizer2 > 0 ? (int)src.Hose.HoseId : 0))
               .ForMember(m => m.TransactionVolume2, act => act.MapFrom(src => src.VendVolume2 > 0 || src.Totalizer2 > 0 ? src.VendVolume2 : 0))
               .ForMember(m => m.CumulativeVolume2, act => act.MapFrom(src => src.VendVolume2 > 0 || src.Totalizer2 > 0 ? src.Totalizer2 : 0));
            // Mapping back to Sales ignores Id, so mapping onto an existing entity keeps its key.
            CreateMap<Sales, SaleModel>()
                .ForMember(m => m.PosId, opt => opt.MapFrom(src => src.PosNumber))
                .ReverseMap()
                .ForMember(m => m.Id, opt => opt.Ignore())
                .ForMember(m => m.PosNumber, opt => opt.MapFrom(src => src.PosId));
        }
    }
}
