/*
 * Copies one live sensor reading from the notification layer into a SensorMeasurementModel. An
 * existing model keeps its status flags, and only the no-link flag is updated from the reported
 * status bits.
 */
using AutoMapper;
using Valdelio.AtgNotification;
using Valdelio.Models;
using System;

namespace Valdelio.Profiles
{
    public class SensorDataTypeConverter: ITypeConverter<sSensorLogicalData, SensorMeasurementModel>
    {
        public SensorMeasurementModel Convert(sSensorLogicalData sensorData, SensorMeasurementModel sensor, ResolutionContext context)
        {
            if(sensor == null)
            {
                sensor = new SensorMeasurementModel();
                sensor.SensorStatusEx = SensorConstants.SensorStatusOK;
            }

            sensor.SensorNumber = sensorData.Id;
            sensor.SensorValue = sensorData.Value;

            // Status is kept as flags, and only the no-link bit is set or cleared here. Other bits
            // already set on an existing model therefore survive repeated conversions.
            if((sensorData.SensorStatus & AtgConstant.SENSOR_S_DOWN) > 0)
            {
                sensor.SensorStatusEx |= DeviceConstants.DeviceStatusNoLink;
            }
            else
            {
                sensor.SensorStatusEx &= ~DeviceConstants.DeviceStatusNoLink;
            }

            sensor.AtgSensorStatus = sensorData.SensorStatus;

            // A null Reading array gives zero channels and an empty array. Only the first two
            // readings are copied, and their Ids are numbered from 1.
            long channels = sensorData.Reading != null ? sensorData.Reading.Length : 0;
            sensor.SensorLogicalChannel = channels;
            sensor.ReadingChannels = new SensorChannelReading[channels];

            if (channels > 0)
            {
                sensor.ReadingChannels[0] = new SensorChannelReading();
                sensor.ReadingChannels[0].Id = 1;
                sensor.ReadingChannels[0].Status = sensorData.Reading[0].Status;
                sensor.ReadingChannels[0].Value = sensorData.Reading[0].Value;
            }
            
            if(channels > 1)
            {
                sensor.ReadingChannels[1] = new SensorChannelReading();
                sensor.ReadingChannels[1].Id = 2;
                sensor.ReadingChannels[1].Status = sensorData.Reading[1].Status;
                sensor.ReadingChannels[1].Value = sensorData.Reading[1].Value;
            }
            
            return sensor;
        }
    }
}
