/*
 * Sets up AutoMapper maps that move sensor data between the database entity Sensors and the API
 * models, and a map that turns a detected device into a new sensor configuration. The entity
 * stores two channels as flat A and B columns. The models hold them as PhysicalChannels and
 * Thresholds arrays sized by SensorConstants.SensorNumberOfChannels for the sensor type, and the
 * converters below do that flattening and unflattening by hand. Reading fills index 0 from the A
 * columns and index 1 from the B columns, and writing back reads the same indices, so addresses,
 * thresholds and NormallyClosed flags round-trip. The other maps rely on AutoMapper's name-based
 * member matching.
 */
using AutoMapper;
using Valdelio.Services;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Profiles
{
    public class SensorProfile : Profile
    {
        /// <summary>
        /// AutoMapper picks up Profile subclasses when profiles are scanned or added to its
        /// configuration, and these maps are registered then.
        /// </summary>
        public SensorProfile()
        {
            // Each ConvertUsing call is given one converter instance, which is reused for every
            // mapping of that type pair, so the converters keep no per-call state.
            CreateMap<Valdelio.Dbsch.Sensors, Valdelio.Models.SensorModel>().ConvertUsing(new SensorFromSetupBaseConverter());
            // Unlike the SensorModel map, this one also fills Relays from the entity's Relays
            // collection.
            CreateMap<Valdelio.Dbsch.Sensors, Valdelio.Models.SensorConfigModel>().ConvertUsing(new SensorFromSetupConverter());
            // The write direction has its own converter because rebuilding the A/B columns from
            // the arrays is not a plain reverse of the read.
            CreateMap<Valdelio.Models.SensorConfigModel, Valdelio.Dbsch.Sensors>().ConvertUsing(new SensorToSetupConverter());
            // ReverseMap also registers status-to-config, and both directions match members by
            // name.
            CreateMap<Valdelio.Models.SensorConfigModel, Valdelio.Models.SensorStatusModel>().ReverseMap();
            // No reverse map is declared for measurements, so status and alarm models cannot be
            // mapped back into them.
            CreateMap<Valdelio.Models.SensorMeasurementModel, Valdelio.Models.SensorStatusModel>();
            CreateMap<Valdelio.Models.SensorMeasurementModel, Valdelio.Models.SensorAlarmStatusModel>();
            // Used to pre-fill a configuration for a device that has just been found, before
            // anything is stored.
            CreateMap<Valdelio.Models.DetectionModel, Valdelio.Models.SensorConfigModel>().ConvertUsing(new SensorDetectionConverter());
        }
    }

    /// <summary>
    /// Builds the lighter SensorModel, with channels and thresholds but no relays.
    /// </summary>
    public class SensorFromSetupBaseConverter : ITypeConverter<Valdelio.Dbsch.Sensors, Valdelio.Models.SensorModel>
    {
        public Valdelio.Models.SensorModel Convert(Valdelio.Dbsch.Sensors dbSensor, Valdelio.Models.SensorModel? sensor, ResolutionContext context)
        {
            // AutoMapper passes a non-null destination when mapping onto an existing object, and
            // its fields are then overwritten in place.
            if (sensor == null)
            {
                sensor = new Valdelio.Models.SensorModel();
            }

            sensor.Id = dbSensor.Id;
            // GetValueOrDefault turns a null database column into the type's default value instead
            // of throwing.
            sensor.SensorNumber = dbSensor.SensorNumber.GetValueOrDefault();
            sensor.SensorDescription = dbSensor.SensorDescription;
            sensor.ModelDescription = dbSensor.ModelDescription;
            sensor.SensorType = dbSensor.SensorType.GetValueOrDefault();
            sensor.Enabled = dbSensor.Enabled;
            sensor.LocationType = dbSensor.LocationType.GetValueOrDefault();
            sensor.LocationNumber = dbSensor.LocationNumber.GetValueOrDefault();
            sensor.Serial = dbSensor.Serial;
            sensor.Internal = dbSensor.Internal;
            sensor.Compliance = dbSensor.Compliance;

            // The channel count comes only from the sensor type; a null type is looked up as the
            // default value.
            var numberOfChannels = SensorConstants.SensorNumberOfChannels(dbSensor.SensorType.GetValueOrDefault());

            // Both arrays always have the same length, so a channel and its threshold share an
            // index.
            sensor.PhysicalChannels = new Valdelio.Models.SensorChannelSetup[numberOfChannels];
            sensor.Thresholds = new Valdelio.Models.SensorChannelThreshold[numberOfChannels];

            // A type with no channels gives empty channel and threshold lists.
            if (numberOfChannels == 0)
            {
                return sensor;
            }
            // Index 0 is always the A channel, with Id 1; only indices 0 and 1 are filled here.
            sensor.PhysicalChannels[0] = new Valdelio.Models.SensorChannelSetup();
            sensor.Thresholds[0] = new Valdelio.Models.SensorChannelThreshold();
            sensor.PhysicalChannels[0].Id = 1;
            sensor.PhysicalChannels[0].Type = dbSensor.SensorType.GetValueOrDefault();
            // Device encodes Internal as 0 for internal and 1 otherwise; SensorToSetupConverter
            // reads Device 0 back as Internal true.
            sensor.PhysicalChannels[0].Device = dbSensor.Internal ? 0 : 1;
            sensor.PhysicalChannels[0].Address = dbSensor.ChannelAPosition.GetValueOrDefault();
            sensor.PhysicalChannels[0].NormallyClosed = dbSensor.ChannelANormallyClosed;
            sensor.Thresholds[0].Id = 1;
            sensor.Thresholds[0].Value = dbSensor.ChannelAThreshold.GetValueOrDefault();

            // The B columns are read only when the type reports more than one channel, so stale B
            // values in the entity are ignored for one-channel types.
            if (numberOfChannels > 1)
            {
                sensor.PhysicalChannels[1] = new Valdelio.Models.SensorChannelSetup();
                sensor.Thresholds[1] = new Valdelio.Models.SensorChannelThreshold();
                sensor.PhysicalChannels[1].Id = 2;
                sensor.PhysicalChannels[1].Type = dbSensor.SensorType.GetValueOrDefault();
                sensor.PhysicalChannels[1].Device = dbSensor.Internal ? 0 : 1;
                sensor.PhysicalChannels[1].Address = dbSensor.ChannelBPosition.GetValueOrDefault();
                sensor.PhysicalChannels[1].NormallyClosed = dbSensor.ChannelBNormallyClosed;
                sensor.Thresholds[1].Id = 2;
                sensor.Thresholds[1].Value = dbSensor.ChannelBThreshold.GetValueOrDefault();
            }

            return sensor;
        }
    }


    /// <summary>
    /// Produces the full configuration model, including relays.
    /// </summary>
    public class SensorFromSetupConverter : ITypeConverter<Valdelio.Dbsch.Sensors, Valdelio.Models.SensorConfigModel>
    {
        public Valdelio.Models.SensorConfigModel Convert(Valdelio.Dbsch.Sensors dbSensor, Valdelio.Models.SensorConfigModel? sensor, ResolutionContext context)
        {
            if (sensor == null)
            {
                sensor = new Valdelio.Models.SensorConfigModel();
            }

            sensor.Id = dbSensor.Id;
            sensor.SensorNumber = dbSensor.SensorNumber.GetValueOrDefault();
            sensor.SensorDescription = dbSensor.SensorDescription;
            sensor.ModelDescription = dbSensor.ModelDescription;
            sensor.SensorType = dbSensor.SensorType.GetValueOrDefault();
            sensor.Enabled = dbSensor.Enabled;
            sensor.LocationType = dbSensor.LocationType.GetValueOrDefault();
            sensor.LocationNumber = dbSensor.LocationNumber.GetValueOrDefault();
            sensor.Serial = dbSensor.Serial;
            sensor.Internal = dbSensor.Internal;
            sensor.Compliance = dbSensor.Compliance;

            // With a count of zero both arrays are empty, and the two guarded blocks below are
            // skipped.
            var numberOfChannels = SensorConstants.SensorNumberOfChannels(dbSensor.SensorType.GetValueOrDefault());
            
            sensor.PhysicalChannels = new Valdelio.Models.SensorChannelSetup[numberOfChannels];
            sensor.Thresholds = new Valdelio.Models.SensorChannelThreshold[numberOfChannels];

            if (numberOfChannels > 0)
            {
                sensor.PhysicalChannels[0] = new Valdelio.Models.SensorChannelSetup();
                sensor.Thresholds[0] = new Valdelio.Models.SensorChannelThreshold();
                sensor.PhysicalChannels[0].Id = 1;
                sensor.PhysicalChannels[0].Type = dbSensor.SensorType.GetValueOrDefault();
                sensor.PhysicalChannels[0].Device = dbSensor.Internal ? 0 : 1;
                sensor.PhysicalChannels[0].Address = dbSensor.ChannelAPosition.GetValueOrDefault();
                sensor.PhysicalChannels[0].NormallyClosed = dbSensor.ChannelANormallyClosed;
                sensor.Thresholds[0].Id = 1;
                sensor.Thresholds[0].Value = dbSensor.ChannelAThreshold.GetValueOrDefault();
            }

            if (numberOfChannels > 1)
            {
                sensor.PhysicalChannels[1] = new Valdelio.Models.SensorChannelSetup();
                sensor.Thresholds[1] = new Valdelio.Models.SensorChannelThreshold();
                sensor.PhysicalChannels[1].Id = 2;
                sensor.PhysicalChannels[1].Type = dbSensor.SensorType.GetValueOrDefault();
                sensor.PhysicalChannels[1].Device = dbSensor.Internal ? 0 : 1;
                sensor.PhysicalChannels[1].Address = dbSensor.ChannelBPosition.GetValueOrDefault();
                sensor.PhysicalChannels[1].NormallyClosed = dbSensor.ChannelBNormallyClosed;
                sensor.Thresholds[1].Id = 2;
                sensor.Thresholds[1].Value = dbSensor.ChannelBThreshold.GetValueOrDefault();
            }

            // A null Relays collection gives an empty array rather than null.
            int n = dbSensor.Relays != null ? dbSensor.Relays.Count : 0;

            sensor.Relays = new Valdelio.Models.SensorRelayModel[n];
            for (var i = 0; i < n; i++)
            {
                sensor.Relays[i] = new Valdelio.Models.SensorRelayModel();
                // Relay Ids are 1-based positions in the collection, not database keys; for three
                // relays they are 1, 2 and 3.
                sensor.Relays[i].Id = i+1;
                sensor.Relays[i].RelayNumber = dbSensor.Relays[i].RelayNumber.GetValueOrDefault();
                sensor.Relays[i].Location = dbSensor.Relays[i].Location;
                // The three trigger status columns are combined into one EventIdentity, and null
                // columns become default values.
                sensor.Relays[i].TriggerStatusEx =
                    new Valdelio.Models.EventIdentity(
                        dbSensor.Relays[i].TriggerStatus.GetValueOrDefault(),
                        dbSensor.Relays[i].TriggerStatus2.GetValueOrDefault(),
                        dbSensor.Relays[i].TriggerStatus3.GetValueOrDefault());
            }


            return sensor;
        }
    }

    /// <summary>
    /// Writes a configuration model back onto the entity, keeping the A/B column layout.
    /// </summary>
    public class SensorToSetupConverter : ITypeConverter<Valdelio.Models.SensorConfigModel, Valdelio.Dbsch.Sensors>
    {
        public Valdelio.Dbsch.Sensors Convert(Valdelio.Models.SensorConfigModel sensor, Valdelio.Dbsch.Sensors? dbSensor, ResolutionContext context)
        {
            // Id is never written, so when an existing entity is passed in, its key is kept.
            if (dbSensor == null)
            {
                dbSensor = new Valdelio.Dbsch.Sensors();
            }

            dbSensor.SensorNumber = sensor.SensorNumber;
            dbSensor.SensorDescription = sensor.SensorDescription;
            dbSensor.ModelDescription = sensor.ModelDescription;
            dbSensor.SensorType = sensor.SensorType;
            dbSensor.Enabled = sensor.Enabled;
            dbSensor.LocationType = sensor.LocationType;
            dbSensor.LocationNumber = sensor.LocationNumber;
            dbSensor.Compliance = sensor.Compliance;

            // A null or empty channel array resets every channel-A column in the else branch
            // below.
            if (sensor.PhysicalChannels != null && sensor.PhysicalChannels.Length > 0)
            {
                // For sensor types 0 and 1 Serial is stored as an empty string; for other types it
                // is channel A's address as text, so type 5 with address 12 stores "12".
                dbSensor.Serial = sensor.SensorType != 0 && sensor.SensorType != 1 ? sensor.PhysicalChannels[0].Address.ToString() : "";
                dbSensor.Internal = sensor.PhysicalChannels[0].Device == 0;
                dbSensor.ChannelAPosition = sensor.PhysicalChannels[0].Address;
                dbSensor.ChannelANormallyClosed = sensor.PhysicalChannels[0].NormallyClosed;

                // A missing threshold is written as 0 rather than leaving the old value in place.
                if (sensor.Thresholds.Length > 0)
                {
                    dbSensor.ChannelAThreshold = sensor.Thresholds[0].Value;
                }
                else
                {
                    dbSensor.ChannelAThreshold = 0;
                }

                // Relays are matched to channels by array position: relay 0 feeds channel A and
                // relay 1 feeds channel B.
                if (sensor.Relays.Length > 0)
                {
                    dbSensor.ChannelARelayNumber = sensor.Relays[0].RelayNumber;
                    // A relay counts as internal only when its Location is 4.
                    dbSensor.ChannelARelayInternal = sensor.Relays[0].Location == 4;
                }
                else
                {
                    dbSensor.ChannelARelayNumber = 0;
                    dbSensor.ChannelARelayInternal = false;
                }
            }
            else
            {
                // Clears every channel-A column so nothing from an earlier configuration is left
                // behind.
                dbSensor.Serial = "";
                dbSensor.Internal = false;
                dbSensor.ChannelAPosition = 0;
                dbSensor.ChannelAThreshold = 0;
                dbSensor.ChannelANormallyClosed = false;
                dbSensor.ChannelARelayNumber = 0;
                dbSensor.ChannelARelayInternal = false;
            }

            // Channel B is written only when a second physical channel exists; otherwise its
            // columns are zeroed below.
            if (sensor.PhysicalChannels != null && sensor.PhysicalChannels.Length > 1)
            {
                dbSensor.ChannelBPosition = sensor.PhysicalChannels[1].Address;
                dbSensor.ChannelBNormallyClosed = sensor.PhysicalChannels[1].NormallyClosed;

                if (sensor.Thresholds.Length > 1)
                {
                    dbSensor.ChannelBThreshold = sensor.Thresholds[1].Value;
                }
                else
                {
                    dbSensor.ChannelBThreshold = 0;
                }


                if (sensor.Relays.Length > 1)
                {
                    dbSensor.ChannelBRelayNumber = sensor.Relays[1].RelayNumber;
                    dbSensor.ChannelBRelayInternal = sensor.Relays[1].Location == 4;
                }
                else
                {
                    dbSensor.ChannelBRelayNumber = 0;
                    dbSensor.ChannelBRelayInternal = false;
                }
            }
            else
            {
                dbSensor.ChannelBPosition = 0;
                dbSensor.ChannelBThreshold = 0;
                dbSensor.ChannelBNormallyClosed = false;
                dbSensor.ChannelBRelayNumber = 0;
                dbSensor.ChannelBRelayInternal = false;
            }

            return dbSensor;
        }
    }

    /// <summary>
    /// Turns a detection result into a disabled sensor configuration with an empty relay list.
    /// </summary>
    public class SensorDetectionConverter : ITypeConverter<DetectionModel, Valdelio.Models.SensorConfigModel>
    {
        public Valdelio.Models.SensorConfigModel Convert(DetectionModel device, Valdelio.Models.SensorConfigModel? sensor, ResolutionContext context)
        {
            if (sensor == null)
            {
                sensor = new Valdelio.Models.SensorConfigModel();
            }

            // SensorNumber 0 leaves numbering to whatever code later saves the sensor.
            sensor.SensorNumber = 0;
            // The description joins the Module character, module address, position and
            // sub-position with dashes, then "/" and the device server, with server 0 shown as 1;
            // Module 'A', address 2, position 3, sub-position 0 and server 0 give "A2-3-0/1".
            sensor.SensorDescription = (char)device.Module + device.ModuleAddress.ToString() + "-" + device.Position.ToString() + "-" + device.SubPosition.ToString() +
                    "/" + (device.DeviceServer == 0 ? 1 : device.DeviceServer);
            sensor.ModelDescription = device.Description;
            sensor.SensorType = device.Model;
            sensor.Enabled = false;
            // Location type and number get fixed initial values here.
            sensor.LocationType = 3; 
            sensor.LocationNumber = 1; 
            // Serial is copied into a new string, so later changes to the device's character data
            // do not affect the model.
            sensor.Serial = new string(device.Serial);
            sensor.Internal = false;
            sensor.Compliance = false;

            // The count is based on the detected Model, which was just stored as SensorType.
            var numberOfChannels = SensorConstants.SensorNumberOfChannels(sensor.SensorType);

            sensor.PhysicalChannels = new Valdelio.Models.SensorChannelSetup[numberOfChannels];
            sensor.Thresholds = new Valdelio.Models.SensorChannelThreshold[numberOfChannels];
            // Detected devices start with no relays, unlike the entity converter, which sizes
            // Relays from the database.
            sensor.Relays = new SensorRelayModel[0];
            if (numberOfChannels == 0)
            {
                return sensor;
            }

            sensor.PhysicalChannels[0] = new Valdelio.Models.SensorChannelSetup();
            sensor.Thresholds[0] = new Valdelio.Models.SensorChannelThreshold();
            sensor.PhysicalChannels[0].Id = 1;
            // Channel A gets type 0 and device 0 here, so when saved it is read as internal.
            sensor.PhysicalChannels[0].Type = 0;
            sensor.PhysicalChannels[0].Device = 0;
            sensor.PhysicalChannels[0].Address = 0; 
            int sAddr;
            // When the serial text is an integer it becomes channel A's address, so "0042" gives
            // 42; non-numeric text leaves the address at 0.
            if (Int32.TryParse(device.Serial, out sAddr))
            {
                sensor.PhysicalChannels[0].Address = sAddr; 
            }

            // A second channel is created with default values only, and each threshold keeps its
            // default value.
            if (numberOfChannels > 1)
            {
                sensor.PhysicalChannels[1] = new Valdelio.Models.SensorChannelSetup();
                sensor.Thresholds[1] = new Valdelio.Models.SensorChannelThreshold();
            }

            return sensor;
        }
    }


}
