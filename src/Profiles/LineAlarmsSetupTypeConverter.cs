/*
 * Builds a line's alarm setup record from its database row, taking only the line number and a type
 * flag.
 */
using AutoMapper;
using Valdelio.AtgNotification;
using Valdelio.Dbsch;

namespace Valdelio.Profiles {
    public class LineAlarmsSetupTypeConverter : ITypeConverter<Llds, sLineAlarmsSetup> {
        public sLineAlarmsSetup Convert(Llds dbLld, sLineAlarmsSetup lineAlarms, ResolutionContext context) {
            if (lineAlarms == null) {
                lineAlarms = new sLineAlarmsSetup();
            }

            //LLD Info
            lineAlarms.LineId = (uint)dbLld.LldNumber!;
            // LldType is 1 when a positive IoSensorAddress is stored, else 0.
            lineAlarms.LldType = (uint)((dbLld.IoSensorAddress ?? 0) > 0 ? 1 : 0);

            return lineAlarms;
        }
    }
}
