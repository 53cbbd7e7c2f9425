/*
 * Builds the device setup record for one sensor from its database row: name, model, associated
 * location, type code and one channel entry per logical channel. Each channel gets a physical
 * address whose kind depends on the type. Wireless and all remaining non-wired types use the
 * sensor's serial number, while wired sensors use an input position shifted by an internal or
 * external base. The channel count comes from SensorConstants.SensorNumberOfChannels, so that
 * table decides the Channel array length and whether a second channel is built.
 */
using AutoMapper;
using Valdelio.AtgNotification;
using Valdelio.Dbsch;
using Valdelio.Helpers;
using System;
using System.Collections.Generic;

namespace Valdelio.Profiles
{
    public class SensorSetupDataTypeConverter : ITypeConverter<Sensors, sSensorSetupData>
    {
        public sSensorSetupData Convert(Sensors dbSensor, sSensorSetupData sensorSetup, ResolutionContext context)
        {
            if(sensorSetup == null)
            {
                sensorSetup = new sSensorSetupData();
            }

            UnicodeToLatin convert = new UnicodeToLatin();

            sensorSetup.Id = (uint)dbSensor.SensorNumber;
            // Only the setup name goes through diacritic removal; the channel descriptions below
            // take SensorDescription unchanged.
            sensorSetup.Name = convert.RemoveDiacritics(dbSensor.SensorDescription);
            sensorSetup.Model = dbSensor.ModelDescription;

            // An existing Association object is reused, but both of its fields are overwritten.
            if (sensorSetup.Association == null)
            {
                sensorSetup.Association = new sDeviceAddress();
            }

            sensorSetup.Association.Type = DeviceConstants.MapFromMaglinkDeviceType(dbSensor.LocationType.GetValueOrDefault());
            sensorSetup.Association.Address = (uint)dbSensor.LocationNumber.GetValueOrDefault();

            // The enum value is stored as its number, and unknown codes become SENSOR_NONE.
            sensorSetup.SensorType = (uint)SensorConstants.MapFromMaglinkSensorType(dbSensor.SensorType.GetValueOrDefault());
            sensorSetup.SensorEnabled = dbSensor.Enabled;
            sensorSetup.Compliance = dbSensor.Compliance;

            long sensorType = dbSensor.SensorType.GetValueOrDefault();

            // An unknown type gives 0 channels, and the setup is then returned with an empty
            // channel list.
            long sensorChannels = SensorConstants.SensorNumberOfChannels(sensorType);
            // Positions are 1-based: an internal sensor at ChannelAPosition 3 gets address 3 + 9 -
            // 1 = 11, and an external one gets 3 + 49 - 1 = 51. Any Internal value other than true
            // selects the external base, and a null position counts as 0.
            long sensorInputOffset = (dbSensor.Internal == true ? SensorConstants.SensorInputInternalPosition : SensorConstants.SensorInputExternalPosition) - 1;
            sensorSetup.Channel = new sSensorChannelSetup[sensorChannels];
            if (sensorChannels == 0)
            {
                return sensorSetup;
            }

            sensorSetup.Channel[0] = new sSensorChannelSetup();
            sensorSetup.Channel[0].PhysicalSensor = new sDeviceAddress();
            sensorSetup.Channel[0].PhysicalSensor.Address = 0;

            if( sensorType == SensorConstants.SensorWireless ||
                sensorType == SensorConstants.SensorWirelessNoWater)
            {
                sensorSetup.Channel[0].PhysicalSensor.Type = eClassIdentity.CLASS_PHYSICAL_DOVNET_SENSOR;

                // A Serial that is null or not an int leaves the address at 0.
                if(int.TryParse(dbSensor.Serial, out int serial))
                {
                    sensorSetup.Channel[0].PhysicalSensor.Address = (uint)serial;
                }
            }
            else 
            if( sensorType == SensorConstants.SensorWiredNonDiscriminating ||
                sensorType == SensorConstants.SensorWiredDiscriminating)
            {
                sensorSetup.Channel[0].PhysicalSensor.Type = eClassIdentity.CLASS_PHYSICAL_INPUT;

                sensorSetup.Channel[0].PhysicalSensor.Address = (uint)(dbSensor.ChannelAPosition.GetValueOrDefault() + sensorInputOffset);
            }
            else
            {
                // All remaining types are addressed as PNET sensors by their serial number.
                sensorSetup.Channel[0].PhysicalSensor.Type = eClassIdentity.CLASS_PHYSICAL_PNET_SENSOR;

                if (int.TryParse(dbSensor.Serial, out int serial))
                {
                    sensorSetup.Channel[0].PhysicalSensor.Address = (uint)serial;
                }
            }

            sensorSetup.Channel[0].Description = dbSensor.SensorDescription;

            sensorSetup.Channel[0].NormalClosed = dbSensor.ChannelANormallyClosed;

            // Only two-channel types get a second entry. Both channels of a serial-addressed
            // sensor share the same serial, while wired channel B uses ChannelBPosition with the
            // same offset as channel A.
            if (sensorChannels > 1)
            {
                sensorSetup.Channel[1] = new sSensorChannelSetup();
                sensorSetup.Channel[1].PhysicalSensor = new sDeviceAddress();
                sensorSetup.Channel[1].PhysicalSensor.Address = 0;

                if ( sensorType == SensorConstants.SensorWireless ||
                    sensorType == SensorConstants.SensorWirelessNoWater)
                {
                    sensorSetup.Channel[1].PhysicalSensor.Type = eClassIdentity.CLASS_PHYSICAL_DOVNET_SENSOR;

                    if (int.TryParse(dbSensor.Serial, out int serial))
                    {
                        sensorSetup.Channel[1].PhysicalSensor.Address = (uint)serial;
                    }
                }
                else 
                if( sensorType == SensorConstants.SensorWiredNonDiscriminating ||
                    sensorType == SensorConstants.SensorWiredDiscriminating)
                {
                    sensorSetup.Channel[1].PhysicalSensor.Type = eClassIdentity.CLASS_PHYSICAL_INPUT;

                    long inputOffset = (dbSensor.Internal == true ? SensorConstants.SensorInputInternalPosition : SensorConstants.SensorInputExternalPosition) - 1;
                    sensorSetup.Channel[1].PhysicalSensor.Address = (uint)(dbSensor.ChannelBPosition.GetValueOrDefault() + inputOffset);                    
                }
                else
                {
                    sensorSetup.Channel[1].PhysicalSensor.Type = eClassIdentity.CLASS_PHYSICAL_PNET_SENSOR;

                    if (int.TryParse(dbSensor.Serial, out int serial))
                    {
                        sensorSetup.Channel[1].PhysicalSensor.Address = (uint)serial;
                    }
                }

                sensorSetup.Channel[1].Description = dbSensor.SensorDescription;

                sensorSetup.Channel[1].NormalClosed = dbSensor.ChannelBNormallyClosed;
            }

            return sensorSetup;
        }
    }
}
