/*
 * Carries tank reconciliation results in three shapes: hourly rows, daily rows and one summed
 * petroleum report over a date range. Each range model derives from ReconciliationRangeModel and
 * sets ReportType in its constructor: 0 for hourly, 1 for daily and 2 for petroleum. Code holding
 * the base type can use that value to tell which shape it has. JsonPropertyName attributes map C#
 * names to differently named JSON keys, such as Time to dateTime and GrossProductVolume to
 * productVolume.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Valdelio.Models
{
    /// <summary>
    /// One hour of a tank's reconciliation. Properties with attributes use the JSON names given
    /// there, while the others keep their own names.
    /// </summary>
    public class HourlyReconciliationModel
    {
        public long TankNumber { get; set; }
        [JsonPropertyName("dateTime")]
        public long Time { get; set; }
        public double ProductDensity { get; set; }
        [JsonPropertyName("productTemperature")]
        public double AverageTemperature { get; set; }
        public double WaterVolume { get; set; }
        [JsonPropertyName("productVolume")]
        public double GrossProductVolume { get; set; }
        [JsonPropertyName("productVolumeComp")]
        public double NetProductVolume { get; set; }
        [JsonPropertyName("saleVolume")]
        public double Sale { get; set; }
        [JsonPropertyName("saleCompensatedVolume")]
        public double SaleCompensated { get; set; }
        [JsonPropertyName("temperatureVarVolume")]
        public double TemperatureVariance { get; set; }
        [JsonPropertyName("evaporationVarVolume")]
        public double EvaporationVariance { get; set; }
        [JsonPropertyName("waterVarVolume")]
        public double WaterVariance { get; set; }
        [JsonPropertyName("deliveriesVarVolume")]
        public double DeliveriesVariance { get; set; }
        [JsonPropertyName("unaccountedVarVolume")]
        public double UnaccountedVariance { get; set; }
        /// <summary>
        /// Duration, EventFlag, ProductLevel and LossRateVolume have no attribute, so their JSON
        /// names follow the serializer's naming policy.
        /// </summary>
        public long Duration { get; set; }
        public long EventFlag { get; set; }
        public double ProductLevel { get; set; }
        public double LossRateVolume { get; set; }
    }

    /// <summary>
    /// One day of a tank's reconciliation. Opening values belong to OpenTime (JSON initialDate) and
    /// closing values to CloseTime (JSON finalDate).
    /// </summary>
    public class DailyReconciliationModel
    {
        public long TankNumber { get; set; }
        [JsonPropertyName("initialDate")]
        public long OpenTime { get; set; }
        [JsonPropertyName("openingStockVolume")]
        public double OpeningProductStock { get; set; }
        [JsonPropertyName("openingWaterStockVolume")]
        public double OpeningWaterStock { get; set; }
        /// <summary>
        /// Opening temperature and density have no attribute, so their JSON names follow the naming
        /// policy like the closing ones.
        /// </summary>
        public double OpeningProductTemperature { get; set; }
        public double OpeningProductDensity { get; set; }
        [JsonPropertyName("finalDate")]
        public long CloseTime { get; set; }
        [JsonPropertyName("closingStockVolume")]
        public double ClosingProductStock { get; set; }
        [JsonPropertyName("closingWaterStockVolume")]
        public double ClosingWaterStock { get; set; }
        public double ClosingProductTemperature { get; set; }
        public double ClosingProductDensity { get; set; }
        [JsonPropertyName("pumpSalesVolume")]
        public double Sale { get; set; }
        [JsonPropertyName("pumpSalesCompensatedVolume")]
        public double SaleCompensated { get; set; }
        [JsonPropertyName("tempVarVolume")]
        public double Temperature { get; set; }
        [JsonPropertyName("evapVarVolume")]
        public double Evaporation { get; set; }
        [JsonPropertyName("waterVarVolume")]
        public double Water { get; set; }
        [JsonPropertyName("deliveriesVolume")]
        public double Deliveries { get; set; }
        [JsonPropertyName("bookstockVolume")]
        public double Bookstock { get; set; }
        [JsonPropertyName("testVendVolume")]
        public double TestVend { get; set; }
        [JsonPropertyName("theftVolume")]
        public double Theft { get; set; }
        [JsonPropertyName("unaccountedVarVolume")]
        public double Unaccounted { get; set; }
        public long EventFlag { get; set; }

        /// <summary>
        /// These variance and percentage fields follow the serializer's naming policy, while the
        /// attributed fields above keep fixed JSON keys.
        /// </summary>
        public double AccountingVarVolume { get; set; }
        public double AccountingVarPerc { get; set; }
        public double DeliveriesVarVolume { get; set; }
        public double DeliveriesVarPerc { get; set; }
        public double TankDepletionVolume { get; set; }
        public double OperatingVarVolume { get; set; }
        public double OperatingVarPerc { get; set; }
        public double PumpCalibVolume { get; set; }
        public double UnaccountedVarPerc { get; set; }
    }

    public class ReconciliationRangeModel
    {
        public long TankId { get; set; }
        public long ReportType { get; set; }
    }

    public class ReconciliationHourlyRangeModel : ReconciliationRangeModel
    {
        /// <summary>
        /// Object initializers and deserialization run after this constructor, so a ReportType
        /// supplied in input replaces the 0.
        /// </summary>
        public ReconciliationHourlyRangeModel()
        {
            ReportType = 0;
        }

        /// <summary>
        /// InitialTime and FinalTime bound the hourly range, while the daily and petroleum models
        /// use InitialDate and FinalDate.
        /// </summary>
        public long InitialTime { get; set; }
        public long FinalTime { get; set; }
        public List<HourlyReconciliationModel> Reports { get; set; }
    }

    public class ReconciliationDailyRangeModel : ReconciliationRangeModel
    {
        public ReconciliationDailyRangeModel()
        {
            ReportType = 1;
        }

        public long InitialDate { get; set; }
        public long FinalDate { get; set; }
        public List<DailyReconciliationModel> Reports { get; set; }
    }

    /// <summary>
    /// Unlike the other two range models, this one holds no list. It holds a single set of totals
    /// for TankNumber between InitialDate and FinalDate, stored alongside a DaysNumber value.
    /// </summary>
    public class PetroleumReconciliationModel : ReconciliationRangeModel
    {
        public PetroleumReconciliationModel()
        {
            ReportType = 2;
        }

        public long InitialDate { get; set; }
        public long FinalDate { get; set; }
        public long DaysNumber { get; set; }
        public long TankNumber { get; set; }
        /// <summary>
        /// These totals share their JSON keys with DailyReconciliationModel, such as
        /// pumpSalesVolume and tempVarVolume, so daily rows and the summary use the same client
        /// field names.
        /// </summary>
        [JsonPropertyName("pumpSalesVolume")]
        public double Sale { get; set; }
        [JsonPropertyName("pumpSalesCompensatedVolume")]
        public double SaleCompensated { get; set; }
        [JsonPropertyName("tempVarVolume")]
        public double Temperature { get; set; }
        [JsonPropertyName("evapVarVolume")]
        public double Evaporation { get; set; }
        [JsonPropertyName("waterVarVolume")]
        public double Water { get; set; }
        [JsonPropertyName("deliveriesVolume")]
        public double Deliveries { get; set; }
        [JsonPropertyName("bookstockVolume")]
        public double Bookstock { get; set; }
        [JsonPropertyName("testVendVolume")]
        public double TestVend { get; set; }
        [JsonPropertyName("theftVolume")]
        public double Theft { get; set; }
        [JsonPropertyName("unaccountedVarVolume")]
        public double Unaccounted { get; set; }

        public double AccountingVarVolume { get; set; }
        public double AccountingVarPerc { get; set; }
        public double DeliveriesVarVolume { get; set; }
        public double DeliveriesVarPerc { get; set; }
        public double TankDepletionVolume { get; set; }
        public double OperatingVarVolume { get; set; }
        public double OperatingVarPerc { get; set; }
        public double PumpCalibVolume { get; set; }
        public double UnaccountedVarPerc { get; set; }
    }
}
