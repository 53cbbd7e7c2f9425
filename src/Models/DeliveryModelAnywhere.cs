/*
 * Flat delivery record for the Anywhere upload, sent as a list item in
 * MessageDeliveryDataListAnywhere. Every property is pinned to an explicit camelCase JSON name, so
 * the message format holds whatever naming options the serializer uses. It mirrors the tank, time,
 * start and end readings of DeliveryModel but leaves out the computed delivery and book stock
 * figures.
 */
using System.Text.Json.Serialization;

namespace Valdelio.Models
{
    public class DeliveryModelAnywhere
    {
        [JsonPropertyName("tankNumber")]
        public long TankNumber { get; set; }

        [JsonPropertyName("initialTime")]
        public long InitialTime { get; set; }
        [JsonPropertyName("initialProductLevel")]
        public double InitialProductLevel { get; set; }
        [JsonPropertyName("initialProductVolume")]
        public double InitialProductVolume { get; set; }
        [JsonPropertyName("initialProductVolumeComp")]
        public double InitialProductVolumeComp { get; set; }
        [JsonPropertyName("initialWaterLevel")]
        public double InitialWaterLevel { get; set; }
        [JsonPropertyName("initialWaterVolume")]
        public double InitialWaterVolume { get; set; }
        /// <summary>
        /// Named initialTemperature here, whereas DeliveryDataModel emits the same reading as
        /// initialProductTemperature, so the two formats differ.
        /// </summary>
        [JsonPropertyName("initialTemperature")]
        public double InitialTemperature { get; set; }
        [JsonPropertyName("initialTankStatus")]
        public long InitialTankStatus { get; set; }

        [JsonPropertyName("finalTime")]
        public long FinalTime { get; set; }

        [JsonPropertyName("finalProductLevel")]
        public double FinalProductLevel { get; set; }
        [JsonPropertyName("finalProductVolume")]
        public double FinalProductVolume { get; set; }
        [JsonPropertyName("finalProductVolumeComp")]
        public double FinalProductVolumeComp { get; set; }
        [JsonPropertyName("finalWaterLevel")]
        public double FinalWaterLevel { get; set; }
        [JsonPropertyName("finalWaterVolume")]
        public double FinalWaterVolume { get; set; }
        /// <summary>
        /// Likewise finalTemperature here versus finalProductTemperature in DeliveryDataModel.
        /// </summary>
        [JsonPropertyName("finalTemperature")]
        public double FinalTemperature { get; set; }
        [JsonPropertyName("finalTankStatus")]
        public long FinalTankStatus { get; set; }
        [JsonPropertyName("finalDeliveredVolume")]
        public double FinalDeliveredVolume { get; set; }
        [JsonPropertyName("aborted")]
        public bool Aborted { get; set; }
    }
}
