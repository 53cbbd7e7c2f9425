/*
 * Holds a tank's book stock: volume, compensated volume, temperature and density, with
 * temperatures and density starting at -100.0 until set; BookstockModel adds a delivery start
 * time.
 */
namespace Valdelio.Models
{
    public class BookstockPosModel
    {
        public long TankNumber { get; set; }
        // Product
        public double Volume { get; set; }
        public double VolumeComp { get; set; }
        public double Temperature { get; set; } = -100.0;       // Temperature of the product
        public double Density { get; set; } = -100.0;

        // Density @ temperature is informative only
        public double DensityTemperature { get; set; } = -100.0;
    }

    public class BookstockModel : BookstockPosModel
    {
        public long DeliveryStart { get; set; } = 0;
    }
}
