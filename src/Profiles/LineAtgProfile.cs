/*
 * Registers one custom AutoMapper converter for each source and destination pair used for lines,
 * so each pair is converted entirely by its converter's Convert method rather than by member-name
 * matching. Each converter instance is created once, when the profile is built, and is reused by
 * every mapping of that pair. One database row type, Llds, feeds four targets, and
 * sLineLogicalData feeds both a measurement and a pressure sequence.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.AtgNotification;
using Valdelio.AtgManagers;
using System.Diagnostics.CodeAnalysis;
using Valdelio.Models;

namespace Valdelio.Profiles
{
    [ExcludeFromCodeCoverage]
    public class LineAtgProfile: Profile
    {
        public LineAtgProfile()
        {
            CreateMap<sLineLogicalData, LldMeasurementModel>()
                .ConvertUsing(new LineDataTypeConverter());
            CreateMap<sLineLogicalData, List<LldPressureReadingModel>>()
               .ConvertUsing(new LineSequenceTypeConverter());
            CreateMap<Llds, sLineSetupData>()
               .ConvertUsing(new LineSetupDataTypeConverter());

            CreateMap<sLineCalibrationStatus, LldCalibrationStatusModel>()
                .ConvertUsing(new CalibrationStatusTypeConverter());

            CreateMap<sLldTestLeakStatus, LldTestLeakStatusModel>()
                .ConvertUsing(new TestLeakStatusTypeConverter());

            CreateMap<sLldTestLeakResult, LldLeakageModel>()
                .ConvertUsing(new LldLeakageDataTypeConverter());
            
            CreateMap<Llds, sLineAlarmsSetup>()
                .ConvertUsing(new LineAlarmsSetupTypeConverter());
            CreateMap<Llds, cLldRelays>()
                .ConvertUsing(new LineRelaysTypeConverter());
            CreateMap<Llds, cLldShutdowns>()
                .ConvertUsing(new LineShutdownsTypeConverter());
        }
    }
}
