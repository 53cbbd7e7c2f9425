using AutoMapper;
using Valdelio.Models;
using Valdelio.AtgNotification;

namespace Valdelio.Profiles {
    /// <summary>
    /// Converts a live line reading into the measurement model, keeping any status bits already
    /// present on a reused destination.
    /// </summary>
    public class LineDataTypeConverter : ITypeConverter<sLineLogicalData, LldMeasurementModel> {
        public LldMeasurementModel Convert(sLineLogicalData lineData, LldMeasurementModel lld, ResolutionContext context) {
            // destination
            if (lld == null) {
                lld = new LldMeasurementModel();
                // LineStatusOK is set only on a new model; a reused model keeps its bits and only
                // the NoLink bit is updated below.
                lld.LineStatusEx = LldConstants.LineStatusOK;
            }

            lld.LineNumber = lineData.Id;
            lld.AtgLineStatus = lineData.Status;            
            // The comm alarm bit turns NoLink on, and its absence clears NoLink, so the bit always
            // follows the latest reading.
            if ((lld.AtgLineStatus & AtgConstant.LINE_S_DOWN) != 0) {
                lld.LineStatusEx |= DeviceConstants.DeviceStatusNoLink;
            } else {
                lld.LineStatusEx &= ~DeviceConstants.DeviceStatusNoLink;
            }        
            
            lld.Pressure = lineData.Pressure.Value;

            lld.HookState = lineData.HookInputState;
            lld.StpState = (int)lineData.StpRelayState;

            // Constants::STP_RELAY_STATE_DISABLED     = 0
            // Constants::STP_RELAY_STATE_CLOSED       = 1
            // Constants::STP_RELAY_STATE_OPENED       = 2
            // STP_DISABLE - When LVP is set to ONLY_WHEN_PRESENT, this state is set when the output is opened by the user.
            // If LVP is set to LINE_ALL_THE_TIME, this does not set. Cannot distinguish STP_RELAY_STATE_CLOSED vs STP_RELAY_STATE_DISABLED when pressure < MinimumPressure after warmup time...
            lld.StpDisable = lineData.StpDisable;

            return lld;
        }
    }
}
