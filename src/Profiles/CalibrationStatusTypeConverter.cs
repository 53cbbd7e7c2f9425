/*
 * Copies an sLineCalibrationStatus into an LldCalibrationStatusModel field by field with no
 * scaling, renaming Id to LldNumber and CalibratedBeta to LineCalibratedBeta.
 */
using AutoMapper;
using Valdelio.AtgNotification;
using Valdelio.Models;

namespace Valdelio.Profiles {
    public class CalibrationStatusTypeConverter : ITypeConverter<sLineCalibrationStatus, LldCalibrationStatusModel> {
        public LldCalibrationStatusModel Convert(sLineCalibrationStatus status, LldCalibrationStatusModel lld, ResolutionContext context) {
            // A destination passed in by the mapper is filled in place; only a null one is
            // replaced.
            if (lld == null) {
                lld = new LldCalibrationStatusModel();
            }

            lld.LldNumber = status.Id;
            lld.CurrentCycle = status.CurrentCycle;
            lld.Cycles = status.Cycles;
            lld.State = status.State;
            lld.LineCalibratedBeta = status.CalibratedBeta;

            return lld;
        }
    }
}
