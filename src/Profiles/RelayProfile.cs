/*
 * Registers AutoMapper maps between the Relays record and the tank, sensor and LLD relay models in
 * both directions, and maps that turn relay records and relay collections into sDeviceRelaySetup
 * entries. Going to a model, the three nullable trigger status columns are packed into one
 * EventIdentity. Coming back, they are filled from its three masks. A null column becomes 0, so a
 * round trip stores 0 where null was.
 */
using AutoMapper;
using Valdelio.AtgManagers;
using Valdelio.AtgNotification;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Profiles
{
    public class RelayProfile : Profile
    {
        public RelayProfile()
        {
            // The reverse map ignores the owner key and Id, so mapping a model onto an existing
            // Relays keeps that record's identity and parent link.
            CreateMap<Relays, TankRelayModel>()
                .ForMember(m => m.TriggerStatusEx, opt => opt.MapFrom(src => new EventIdentity(src.TriggerStatus ?? 0, src.TriggerStatus2 ?? 0, src.TriggerStatus3 ?? 0)))
                .ReverseMap()
                .ForMember(m => m.TanksId, opt => opt.Ignore())
                .ForMember(m => m.Id, opt => opt.Ignore())
                .ForMember(m => m.TriggerStatus, opt => opt.MapFrom(src => src.TriggerStatusEx.EventMask1))
                .ForMember(m => m.TriggerStatus2, opt => opt.MapFrom(src => src.TriggerStatusEx.EventMask2))
                .ForMember(m => m.TriggerStatus3, opt => opt.MapFrom(src => src.TriggerStatusEx.EventMask3));

            // Same pattern as the tank map, except that the sensor owner key is the one left
            // untouched.
            CreateMap<Relays, SensorRelayModel>()
                .ForMember(m => m.TriggerStatusEx, opt => opt.MapFrom(src => new EventIdentity(src.TriggerStatus ?? 0, src.TriggerStatus2 ?? 0, src.TriggerStatus3 ?? 0)))
                .ReverseMap()
                .ForMember(m => m.SensorsId, opt => opt.Ignore())
                .ForMember(m => m.Id, opt => opt.Ignore())
                .ForMember(m => m.TriggerStatus, opt => opt.MapFrom(src => src.TriggerStatusEx.EventMask1))
                .ForMember(m => m.TriggerStatus2, opt => opt.MapFrom(src => src.TriggerStatusEx.EventMask2))
                .ForMember(m => m.TriggerStatus3, opt => opt.MapFrom(src => src.TriggerStatusEx.EventMask3));

            // Same pattern again, with the LLD owner key left untouched.
            CreateMap<Relays, LldRelayModel>()
                .ForMember(m => m.TriggerStatusEx, opt => opt.MapFrom(src => new EventIdentity(src.TriggerStatus ?? 0, src.TriggerStatus2 ?? 0, src.TriggerStatus3 ?? 0)))
                .ReverseMap()
                .ForMember(m => m.LldsId, opt => opt.Ignore())
                .ForMember(m => m.Id, opt => opt.Ignore())
                .ForMember(m => m.TriggerStatus, opt => opt.MapFrom(src => src.TriggerStatusEx.EventMask1))
                .ForMember(m => m.TriggerStatus2, opt => opt.MapFrom(src => src.TriggerStatusEx.EventMask2))
                .ForMember(m => m.TriggerStatus3, opt => opt.MapFrom(src => src.TriggerStatusEx.EventMask3));

            // EventType is computed from the same three trigger columns through
            // TankConstants.MapFromMaglinkAlarm.
            CreateMap<Relays, sDeviceRelaySetup>()
                .ForMember(m => m.RelayNumber, act =>
                {
                    // Adds a fixed offset chosen by Location to the relay number, and any unlisted
                    // location adds 0. For example, RelayNumber 3 with Location 2 gives 3 + 56 =
                    // 59.
                    act.MapFrom(
                        src => src.RelayNumber + (long)(1 == src.Location ? 36
                            : 2 == src.Location ? 56
                            : 3 == src.Location ? 76
                            : 5 == src.Location ? 4
                            : 11 == src.Location ? 52
                            : 12 == src.Location ? 72
                            : 0)
                    );
                })
                .ForMember(m => m.EventType, act => act.MapFrom(src => TankConstants.MapFromMaglinkAlarm(new EventIdentity(src.TriggerStatus ?? 0, src.TriggerStatus2 ?? 0, src.TriggerStatus3 ?? 0))));

            // Each relay collection type has its own converter instance, which produces the whole
            // sDeviceRelaySetup array.
            CreateMap<cSensorRelays, sDeviceRelaySetup[]>().ConvertUsing(new SensorRelaysConverter());
            CreateMap<cLldRelays, sDeviceRelaySetup[]>().ConvertUsing(new LldRelaysConverter());
            CreateMap<cTankRelays, sDeviceRelaySetup[]>().ConvertUsing(new TankRelaysConverter());

            // Settings map by matching member names, and the reverse ignores Id so the stored key
            // is kept.
            CreateMap<RelaysSettings, RelaySettingsModel>()
                .ReverseMap().ForMember(m => m.Id, opt => opt.Ignore());
        }
    }
}
