/*
 * Per-tank delivery readings taken at three points: start, unstable end and stable end. Each point
 * has product level, water level, average temperature and compensated pump sales, and density and
 * base density are kept for start and end. ReallyStartTimeDate starts null, unlike the timers in
 * sTankDelivery, so it must be assigned before it is read.
 */
namespace Valdelio.AtgNotification;

public class sTankDeliveryData
{
    public uint TankId { get; set; }
    public sTimerCounter ReallyStartTimeDate { get; set; } = null!;
    public double StartProductLevel { get; set; }
    public double StartWaterLevel { get; set; }
    public double StartAverageTemperature { get; set; }
    public double StartPumpSalesCompensated { get; set; }
    public double UnstableEndProductLevel { get; set; }
    public double UnstableEndWaterLevel { get; set; }
    public double UnstableEndAverageTemperature { get; set; }
    public double UnstableEndPumpSalesCompensated { get; set; }
    public double StableEndProductLevel { get; set; }
    public double StableEndWaterLevel { get; set; }
    public double StableEndAverageTemperature { get; set; }
    public double StableEndPumpSalesCompensated { get; set; }
    public double StartProductDensityForCalculation { get; set; }
    public double StartProductBaseDensityForCalculation { get; set; }
    public double EndProductDensityForCalculation { get; set; }
    public double EndProductBaseDensityForCalculation { get; set; }
}
