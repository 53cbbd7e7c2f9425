/*
 * Settings for calibrating one LLD: line number, leak generator value, cycle count and whether to
 * start at once.
 */
namespace Valdelio.Models;

public class LldCalibrationConfiguration
{
    public long LldNumber { get; set; }
    public double LeakGenerator { get; set; }
    public int Cycles { get; set; }
    public bool StartImmediately { get; set; }
}
