/*
 * Holds one product type record. Unlike PreSettingProductModel, it has an Id, an Enabled flag,
 * long fields and a ColorKey instead of a color string.
 */
namespace Valdelio.Models
{
    public class ProductTypeModel
    {
        public long Id { get; set; }
        public long Key { get; set; }
        public string Name { get; set; }
        public long GilbarcoCode { get; set; }
        public double CoeffComp { get; set; }
        public double BaseDensity { get; set; }
        public bool Enabled { get; set; }
        public long ColorKey { get; set; }
        public long ThermalAlgorithm { get; set; }
    }
}
