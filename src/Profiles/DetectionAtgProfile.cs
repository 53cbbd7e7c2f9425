/*
 * Turns auto-discovery records into DetectionModel objects, either one at a time or as a whole
 * list, and maps a DetectionAddressModel onto an sPnetModuleAddress. Both discovery directions use
 * hand-written type converters, while the address direction is a member-by-member rename. Both
 * converters copy the same fields, multiply the length and threshold positions by 10 and trim the
 * text fields. They differ only in how Model is chosen.
 */
using System.Collections.Generic;
using AutoMapper;
using Valdelio.AtgNotification;
using Valdelio.Models;

namespace Valdelio.Profiles
{
    public class DetectionAtgProfile : Profile
    {
        public DetectionAtgProfile()
        {
            CreateMap<sAutoDiscoveryData, DetectionModel>().ConvertUsing(new DetectionDataTypeConverter());
            CreateMap<sAutoDiscoveryList, List<DetectionModel>>().ConvertUsing(new DetectionListTypeConverter());

            // Only the five addressing fields are renamed here; any other members of
            // sPnetModuleAddress are left to AutoMapper's same-name convention.
            CreateMap<DetectionAddressModel, sPnetModuleAddress>()
                .ForMember(m => m.DeviceServer, opt => opt.MapFrom(s => s.DeviceServer))
                .ForMember(m => m.ModType, opt => opt.MapFrom(s => s.Module))
                .ForMember(m => m.ModAddr, opt => opt.MapFrom(s => s.ModuleAddress))
                .ForMember(m => m.PosAddr, opt => opt.MapFrom(s => s.Position))
                .ForMember(m => m.SubAddr, opt => opt.MapFrom(s => s.SubPosition));
        }
    }

    public class DetectionDataTypeConverter : ITypeConverter<sAutoDiscoveryData, DetectionModel>
    {
        /// <summary>
        /// Fills the destination AutoMapper passes in, or a new DetectionModel when none is given,
        /// so mapping onto an existing instance overwrites its fields in place.
        /// </summary>
        public DetectionModel Convert(sAutoDiscoveryData discovery, DetectionModel device, ResolutionContext context)
        {
            if (device == null)
            {
                device = new DetectionModel();
            }

            device.Module = discovery.ModType;
            device.ModuleAddress = discovery.ModAddr;
            device.Position = discovery.PosAddr;
            device.SubPosition = discovery.SubAddr;
            device.Device = discovery.DevType;
            // Serial is stored in its ToString form.
            device.Serial = discovery.Serial.ToString();
            device.SoftwareVersion = discovery.SoftwareVersion;
            device.NumberOfFloats = discovery.NumOfFloats;
            // Length is multiplied by 10 like the threshold positions below, so a Length of 250
            // becomes a ProbeLength of 2500.
            device.ProbeLength = discovery.Length * 10d;
            device.ProbeType = discovery.Signature;
            
            // When DevType is 83, Type is cast to eSensorType and translated through
            // SensorConstants; for any other device type the raw Type is kept.
            device.Model = discovery.DevType == 83
                ? (long)SensorConstants.MapToValdelioSensorType((eSensorType)discovery.Type)
                : discovery.Type;
            
            device.ModelName = discovery.Model.Trim();
            device.Description = discovery.Description.Trim();
            device.Capability = discovery.Capability;
            device.DeviceServer = discovery.DeviceServer;
            device.Th1Position = discovery.Th1Position * 10d; // from cm to [mm]
            device.Th2Position = discovery.Th2Position * 10d;
            device.Th3Position = discovery.Th3Position * 10d;
            device.Th4Position = discovery.Th4Position * 10d;
            device.Th5Position = discovery.Th5Position * 10d;
            device.CoeffA = discovery.CoeffA;
            device.CoeffB = discovery.CoeffB;

            return device;
        }
    }

    public class DetectionListTypeConverter : ITypeConverter<sAutoDiscoveryList, List<DetectionModel>>
    {
        /// <summary>
        /// Appends to the list AutoMapper passes in, creating one if it is absent, so existing
        /// entries are kept and the converted devices follow them.
        /// </summary>
        public List<DetectionModel> Convert(sAutoDiscoveryList discoveryList, List<DetectionModel> devices,
            ResolutionContext context)
        {
            if (devices == null)
            {
                devices = new List<DetectionModel>();
            }

            // Only a zero NumberOfItems ends the conversion early; otherwise every element of List
            // is converted, and NumberOfItems is not compared with its length.
            if (discoveryList.NumberOfItems == 0)
            {
                return devices;
            }

            foreach (var discovery in discoveryList.List)
            {
                // Each record gets a fresh DetectionModel, with the same field copying and scaling
                // as the single-record converter.
                var device = new DetectionModel();

                device.Module = discovery.ModType;
                device.ModuleAddress = discovery.ModAddr;
                device.Position = discovery.PosAddr;
                device.SubPosition = discovery.SubAddr;
                device.Device = discovery.DevType;
                device.Serial = discovery.Serial.ToString();
                device.SoftwareVersion = discovery.SoftwareVersion;
                device.NumberOfFloats = discovery.NumOfFloats;
                device.ProbeLength = discovery.Length * 10d;
                device.ProbeType = discovery.Signature;
                // Model is chosen three ways: DevType 83 goes through the sensor type translation,
                // DevType 80 passes the whole record to TankConstants.MapToMaglinkProbeType, and
                // any other device type keeps the raw Type.
                if (discovery.DevType == 83)
                    device.Model = SensorConstants.MapToValdelioSensorType((eSensorType)discovery.Type);
                else if (discovery.DevType == 80)
                    device.Model = TankConstants.MapToMaglinkProbeType(discovery);
                else
                    device.Model = discovery.Type;
                // Model and Description have surrounding whitespace removed before they are
                // stored.
                device.ModelName = discovery.Model.Trim();
                device.Description = discovery.Description.Trim();
                device.Capability = discovery.Capability;
                device.DeviceServer = discovery.DeviceServer;
                device.Th1Position = discovery.Th1Position * 10d; // from cm to [mm]
                device.Th2Position = discovery.Th2Position * 10d;
                device.Th3Position = discovery.Th3Position * 10d;
                device.Th4Position = discovery.Th4Position * 10d;
                device.Th5Position = discovery.Th5Position * 10d;
                device.CoeffA = discovery.CoeffA;
                device.CoeffB = discovery.CoeffB;

                devices.Add(device);
            }

            return devices;
        }
    }
}
