/*
 * Models tank deliveries. DeliveryDataModel holds the measured start and end readings, the
 * computed delivery volume, density and weight, and the book stock figures. DeliveryModel adds the
 * tank, the times and the readings taken before the delivery. DeliveryEventDetailModel reuses the
 * same data with readable times and a tank list, while DeliveryEventModel is the lighter calendar
 * entry. Several JsonPropertyName attributes give properties JSON names that differ from their
 * own, so renaming a property changes the wire format only where no attribute is present.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Valdelio.Models
{
    public class DeliveryDataModel
    {
        public double InitialProductLevel { get; set; }
        public double InitialProductVolume { get; set; }
        public double InitialProductVolumeComp { get; set; }
        public double InitialWaterLevel { get; set; }
        public double InitialWaterVolume { get; set; }
        /// <summary>
        /// Exposed in JSON as initialProductTemperature; the final temperature below is renamed the
        /// same way.
        /// </summary>
        [JsonPropertyName("initialProductTemperature")]
        public double InitialTemperature { get; set; }
        public long InitialTankStatus { get; set; }
        public double FinalProductLevel { get; set; }
        public double FinalProductVolume { get; set; }
        public double FinalProductVolumeComp { get; set; }
        public double FinalWaterLevel { get; set; }
        public double FinalWaterVolume { get; set; }
        [JsonPropertyName("finalProductTemperature")]
        public double FinalTemperature { get; set; }
        public long FinalTankStatus { get; set; }
        public double FinalDeliveredVolume { get; set; }
        public bool Aborted { get; set; }

        public string? State { get; set; }
        public double DeliveryVolume { get; set; }
        /// <summary>
        /// The net volume travels in JSON as deliveryVolumeComp.
        /// </summary>
        [JsonPropertyName("deliveryVolumeComp")]
        public double DeliveryNetVolume { get; set; }
        public double DeliveryDensity { get; set; }
        public double DeliveryWeight { get; set; }
        public double DeliveryTemperature { get; set; }
        public double PumpSalesCompensated { get; set; }
        public double BookstockVolume { get; set; }
        public double BookstockTemperature { get; set; }
        public double BookstockVolumeComp { get; set; }
        public double BookstockDensity { get; set; }
        public double BookstockDensityTemp { get; set; }
    }
    public class DeliveryModel : DeliveryDataModel
    {
        public long Id { get; set; }
        public long TankNumber { get; set; }
        public long InitialTime { get; set; }
        public long FinalTime { get; set; }
        public long PrevTime { get; set; }
        public double PrevProductLevel { get; set; }
        public double PrevProductVolume { get; set; }
        public double PrevProductVolumeComp { get; set; }
        public double PrevWaterLevel { get; set; }
        public double PrevWaterVolume { get; set; }
        public double PrevTemperature { get; set; }
    }

    public class DeliveryEventModel
    {
        [JsonPropertyName("deliveryId")]
        public long Id { get; set; }
        public long Timestamp { get; set; }
        public DateTime Time { get; set; }
        public string? TankName { get; set; }
        public string? GroupName { get; set; }
        [JsonPropertyName("product")]
        public string? ProductFamilyName { get; set; }

        // Specifc to delivery event overview
        public char Type { get; set; } = 'd'; // Type of the event Defaults to delivery
        public long Source { get; set; } = 3;  // When specifc tank trigerred the event
        /// <summary>
        /// Here the tank ID list is serialized as "id", while the event's own Id goes out as
        /// "deliveryId".
        /// </summary>
        [JsonPropertyName("id")]
        public List<long>? TankIds { get; set; } = new List<long>();
    }

    // Detail view of a delivery
    public class DeliveryEventDetailModel : DeliveryDataModel   // Aplicacion method adds fields
    {
        [JsonPropertyName("deliveryId")]
        public long Id { get; set; }
        public long TankGroup { get; set; }
        [JsonPropertyName("tankGroupName")]
        public string? GroupName { get; set; }
        /// <summary>
        /// Each time is kept both as a DateTime and as a raw long timestamp, and the two are set
        /// independently.
        /// </summary>
        public DateTime InitialTime { get; set; }
        public long InitialTimestamp { get; set; }
        public DateTime FinalTime { get; set; }
        public long FinalTimestamp { get; set; }
        /// <summary>
        /// In this detail view the tank list is named "tankNumber" in JSON, unlike "id" in
        /// DeliveryEventModel.
        /// </summary>
        [JsonPropertyName("tankNumber")]
        public List<long>? TankIds { get; set; } = new List<long>();
    }
}
