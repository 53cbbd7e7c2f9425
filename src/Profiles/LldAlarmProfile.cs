/*
 * Registers the AutoMapper maps that move LLD alarm data between the stored alarm and leakage
 * entities, the alarm models and the generic alarm event models. Each status field comes in a
 * current, set and clear triple, and the maps pack each triple into an EventIdentity and unpack it
 * again on the way back. Alarm and leakage rows become AlarmEventModel items with fixed Type and
 * Source codes and Ids moved into separate ranges. The detail map hands the whole conversion to a
 * converter.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;
using System.ComponentModel;
using System.Text.Encodings.Web;
using System.Text.Json;
namespace Valdelio.Profiles
{
    public class LldAlarmProfile : Profile
    {
        public LldAlarmProfile()
        {

            // Ignoring Id means copying one entity onto another keeps the destination's key and
            // changes only the data columns.
            CreateMap<LldAlarms, LldAlarms>()
             .ForMember(m => m.Id, opt => opt.Ignore());


            // The current, set and clear triples each become one EventIdentity. The reverse map
            // reads EventMask1, EventMask2 and EventMask3 back into the first, second and third
            // fields passed here. The two directions only round-trip if the constructor stores its
            // arguments in that order.
            CreateMap<LldAlarms, LldAlarmModel>()

                      .ForMember(m => m.LldStatus, opt => opt.MapFrom(src => src.LldStatus))
                       .ForMember(m => m.LldStatusEx, opt =>
                       {   opt.MapFrom(src => new EventIdentity
                           (src.LldStatus,
                           src.LldStatus2,
                           src.LldStatus3
                           )
                           
                           );                     
                       })
                        .ForMember(m => m.LldStatusExSet, opt =>
                       {
                           opt.MapFrom(src => new EventIdentity
                           (src.LldStatusSet,
                           src.LldStatus2Set,
                           src.LldStatus3Set
                           )                       
                           );               
                       })                   
                       .ForMember(m => m.LldStatusExClear, opt =>
                       {
                           opt.MapFrom(src => new EventIdentity
                           (src.LldStatusClear,
                           src.LldStatus2Clear,
                           src.LldStatus3Clear
                           )
                           );

                       })                      
                     
                     .ReverseMap()
                    .ForMember(m => m.Id, opt => opt.Ignore())
                    .ForMember(m => m.LldStatus, opt => opt.MapFrom(src => src.LldStatusEx.EventMask1))
                    .ForMember(m => m.LldStatus2, opt => opt.MapFrom(src => src.LldStatusEx.EventMask2))
                    .ForMember(m => m.LldStatus3, opt => opt.MapFrom(src => src.LldStatusEx.EventMask3))
                    .ForMember(m => m.LldStatusSet, opt => opt.MapFrom(src => src.LldStatusExSet.EventMask1))
                    .ForMember(m => m.LldStatus2Set, opt => opt.MapFrom(src => src.LldStatusExSet.EventMask2))
                    .ForMember(m => m.LldStatus3Set, opt => opt.MapFrom(src => src.LldStatusExSet.EventMask3))
                     .ForMember(m => m.LldStatusClear, opt => opt.MapFrom(src => src.LldStatusExClear.EventMask1))
                    .ForMember(m => m.LldStatus2Clear, opt => opt.MapFrom(src => src.LldStatusExClear.EventMask2))
                    .ForMember(m => m.LldStatus3Clear, opt => opt.MapFrom(src => src.LldStatusExClear.EventMask3))
            ;


            // Only the three EventIdentity members and AckStatus are named here. Any other member
            // with a matching name is filled by AutoMapper's name convention.
            CreateMap<DeviceAlarmChangeModel, LldAlarmModel>()
                .ForMember(m => m.LldStatusEx, opt =>
                {
                    opt.MapFrom(src => src.AlarmStatusEx);

                })

                .ForMember(m => m.AckStatus, opt => opt.MapFrom(src => src.AckStatus))
                .ForMember(m => m.LldStatusExSet, opt =>
                {
                    opt.MapFrom(src => src.LastSetEx);

                })
                .ForMember(m => m.LldStatusExClear, opt =>
                {
                    opt.MapFrom(src => src.LastClearEx);

                })
                 ;

            // The line number becomes LldNumber. Id and MeasuredOn are ignored, so mapping onto an
            // existing LldAlarmModel keeps its key and measurement time.
            CreateMap<LldMeasurementModel, LldAlarmModel>()
                .ForMember(m => m.Id, opt => opt.Ignore())
                .ForMember(m => m.LldNumber, opt => opt.MapFrom(src => src.LineNumber))
                .ForMember(m => m.MeasuredOn, opt => opt.Ignore())
                ;

            // The event Id keeps the last six digits of the row Id and adds 9000000. For example,
            // 1234567 becomes 9234567. The leakage map uses 10000000 instead, so the two sources
            // stay in separate ranges for non-negative Ids.
            CreateMap<LldAlarms, AlarmEventModel>()
                  .ForMember(m => m.Id, opt => opt.MapFrom(src => 9000000 + (src.Id % 1000000)))
                 .ForMember(m => m.Type, opt => opt.MapFrom(s => 'a'))
                 . ForMember(m => m.Source, opt => opt.MapFrom(s => 9))
                 .ForMember(m => m.Ids, opt => opt.MapFrom(src => new List<long> { src.LldNumber }))
                 .ForMember(m => m.ProbeStatusEx, opt =>
                 {
                     // ProbeStatusEx carries the whole current triple, while ProbeStatus below
                     // takes only its first value.
                     opt.MapFrom(src => new EventIdentity( src.LldStatus, src.LldStatus2, src.LldStatus3
                           )

                           );
                 })
                 .ForMember(m => m.ProbeStatus, opt =>
                 {
                     // Description is the numeric sum of all six set and clear values written as
                     // text, so set 4 and clear 2 give "6". State is 'b' when any set value is
                     // nonzero, otherwise 'n' when AckStatus is 1, and 'c' otherwise. A null
                     // MeasuredOn counts as 0 seconds, which gives the Unix epoch in UTC.
                     opt.MapFrom(src => src.LldStatus);
                 })
                 .ForMember(m => m.Description, opt => opt.MapFrom(src => (src.LldStatusSet + src.LldStatusClear +
                 src.LldStatus2Set + src.LldStatus2Clear + src.LldStatus3Set + src.LldStatus3Clear).ToString()))
                 .ForMember(m => m.AckStatus, opt => opt.MapFrom(src => src.AckStatus))
                 .ForMember(m => m.State, opt => opt.MapFrom(src => (src.LldStatusSet != 0 || src.LldStatus2Set != 0 || src.LldStatus3Set != 0) ? 'b' : src.AckStatus == 1 ? 'n' : 'c'))
                 .ForMember(m => m.Time, opt => opt.MapFrom(src => DateTimeOffset.FromUnixTimeSeconds((src.MeasuredOn ?? 0)).UtcDateTime))
                 .ForMember(m => m.Timestamp, opt => opt.MapFrom(src => (src.MeasuredOn ?? 0)))
                ;



            // Leakage rows carry no status triple, so the status and acknowledgement fields are
            // zero. A null LldNumber becomes 0 in Ids. State is 'n' only when Result is 2 and 'b'
            // for every other result. Time comes from FinalTime, read as Unix seconds.
            CreateMap<LldLeakages, AlarmEventModel>()
                 .ForMember(m => m.Id, opt => opt.MapFrom(src => 10000000 + (src.Id % 1000000)))
                 .ForMember(m => m.Type, opt => opt.MapFrom(s => 'a'))
                 .ForMember(m => m.Source, opt => opt.MapFrom(s => 10))
                 .ForMember(m => m.Ids, opt => opt.MapFrom(src => new List<long> { src.LldNumber ?? 0 }))
                 .ForMember(m => m.ProbeStatusEx, opt =>
                 {
                     opt.MapFrom(src => new EventIdentity
                     (0, 0,0)

                           );
                 })
                 .ForMember(m => m.ProbeStatus, opt =>
                 {
                     opt.MapFrom(src => 0);
                 })
                 .ForMember(m => m.AckStatus, opt => opt.MapFrom(src => 0))
                     .ForMember(m => m.State, opt => opt.MapFrom(src => (src.Result == 2) ? 'n' : 'b'))
                      .ForMember(m => m.Time, opt => opt.MapFrom(src => DateTimeOffset.FromUnixTimeSeconds(src.FinalTime??0).UtcDateTime))
                 .ForMember(m => m.Timestamp, opt => opt.MapFrom(src => (src.FinalTime ?? 0)))
                 ;


            // Only the tank name and location are set from the header: location type 3 and
            // location number 0. Every other event member is left to name matching.
            CreateMap<LldHeaderModel, AlarmEventModel>()
                .ForMember(m => m.TankName, opt => opt.MapFrom(src => src.LldDescription))
                .ForMember(m => m.LocationType, opt => opt.MapFrom(s => 3))
                .ForMember(m => m.LocationNumber, opt => opt.MapFrom(src => 0))
                ;


            // The test leak Result is stored as LeakResult. Other members follow name matching.
            CreateMap<LldTestLeakStatusModel, LldAlarmModel>()
                .ForMember(m => m.LeakResult, opt =>
                {
                    opt.MapFrom(src => src.Result);
                })
                ;



            // ConvertUsing replaces member-by-member mapping, so the converter alone decides every
            // value of AlarmEventDetailModel.
            CreateMap<LldAlarms, AlarmEventDetailModel>()
           .ConvertUsing(new LldAlarmEventDetailConverter());


        }


    }
}
