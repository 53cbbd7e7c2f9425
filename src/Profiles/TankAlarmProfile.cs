/*
 * Sets up AutoMapper conversions between tank alarm rows, tank alarm models, delivery and
 * leak-test rows, and alarm event models. Each alarm row keeps three nullable status masks, plus
 * set and clear counterparts. The forward map packs these into EventIdentity triples, and
 * ReverseMap unpacks them back into columns. Alarm, delivery and leak-test rows all become
 * AlarmEventModel entries with their ids moved into separate number bands, and a TankHeaderModel
 * map fills in the tank naming fields. Detail models are built by a custom converter rather than
 * member rules.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Valdelio.Profiles
{
    public class TankAlarmProfile : Profile
    {
        public TankAlarmProfile()
        {
            // Mapping a row onto another row copies every convention-matched column but leaves the
            // destination's Id alone, so the target keeps its own key.
            CreateMap<TankAlarms, TankAlarms>()
                .ForMember(m => m.Id, opt =>
                {
                    opt.Ignore();
                });

            CreateMap<TankAlarms, TankAlarmModel>()
                .ForMember(m => m.ProbeStatus, opt =>
                {
                    opt.MapFrom(src => src.ProbeStatus);
                })
                .ForMember(m => m.ProbeStatusEx, opt =>
                {
                    // Null masks become 0 so an EventIdentity is always built; ProbeStatus null,
                    // ProbeStatus2 5 and ProbeStatus3 null give (0, 5, 0). The set and clear
                    // values below are passed as they are.
                    opt.MapFrom(src => new EventIdentity(src.ProbeStatus ?? 0, src.ProbeStatus2 ?? 0, src.ProbeStatus3 ?? 0));
                })
                .ForMember(m => m.ProbeStatusExSet, opt =>
                {
                    opt.MapFrom(src => new EventIdentity(src.ProbeStatusSet, src.ProbeStatus2Set, src.ProbeStatus3Set));
                })
                .ForMember(m => m.ProbeStatusExClear, opt =>
                {
                    opt.MapFrom(src => new EventIdentity(src.ProbeStatusClear, src.ProbeStatus2Clear, src.ProbeStatus3Clear));
                })
                .ReverseMap()
                .ForMember(m => m.Id, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(m => m.ProbeStatus, opt =>
                {
                    // EventMask1, 2 and 3 go back to ProbeStatus, ProbeStatus2 and ProbeStatus3,
                    // in the same order the forward map read them. Because the forward map turned
                    // nulls into 0, a round trip stores 0 where a null was.
                    opt.MapFrom(src => src.ProbeStatusEx.EventMask1);
                })
                .ForMember(m => m.ProbeStatus2, opt =>
                {
                    opt.MapFrom(src => src.ProbeStatusEx.EventMask2);
                })
                .ForMember(m => m.ProbeStatus3, opt =>
                {
                    opt.MapFrom(src => src.ProbeStatusEx.EventMask3);
                })
                .ForMember(m => m.ProbeStatusSet, opt =>
                {
                    // The set triple unpacks in the same slot order as the status triple, and the
                    // clear triple below does the same.
                    opt.MapFrom(src => src.ProbeStatusExSet.EventMask1);
                })
                .ForMember(m => m.ProbeStatus2Set, opt =>
                {
                    opt.MapFrom(src => src.ProbeStatusExSet.EventMask2);
                })
                .ForMember(m => m.ProbeStatus3Set, opt =>
                {
                    opt.MapFrom(src => src.ProbeStatusExSet.EventMask3);
                })
                .ForMember(m => m.ProbeStatusClear, opt =>
                {
                    opt.MapFrom(src => src.ProbeStatusExClear.EventMask1);
                })
                .ForMember(m => m.ProbeStatus2Clear, opt =>
                {
                    opt.MapFrom(src => src.ProbeStatusExClear.EventMask2);
                })
                .ForMember(m => m.ProbeStatus3Clear, opt =>
                {
                    opt.MapFrom(src => src.ProbeStatusExClear.EventMask3);
                });

            // The change model names its fields AlarmStatusEx, LastSetEx and LastClearEx, so they
            // are routed by hand. Members with matching names map by convention.
            CreateMap<DeviceAlarmChangeModel, TankAlarmModel>()
                .ForMember(m => m.ProbeStatusEx, opt =>
                {
                    opt.MapFrom(src => src.AlarmStatusEx);
                })
                .ForMember(m => m.AckStatus, opt =>
                {
                    opt.MapFrom(src => src.AckStatus);
                })
                .ForMember(m => m.ProbeStatusExSet, opt =>
                {
                    opt.MapFrom(src => src.LastSetEx);
                })
                .ForMember(m => m.ProbeStatusExClear, opt =>
                {
                    opt.MapFrom(src => src.LastClearEx);
                });

            // Id, MeasuredOn and ProbeStatusEx are ignored, so mapping a measurement onto an
            // existing alarm model keeps that model's identity, time and packed status. Other
            // matching members are overwritten.
            CreateMap<MeasurementModel, TankAlarmModel>()
                .ForMember(m => m.Id, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(m => m.MeasuredOn, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(m => m.ProbeStatusEx, opt =>
                {
                    opt.Ignore();
                });

            CreateMap<TankAlarms, AlarmEventModel>()
                .ForMember(m => m.Id, opt =>
                {
                    // Only the last six digits of the row Id are kept and then moved into the 2
                    // million band; Id 1234567 gives 2234567. Deliveries use the 3 million band
                    // and leak tests the 4 million band, so ids from the three tables do not
                    // collide in one event list.
                    opt.MapFrom(src => 2000000 + (src.Id % 1000000)); // 2000000 - 2999999
                })
                .ForMember(m => m.Type, opt =>
                {
                    // Alarm rows and leak tests share Type 'a'; deliveries get 'i'.
                    opt.MapFrom(s => 'a');
                })
                .ForMember(m => m.Source, opt =>
                {
                    opt.MapFrom(s => (int)AlarmEventModel.AlarmEventSource.DeviceEvent);
                })
                .ForMember(m => m.Ids, opt =>
                {
                    // The event points at a single tank, and a missing tank number becomes 0.
                    opt.MapFrom(src => new List<long> { src.TankNumber ?? 0 });
                })
                .ForMember(m => m.ProbeStatusEx, opt =>
                {
                    opt.MapFrom(src => new EventIdentity(src.ProbeStatus ?? 0, src.ProbeStatus2 ?? 0,
                        src.ProbeStatus3 ?? 0));
                })
                .ForMember(m => m.ProbeStatus, opt =>
                {
                    // The flat ProbeStatus equals the first mask of ProbeStatusEx, with null
                    // mapped to 0 in both.
                    opt.MapFrom(src => src.ProbeStatus ?? 0);
                })
                .ForMember(m => m.Description, opt =>
                {
                    // The description is the decimal sum of the six set and clear values. Set 4
                    // and clear 2, with all else 0, gives "6", so different bit patterns can
                    // produce the same text.
                    opt.MapFrom(src => (
                            src.ProbeStatusSet + src.ProbeStatusClear +
                            src.ProbeStatus2Set + src.ProbeStatus2Clear +
                            src.ProbeStatus3Set + src.ProbeStatus3Clear).ToString()
                    );
                })
                .ForMember(m => m.AckStatus, opt =>
                {
                    opt.MapFrom(src => src.AckStatus);
                })
                .ForMember(m => m.State, opt =>
                {
                    // An alarm with any set bits shows as 'b'. Otherwise it shows as 'n' when
                    // AckStatus is 1 and as 'c' for any other AckStatus, including null.
                    opt.MapFrom(src => (src.ProbeStatusSet != 0 || src.ProbeStatus2Set != 0 || src.ProbeStatus3Set != 0) ? 'b' : (src.AckStatus == 1 ? 'n' : 'c')
                    );
                })
                .ForMember(m => m.Time, opt =>
                {
                    // MeasuredOn holds Unix seconds and is turned into a UTC DateTime; a null
                    // becomes the Unix epoch. Timestamp below keeps the raw seconds.
                    opt.MapFrom(src => DateTimeOffset.FromUnixTimeSeconds(src.MeasuredOn ?? 0).UtcDateTime);
                })
                .ForMember(m => m.Timestamp, opt =>
                {
                    opt.MapFrom(src => src.MeasuredOn ?? 0);
                });

            // Deliveries carry no alarm bits, so every status field is fixed: status OK,
            // ProbeStatus 0, AckStatus 0, and State 'n'.
            CreateMap<Deliveries, AlarmEventModel>()
                .ForMember(m => m.Id, opt =>
                {
                    opt.MapFrom(src => 3000000 + (src.Id % 1000000)); // 3000000 - 3999999
                })
                .ForMember(m => m.Type, opt =>
                {
                    opt.MapFrom(s => 'i');
                })
                .ForMember(m => m.Source, opt =>
                {
                    opt.MapFrom(s => (int)AlarmEventModel.AlarmEventSource.Delivery);
                })
                .ForMember(m => m.Ids, opt =>
                {
                    opt.MapFrom(src => new List<long> { src.TankNumber ?? 0 });
                })
                .ForMember(m => m.ProbeStatusEx, opt =>
                {
                    // The OK constant is used in place of a built triple, because a delivery row
                    // has no mask columns.
                    opt.MapFrom(src => DeviceConstants.DeviceStatusOK);
                })
                .ForMember(m => m.ProbeStatus, opt =>
                {
                    opt.MapFrom(src => 0);
                })
                .ForMember(m => m.AckStatus, opt =>
                {
                    opt.MapFrom(src => 0);
                })
                .ForMember(m => m.State, opt =>
                {
                    opt.MapFrom(src => 'n');
                })
                .ForMember(m => m.Time, opt =>
                {
                    // A delivery is dated by InitialTime, and null falls back to the epoch, the
                    // same as for alarms.
                    opt.MapFrom(src => DateTimeOffset.FromUnixTimeSeconds(src.InitialTime ?? 0).UtcDateTime);
                })
                .ForMember(m => m.Timestamp, opt =>
                {
                    opt.MapFrom(src => src.InitialTime ?? 0);
                });

            // Leak-test rows keep the fixed status fields used for deliveries. Only State depends
            // on the row, and it follows the Passed result.
            CreateMap<Leakages, AlarmEventModel>()
                .ForMember(m => m.Id, opt =>
                {
                    opt.MapFrom(src => 4000000 + (src.Id % 1000000)); // 4000000 - 4999999
                })
                .ForMember(m => m.Type, opt =>
                {
                    opt.MapFrom(s => 'a');
                })
                .ForMember(m => m.Source, opt =>
                {
                    opt.MapFrom(s => (int)AlarmEventModel.AlarmEventSource.LeakageTestEvent);
                })
                .ForMember(m => m.Ids, opt =>
                {
                    opt.MapFrom(src => new List<long> { src.TankNumber ?? 0 });
                })
                .ForMember(m => m.ProbeStatusEx, opt =>
                {
                    opt.MapFrom(src => DeviceConstants.DeviceStatusOK);
                })
                .ForMember(m => m.ProbeStatus, opt =>
                {
                    opt.MapFrom(src => 0);
                })
                .ForMember(m => m.AckStatus, opt =>
                {
                    opt.MapFrom(src => 0);
                })
                .ForMember(m => m.State, opt =>
                {
                    // A leak test with no result yet shows as 'n'. A failed test shows as 'b', the
                    // same state an active alarm gets.
                    opt.MapFrom(src => src.Passed == false ? 'b' : 'n');
                })
                .ForMember(m => m.Time, opt =>
                {
                    // Leak tests are dated by FinalTime rather than InitialTime, with null again
                    // giving the epoch.
                    opt.MapFrom(src => DateTimeOffset.FromUnixTimeSeconds(src.FinalTime ?? 0).UtcDateTime);
                })
                .ForMember(m => m.Timestamp, opt =>
                {
                    opt.MapFrom(src => src.FinalTime ?? 0);
                });

            // Only the tank fields are set by hand here. TankDescription becomes TankName, and the
            // location is marked as a tank whose number is the tank number.
            CreateMap<TankHeaderModel, AlarmEventModel>()
                .ForMember(m => m.TankName, opt =>
                {
                    opt.MapFrom(src => src.TankDescription);
                })
                .ForMember(m => m.LocationType, opt =>
                {
                    opt.MapFrom(s => (int)AlarmEventModel.AlarmLocationType.Tank);
                })
                .ForMember(m => m.LocationNumber, opt =>
                {
                    opt.MapFrom(src => src.TankNumber);
                });

            // The converter builds the whole detail model, so no member rules apply to this pair.
            CreateMap<TankAlarms, AlarmEventDetailModel>().ConvertUsing(new AlarmEventDetailConverter());
        }
    }
}
