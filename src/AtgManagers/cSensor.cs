/*
 * Keeps one sensor's live data, its setup, alarm and relay setup, and its alarm object, plus two
 * flags marking work waiting to be sent. Synchronize swaps in all three setup parts at once and
 * raises ReadyToSendConfig.
 */
using Valdelio.AtgNotification;

namespace Valdelio.AtgManagers
{
    public class cSensor
    {
        /// <summary>
        /// A new sensor starts with SensorStatus set to 1 rather than the default.
        /// </summary>
        public sSensorLogicalData Data { get; set; } = new sSensorLogicalData() { SensorStatus = 1 };
        public sSensorSetupData Setup { get; set; } = new sSensorSetupData();
        public sSensorAlarmsSetup AlarmsSetup { get; set; } = new sSensorAlarmsSetup();
        public cSensorRelays RelaysSetup { get; set; } = new cSensorRelays();
        public long MeasuredOn { get; set; }
        public bool ReadyToSendConfig { get; set; }
        public bool ReadyToSendAlarmAcknowledge { get; set; }
        public cDeviceAlarm SensorAlarm { get; set; } = new cDeviceAlarm();

        public cSensor()
        {
        }

        /// <summary>
        /// The three arguments are stored as passed, with no null checks or merging.
        /// </summary>
        public void Synchronize(sSensorSetupData sensorSetup, sSensorAlarmsSetup alarmsSetup, cSensorRelays relaysSetup)
        {
            this.Setup = sensorSetup;
            this.AlarmsSetup = alarmsSetup;
            this.RelaysSetup = relaysSetup;
            this.ReadyToSendConfig = true;
        }
    }

}
