/*
 * One delivery record: status, record type and number, group, and start and end times. It carries
 * start and end volume, net volume, weight and water with weighted temperatures, and the delivered
 * totals. It also holds bookstock and density values for calculation, plus per-tank detail in
 * Tank. The timers are created with the object, but Tank starts null and must be assigned before
 * it is indexed.
 */
namespace Valdelio.AtgNotification;

public class sTankDelivery
{
    public eDeliveryStatus Status { get; set; }
    public eDeliveryRecordType RecordType { get; set; }
    public uint RecordNumber { get; set; }
    public uint GroupId { get; set; }
    public sTimerCounter StartTimeDate { get; set; } = new sTimerCounter();
    public sTimerCounter EndTimeDate { get; set; } = new sTimerCounter();
    public double StartProductVolume { get; set; }
    public double StartNetProductVolume { get; set; }
    public double StartProductWeight { get; set; }
    public double StartWaterVolume { get; set; }
    public double WeightedStartAverageTemperature { get; set; }
    public double EndProductVolume { get; set; }
    public double EndNetProductVolume { get; set; }
    public double EndProductWeight { get; set; }
    public double EndWaterVolume { get; set; }
    public double WeightedEndAverageTemperature { get; set; }
    public double ProductVolume { get; set; }
    public double WeightedAverageTemperature { get; set; }
    public double NetProductVolume { get; set; }
    public double ProductWeight { get; set; }
    /// <summary>
    /// The bookstock fields mirror those of sDeliveryTankBookstock, which holds them per tank
    /// together with a start user time.
    /// </summary>
    public double Bookstock { get; set; }
    /// <summary>
    /// Each sTankDeliveryData entry carries its own TankId.
    /// </summary>
    public sTankDeliveryData[] Tank { get; set; } = null!;
    public double DeliveryProductDensityForCalculation { get; set; }
    public double DeliveryProductBaseDensityForCalculation { get; set; }
    public double PumpSalesCompensated { get; set; }
    public double BookstockTemperature { get; set; }
    public double BookstockNetVolume { get; set; }
    public double BookstockDensity { get; set; }
    public double BookstockDensityTemperature { get; set; }
}
