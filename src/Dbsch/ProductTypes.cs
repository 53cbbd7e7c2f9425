/*
 * Describes one product type with its key, name, compensation coefficient, base density, color,
 * thermal algorithm and group. It has no constructor, no timestamps and no JsonIgnore, so every
 * property is serialized.
 */
using System;

namespace Valdelio.Dbsch
{
    public class ProductTypes
    {
        public Int64 Id { get; set; }

        public Int64? Key { get; set; }
        public String? Name { get; set; }
        public Int64? GilbarcoCode { get; set; }
        public double? CoeffComp { get; set; }
        public double? BaseDensity { get; set; }
        public bool Enabled { get; set; }
        public Int64 ColorKey { get; set; }
        public Int64 ThermalAlgorithm { get; set; }
        public Int64 ProductGroup { get; set; }
    }
}
