/*
 * Progress of an LLD calibration: the current cycle out of Cycles, a numeric state and the
 * resulting calibrated beta.
 */
namespace Valdelio.Models;

public class LldCalibrationStatusModel
{
    public long LldNumber { get; set; }
    public long CurrentCycle { get; set; }
    public long Cycles { get; set; }
    public long State { get; set; }
    public double LineCalibratedBeta { get; set; }
}
