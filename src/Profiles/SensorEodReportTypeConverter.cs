/*
 * Copies identity, location, description and enabled state from a sensor status into an end-of-day
 * report row, as an AutoMapper type converter.
 */
using AutoMapper;
using Valdelio.Models;
using System;

namespace Valdelio.Profiles
{
    public class SensorEodReportTypeConverter: ITypeConverter<SensorStatusModel, SensorEodReportDetailModel>
    {
        public SensorEodReportDetailModel Convert(SensorStatusModel sensorData, SensorEodReportDetailModel sensorEod, ResolutionContext context)
        {
            if(sensorEod == null)
            {
                sensorEod = new SensorEodReportDetailModel();
                // Status is taken from the source only when a new row is made, so an existing
                // destination keeps its own SensorStatusEx.
                sensorEod.SensorStatusEx = sensorData.SensorStatusEx;
            }

            sensorEod.Id = sensorData.Id;
            sensorEod.LocationNumber = sensorData.LocationNumber;
            sensorEod.LocationType = sensorData.LocationType;
            sensorEod.SensorDescription = sensorData.SensorDescription;
            sensorEod.Enabled = sensorData.Enabled;

            return sensorEod;
        }
    }
}
