/*
 * Bookstock values for one tank at a delivery start user time: volume, temperature, density with
 * its temperature, and net volume.
 */
namespace Valdelio.AtgNotification;

public class sDeliveryTankBookstock
{
    public uint TankId { get; set; }
    public long DeliveryStartUserTime { get; set; }
    public double Bookstock { get; set; }
    public double BookstockTemperature { get; set; }
    public double BookstockDensity { get; set; }
    public double BookstockDensityTemperature { get; set; }
    public double BookstockNet { get; set; }
}
