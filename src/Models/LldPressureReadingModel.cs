namespace Valdelio.Models;

/// <summary>
/// One timestamped pressure sample of a test sequence.
/// </summary>
public class LldPressureReadingModel
{
    public long MeasuredOn { get; set; }
    /// <summary>
    /// in PSI
    /// </summary>
    public double Pressure { get; set; }
}
