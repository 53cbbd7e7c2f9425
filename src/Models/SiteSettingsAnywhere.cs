/*
 * Defines the JSON messages exchanged with the Anywhere service. Every message derives from
 * HeaderAnywhere, which carries the device id, timestamp text and message type, and adds a
 * "payload" property. Inventory, delivery, tank alarm and tank setup payloads wrap their records
 * in a list named "tanks", while site settings and pairing payloads are single objects. Site
 * settings bundle the software and data structure versions, site name and headers, unit setup, and
 * the tank and sensor numbers whose setup must be uploaded.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Valdelio.Services;
using System.Text.Json;

namespace Valdelio.Models
{
    /// <summary>
    /// Unit and locale settings sent inside site settings; only TemperatureUnit starts at a
    /// non-default value, 1.
    /// </summary>
    public class SetupDataAnywhere
    {
        public string TimeZone { get; set; }
        public double ReferenceTemperature { get; set; }
        public string DateFormat { get; set; }
        public long Language { get; set; }
        public long LevelUnit { get; set; }
        public long TemperatureUnit { get; set; } = 1;
        public string LevelUnitLabel { get; set; }
        public long VolumeUnit { get; set; }
        public string VolumeUnitLabel { get; set; }
        public long Temperature { get; set; }
        public string TemperatureUnitLabel { get; set; }
        public string LeakUnitLabel { get; set; }
        public string WeightUnitLabel { get; set; }
    }

    /// <summary>
    /// Properties without JsonPropertyName, such as SoftwareVersion, DataStructureVersion and
    /// SetupData, take whatever names the serializer's options produce.
    /// </summary>
    public class SiteSettingsAnywhere
    {
        // Version of the software that generated the data
        public string SoftwareVersion { get; set; }

        // The version of the data structure, starts in 2 on Anywhere first release
        public long DataStructureVersion { get; set; } = 3;

        // Site identification
        [JsonPropertyName("name")] 
        public string SiteName { get; set; }

        [JsonPropertyName("header1")] 
        public string Header1 { get; set; }
        [JsonPropertyName("header2")]
        public string Header2 { get; set; }
        [JsonPropertyName("header3")]
        public string Header3 { get; set; }

        [JsonPropertyName("maglinkType")]
        public long MaglinkType { get; set; }

        // Setup data
        public SetupDataAnywhere SetupData { get; set; } = new SetupDataAnywhere();

        // The list of tanks setup that must be uploaded
        [JsonPropertyName("tanks")]
        public List<long> Tanks { get; set; } = new List<long>();

        // The list of pseudo tanks setup that must be uploaded
        [JsonPropertyName("sensors")]
        public List<long> Sensors { get; set; } = new List<long>();
    }

    /// <summary>
    /// Pairing payload: device id, token, expiration and site name, all kept as strings, including
    /// the expiration.
    /// </summary>
    public class PairingAnywhere
    {
        [JsonPropertyName("deviceId")]
        public string DeviceId { get; set; }

        [JsonPropertyName("token")]
        public string Token { get; set; }

        [JsonPropertyName("expiration")]
        public string Expiration { get; set; }

        [JsonPropertyName("siteName")]
        public string SiteName { get; set; }
    }

    public class HeaderAnywhere
    {
        [JsonPropertyName("deviceId")] 
        public string DeviceId { get; set; }

        /// <summary>
        /// The timestamp is sent as text, not as a number, in whatever format the caller fills in.
        /// </summary>
        [JsonPropertyName("timestamp")] 
        public string Time { get; set; }


        [JsonPropertyName("messageType")]
        public string MessageType { get; set; }
    }

    /// <summary>
    /// Each list wrapper makes the payload serialize as an object holding a "tanks" array rather
    /// than as a bare array.
    /// </summary>
    public class MessageInventoryDataListAnywhere
    {
        [JsonPropertyName("tanks")]
        public List<InventoryModelAnywhere> InventoryList { get; set; } = new List<InventoryModelAnywhere>();
    }

    public class MessageInventoryAnywhere : HeaderAnywhere
    {
        [JsonPropertyName("payload")]
        public MessageInventoryDataListAnywhere Data { get; set; } = new MessageInventoryDataListAnywhere();
    }

    public class MessageDeliveryDataListAnywhere
    {
        [JsonPropertyName("tanks")]
        public List<DeliveryModelAnywhere> DeliveryList { get; set; } = new List<DeliveryModelAnywhere>();
    }

    public class MessageDeliveryAnywhere : HeaderAnywhere
    {
        [JsonPropertyName("payload")]
        public MessageDeliveryDataListAnywhere Data { get; set; } = new MessageDeliveryDataListAnywhere();
    }

    public class MessageTankAlarmDataListAnywhere
    {
        [JsonPropertyName("tanks")]
        public List<TankAlarmModelAnywhere> AlarmList { get; set; } = new List<TankAlarmModelAnywhere>();
    }

    public class MessageTankAlarmAnywhere : HeaderAnywhere
    {
        [JsonPropertyName("payload")]
        public MessageTankAlarmDataListAnywhere Data { get; set; } = new MessageTankAlarmDataListAnywhere();
    }

    /// <summary>
    /// Unlike the list messages, its payload is the settings object itself.
    /// </summary>
    public class MessageSiteSettingsAnywhere : HeaderAnywhere
    {
        [JsonPropertyName("payload")]
        public SiteSettingsAnywhere Settings { get; set; } = new SiteSettingsAnywhere();
    }

    public class MessageTankSetupDataListAnywhere
    {
        [JsonPropertyName("tanks")]
        public List<TankSetupModelAnywhere> TankSetupList { get; set; } = new List<TankSetupModelAnywhere>();
    }

    public class MessageTankSetupAnywhere : HeaderAnywhere
    {
        [JsonPropertyName("payload")]
        public MessageTankSetupDataListAnywhere Data { get; set; } = new MessageTankSetupDataListAnywhere();
    }

    public class MessagePairingAnywhere : HeaderAnywhere
    {
        /// <summary>
        /// Not initialized, so it stays null until set, whereas the other messages' payloads start
        /// as empty objects.
        /// </summary>
        [JsonPropertyName("payload")]
        public PairingAnywhere Pairing { get; set; }
    }

    /// <summary>
    /// Reports the Anywhere link status code and the time of the last communication.
    /// </summary>
    public class AnywhereStatusModel
    {
        public long Status { get; set; }
        public long LastCommunicationTime { get; set; }
    }
}
