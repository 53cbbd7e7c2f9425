/*
 * Defines the JSON shape of a customer's preset configuration: a customer id, a daily-password
 * switch and a list of product definitions. JsonPropertyName binds each property to a snake_case
 * key, so System.Text.Json reads and writes these keys rather than the C# names.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Valdelio.Models
{
    public class PreSettingProductModel
    {
        /// <summary>
        /// Key, GilbarcoCode, ThermalAlgorithm and ProductGroup are int here, while
        /// ProductTypeModel holds the same kinds of values as long.
        /// </summary>
        [JsonPropertyName("key")]
        public int Key { get; set; }
        [JsonPropertyName("name")]
        public string Name { get; set; }
        [JsonPropertyName("gilbarco_code")]
        public int GilbarcoCode { get; set; }
        [JsonPropertyName("coeff_comp")]
        public double CoeffComp { get; set; }
        [JsonPropertyName("base_density")]
        public double BaseDensity { get; set; }
        [JsonPropertyName("thermal_algorithm")]
        public int ThermalAlgorithm { get; set; }
        [JsonPropertyName("product_group")]
        public int ProductGroup { get; set; }
        [JsonPropertyName("color")]
        public string Color { get; set; }
    }

    public class PreSettingModel
    {
        [JsonPropertyName("customerId")]
        public long CustomerId { get; set; }
        [JsonPropertyName("useDailyPasswords")]
        public bool UseDailyPasswords { get; set; }
        [JsonPropertyName("products")]
        public List<PreSettingProductModel> Products { get; set; }
    }
}
