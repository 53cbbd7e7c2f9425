/*
 * Registers AutoMapper maps between the stored sensor alarm record and the sensor alarm, history,
 * alarm event and event detail models. The record keeps three separate status columns, each also
 * with a set and clear variant, and the maps pack each trio into one EventIdentity or, in reverse,
 * unpack its EventMask1 to EventMask3 back into the columns. Null status columns become 0 when
 * packed. Several maps ignore Id, so mapping onto an existing object keeps its key.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Profiles
{
    public class SensorAlarmProfile : Profile
    {
        public SensorAlarmProfile()
        {
            // Copying one record onto another moves every field except Id, so the target keeps its
            // own key.
            CreateMap<SensorAlarms, SensorAlarms>()
                .ForMember(m => m.Id, opt => opt.Ignore());

            // Forward, each status trio becomes an EventIdentity, with null plain status columns
            // read as 0. The reverse map writes each mask back to its own column and leaves Id
            // untouched.
            CreateMap<SensorAlarms, SensorAlarmModel>()
                .ForMember(m => m.SensorStatus, opt => opt.MapFrom(src => src.SensorStatus))
                .ForMember(m => m.SensorStatusEx, opt => opt.MapFrom(src => new EventIdentity((long)(src.SensorStatus ?? 0), (long)(src.SensorStatus2 ?? 0), (long)(src.SensorStatus3 ?? 0))))
                .ForMember(m => m.SensorStatusExSet, opt => opt.MapFrom(src => new EventIdentity((long)(src.SensorStatusSet), (long)(src.SensorStatus2Set), (long)(src.SensorStatus3Set))))
                .ForMember(m => m.SensorStatusExClear, opt => opt.MapFrom(src => new EventIdentity((long)(src.SensorStatusClear), (long)(src.SensorStatus2Clear), (long)(src.SensorStatus3Clear))))
                .ReverseMap()
                .ForMember(m => m.Id, opt => opt.Ignore())
                .ForMember(m => m.SensorStatus, opt => opt.MapFrom(src => src.SensorStatusEx.EventMask1 ))
                .ForMember(m => m.SensorStatus2, opt => opt.MapFrom(src => src.SensorStatusEx.EventMask2))
                .ForMember(m => m.SensorStatus3, opt => opt.MapFrom(src => src.SensorStatusEx.EventMask3))
                .ForMember(m => m.SensorStatusSet, opt => opt.MapFrom(src => src.SensorStatusExSet.EventMask1))
                .ForMember(m => m.SensorStatus2Set, opt => opt.MapFrom(src => src.SensorStatusExSet.EventMask2))
                .ForMember(m => m.SensorStatus3Set, opt => opt.MapFrom(src => src.SensorStatusExSet.EventMask3))
                .ForMember(m => m.SensorStatusClear, opt => opt.MapFrom(src => src.SensorStatusExClear.EventMask1))
                .ForMember(m => m.SensorStatus2Clear, opt => opt.MapFrom(src => src.SensorStatusExClear.EventMask2))
                .ForMember(m => m.SensorStatus3Clear, opt => opt.MapFrom(src => src.SensorStatusExClear.EventMask3));

            // History rows get only the packed current status, not the set or clear trios.
            CreateMap<SensorAlarms, SensorAlarmHistoryModel>()
                .ForMember(m => m.SensorStatus, opt => opt.MapFrom(src => src.SensorStatus))
                .ForMember(m => m.SensorStatusEx, opt => opt.MapFrom(src => new EventIdentity((long)(src.SensorStatus ?? 0), (long)(src.SensorStatus2 ?? 0), (long)(src.SensorStatus3 ?? 0))));

            // No member rules here, so only members with matching names are copied.
            CreateMap<SensorModel, SensorAlarmHistoryModel>();

            // The change model's current, last-set and last-clear identities fill the alarm
            // model's three identity members, and AckStatus is copied.
            CreateMap<DeviceAlarmChangeModel, SensorAlarmModel>()
                .ForMember(m => m.SensorStatusEx, opt => opt.MapFrom(src => src.AlarmStatusEx))
                .ForMember(m => m.AckStatus, opt => opt.MapFrom(src => src.AckStatus))
                .ForMember(m => m.SensorStatusExSet, opt => opt.MapFrom(src => src.LastSetEx))
                .ForMember(m => m.SensorStatusExClear, opt => opt.MapFrom(src => src.LastClearEx));

            // Id, MeasuredOn and SensorStatusEx are skipped, so a measurement updates only value
            // and level fields on an existing alarm model. Product level comes from channel 0 and
            // water level from channel 1; with only one channel, water level is 0.0.
            CreateMap<SensorMeasurementModel, SensorAlarmModel>()
                .ForMember(m => m.Id, opt => opt.Ignore())
                .ForMember(m => m.MeasuredOn, opt => opt.Ignore())
                .ForMember(m => m.SensorStatusEx, opt => opt.Ignore())
                .ForMember(m => m.SensorValue, opt => opt.MapFrom(src => src.SensorValue))
                .ForMember(m => m.ProductLevel, opt => opt.MapFrom(src => src.ReadingChannels.Length > 0 ? src.ReadingChannels[0].Value : 0.0 ))
                .ForMember(m => m.WaterLevel, opt => opt.MapFrom(src => src.ReadingChannels.Length > 1 ? src.ReadingChannels[1].Value : 0.0));

            // Id is rebased as 8000000 plus the last six digits, e.g. 12345678 gives 8345678.
            // Description is the sum of the six set and clear columns as text. State is 'b' when
            // any set column is nonzero, otherwise 'n' when AckStatus is 1, otherwise 'c'. A null
            // MeasuredOn gives timestamp 0, the Unix epoch.
            CreateMap<SensorAlarms, AlarmEventModel>()
                .ForMember(m => m.Id, opt => opt.MapFrom(src => 8000000L + src.Id % 1000000L))
                .ForMember(m => m.Type, opt => opt.MapFrom(s => 'a'))
                .ForMember(m => m.Source, opt => opt.MapFrom(s => 8))
                .ForMember(m => m.Ids, opt => opt.MapFrom(src => new List<long> { src.SensorNumber ?? 0 }))
                .ForMember(m => m.ProbeStatusEx, opt => opt.MapFrom(src => new EventIdentity((long)(src.SensorStatus ?? 0), (long)(src.SensorStatus2 ?? 0), (long)(src.SensorStatus3 ?? 0))))
                .ForMember(m => m.ProbeStatus, opt => opt.MapFrom(src => src.SensorStatus ?? 0))
                .ForMember(m => m.Description, opt => opt.MapFrom(src => (src.SensorStatusSet +src.SensorStatusClear + src.SensorStatus2Set +src.SensorStatus2Clear +src.SensorStatus3Set +src.SensorStatus3Clear ).ToString() ))
                .ForMember(m => m.AckStatus, opt => opt.MapFrom(src => src.AckStatus))
                .ForMember(m => m.State, opt => opt.MapFrom(src => (src.SensorStatusSet != 0 || src.SensorStatus2Set != 0 || src.SensorStatus3Set != 0) ? 'b' : (src.AckStatus == 1L ? 'n':'c')))
                .ForMember(m => m.Time, opt => opt.MapFrom(src => DateTimeOffset.FromUnixTimeSeconds(src.MeasuredOn ?? 0).UtcDateTime))
                .ForMember(m => m.Timestamp, opt => opt.MapFrom(src => src.MeasuredOn ?? 0));

            // Id is left alone so a sensor can fill in an event built from an alarm without
            // replacing its Id.
            CreateMap<SensorModel, AlarmEventModel>()
                .ForMember(m => m.Id, opt => opt.Ignore())
                .ForMember(m => m.TankName, opt => opt.MapFrom(src => src.SensorDescription));

            // The converter builds the whole detail model, so no per-member rules apply.
            CreateMap<SensorAlarms, AlarmEventDetailModel>()
                    .ConvertUsing(new SensorAlarmEventDetailConverter());
        }
    }
}
