/*
 * Registers conversions between ATG sensor structures, the Sensors entity and report models. Every
 * pair is handled entirely by a custom type converter instead of per-member rules.
 */
using Valdelio.AtgManagers;
using Valdelio.AtgNotification;
using Valdelio.Dbsch;
using Valdelio.Models;
using AutoMapper;

namespace Valdelio.Profiles
{
    public class SensorAtgProfile : Profile
    {
        public SensorAtgProfile()
        {
            // Each converter is built once when the profile is constructed, and that instance
            // serves every conversion of its type pair.
            CreateMap<sSensorLogicalData, SensorMeasurementModel>()
                .ConvertUsing(new SensorDataTypeConverter());

            CreateMap<Sensors, sSensorSetupData>()
                .ConvertUsing(new SensorSetupDataTypeConverter());

            CreateMap<Sensors, sSensorAlarmsSetup>()
              .ConvertUsing(new SensorAlarmsSetupTypeConverter());

            CreateMap<Sensors, cSensorRelays>()
                .ConvertUsing(new SensorRelaysTypeConverter());

            CreateMap<SensorStatusModel, SensorEodReportDetailModel>()
               .ConvertUsing(new SensorEodReportTypeConverter());
        }
    }
}
