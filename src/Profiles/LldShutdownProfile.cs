using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;
using System;

namespace Valdelio.Profiles
{
    public class LldShutdownProfile : Profile
    {
        public LldShutdownProfile()
        {
            // Model-to-row uses a custom converter so that trigger masks which map to no event get
            // zeroed.
            CreateMap<LldShutdownModel, LldShutdowns>()
                .ConvertUsing(new LldDbShutdownsConverter()); 

            CreateMap<LldShutdowns, LldShutdownModel>()
                .ForMember(m => m.TriggerStatus, opt => opt.MapFrom(src => (src.TriggerStatus ?? 0)))
                .ForMember(m => m.TriggerStatusEx, opt => opt.MapFrom(src => new EventIdentity(src.TriggerStatus ?? 0, src.TriggerStatus2 ?? 0, src.TriggerStatus3 ?? 0)));
                
            CreateMap<AtgManagers.cLldShutdowns, AtgNotification.sDeviceLldShutdownSetup[]>()
                .ConvertUsing(new LldShutdownsConverter());
        }
    }

    /// <summary>
    /// Builds one gauge setup entry per stored shutdown, in the collection's order.
    /// </summary>
    public class LldShutdownsConverter : ITypeConverter<AtgManagers.cLldShutdowns,
        AtgNotification.sDeviceLldShutdownSetup[]>
    {
        public AtgNotification.sDeviceLldShutdownSetup[]
            Convert(AtgManagers.cLldShutdowns lldShutdowns, 
                AtgNotification.sDeviceLldShutdownSetup[] shutdowns, 
                ResolutionContext context)
        {
            // Load shutdown count vars to length vars for readability
            long shutdownCt = lldShutdowns.LldShutdowns.Count;

            // Check to see if there are notifications, if not initialize a new array
            if (shutdowns == null)
            {
                // A destination array passed in is reused as is; it must hold at least as many
                // slots as there are shutdowns, or the loop runs past its end.
                shutdowns = new AtgNotification.sDeviceLldShutdownSetup[shutdownCt];
            }

            // Declare arrayIndex to keep track of this index as loop iterates
            int arrayIndex = 0;
            // Process each shutdown to the paired atg shutdown setup
            foreach (var shutdown in lldShutdowns.LldShutdowns)
            {
                // Initialize shutdown spot i.e. shutdowns[1]
                shutdowns[arrayIndex] = new AtgNotification.sDeviceLldShutdownSetup();

                // Initialize device address spot
                shutdowns[arrayIndex].Device = new AtgNotification.sDeviceAddress();

                // Map device type
                shutdowns[arrayIndex].Device.Type = DeviceConstants.MapFromMaglinkDeviceType(shutdown.DeviceType);

                // Map device address
                shutdowns[arrayIndex].Device.Address = (uint)shutdown.DeviceNumber;
                                
                // Default to no event type
                shutdowns[arrayIndex].EventType = AtgNotification.eEventId.EID_NONE;

                // Only LLD, tank and sensor devices have an alarm map; any other device type keeps
                // EID_NONE.
                if (shutdown.DeviceType == DeviceConstants.DeviceLine)
                {
                    shutdowns[arrayIndex].EventType = LldConstants.MapFromMaglinkAlarm(shutdown.TriggerStatusEx);
                }
                else if (shutdown.DeviceType == DeviceConstants.DeviceTank)
                {
                    shutdowns[arrayIndex].EventType = TankConstants.MapFromMaglinkAlarm(shutdown.TriggerStatusEx);
                }
                else if (shutdown.DeviceType == DeviceConstants.DeviceSensor)
                {
                    shutdowns[arrayIndex].EventType = SensorConstants.MapFromMaglinkAlarm(shutdown.TriggerStatusEx);
                }


                // Map actionType for telling atg what to do on alarm (Shut Off Pump, Shut Off STP, etc)
                shutdowns[arrayIndex].ActionType = (AtgNotification.eLldShutdownAction)shutdown.ActionType;

                // Map actionDelay for telling atg how long to wait to shutoff pump/alarm, etc
                shutdowns[arrayIndex].ActionDelay = (UInt32)shutdown.ActionDelay;

                // Increment arrayIndex 
                arrayIndex++;
            }

            // Return shutdowns sent to function
            return shutdowns;
        }
    }    

    // Converts Shutdowns Model to Db Shutdown Object
    public class LldDbShutdownsConverter : ITypeConverter<LldShutdownModel, LldShutdowns>
    {
        /// <summary>
        /// Copies every field onto the row, creating one if none is given, and then clears the
        /// trigger masks when they name no event.
        /// </summary>
        public LldShutdowns Convert(LldShutdownModel shutdowns, LldShutdowns lldDbShutdown, ResolutionContext context)
        {
            if (lldDbShutdown == null)
            {
                lldDbShutdown = new LldShutdowns();
            }

            lldDbShutdown.DeviceType = shutdowns.DeviceType;
            lldDbShutdown.DeviceNumber = shutdowns.DeviceNumber;
            lldDbShutdown.TriggerStatus = shutdowns.TriggerStatusEx.EventMask1;
            lldDbShutdown.TriggerStatus2 = shutdowns.TriggerStatusEx.EventMask2;
            lldDbShutdown.TriggerStatus3 = shutdowns.TriggerStatusEx.EventMask3;
            lldDbShutdown.ActionType = (long)shutdowns.ActionType;
            lldDbShutdown.ActionDelay = shutdowns.ActionDelay;            

            // Reset trigger status values back to 0 when they map to no event
            var eventIdentity = AtgNotification.eEventId.EID_NONE;
            // Uses the same per-device alarm lookup as the gauge converter, so what is stored
            // agrees with what the gauge would be sent.
            if (shutdowns.DeviceType == DeviceConstants.DeviceLine)
            {
                eventIdentity = LldConstants.MapFromMaglinkAlarm(shutdowns.TriggerStatusEx);
            }
            else if (shutdowns.DeviceType == DeviceConstants.DeviceTank)
            {
                eventIdentity = TankConstants.MapFromMaglinkAlarm(shutdowns.TriggerStatusEx);
            }
            else if (shutdowns.DeviceType == DeviceConstants.DeviceSensor)
            {
                eventIdentity = SensorConstants.MapFromMaglinkAlarm(shutdowns.TriggerStatusEx);
            }
            // Masks with no matching event are stored as 0, so later reads map them back to
            // EID_NONE.
            if (eventIdentity == AtgNotification.eEventId.EID_NONE)
            {
                lldDbShutdown.TriggerStatus = 0;
                lldDbShutdown.TriggerStatus2 = 0;
                lldDbShutdown.TriggerStatus3 = 0;
            }

            return lldDbShutdown;
        }
    }
}
