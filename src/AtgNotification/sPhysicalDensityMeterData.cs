/*
 * Two readings suffixed H and L, each with status, error count and level, plus the measured and
 * base density.
 */
namespace Valdelio.AtgNotification;

public class sPhysicalDensityMeterData
{
    public byte StatusH { get; set; }
    public byte ErrorCountH { get; set; }
    public double LevelH { get; set; }
    public byte StatusL { get; set; }
    public byte ErrorCountL { get; set; }
    public double LevelL { get; set; }
    public double Density { get; set; }
    public double BaseDensity { get; set; }
}
