/*
 * Holds the state kept for one line and its relay and shutdown setups. cLine bundles live pressure
 * data, setup, calibration and leak-test status with a set of ReadyToSend values, which
 * Synchronize and outside code set to mark pending work. cLldRelays turns each configured relay
 * into one model per trigger status so each event can be sent on its own.
 */
using System.Collections.Generic;
using Valdelio.AtgNotification;
using Valdelio.Models;

namespace Valdelio.AtgManagers
{
    public class cLine
    {
        /// <summary>
        /// A new line starts with Status 1 rather than the default 0.
        /// </summary>
        public sLineLogicalData Data { get; set; } = new sLineLogicalData() { Status = 1 };
        public cDeviceAlarm LineAlarm { get; set; } = new cDeviceAlarm();
        public sLineSetupData Setup { get; set; } = new sLineSetupData();
        public double RunningPressure { get; set; }
        public double DispensingPressure { get; set; }
        public LldCalibrationConfiguration CalibrationStart { get; set; }= new LldCalibrationConfiguration();
        public sLineCalibrationStatus CalibrationStatus { get; set; } = new sLineCalibrationStatus();
        public sLldTestLeakStatus TestLeakStatus { get; set; } = new sLldTestLeakStatus();
        public long StpActivationTime { get; set; }
        public long MeasuredOn { get; set; }

        public sLineAlarmsSetup AlarmsSetup { get; set; } = new sLineAlarmsSetup();
        public cLldRelays RelaysSetup { get; set; } = new cLldRelays();
        public cLldShutdowns LldShutdownsSetup { get; set; } = new cLldShutdowns();
        public cLine()
        {
            // Pressure, PressureSequence and an empty Samples array are created here so code
            // reading Data finds no null sample fields before the first measurement.
            Data.Pressure = new sLineSample();
            Data.PressureSequence = new cLineSensorData();
            Data.PressureSequence.Samples = new sLineSample[0];
            Setup.LineEnabled = true;
            CalibrationStatus.State = 0u;
            CalibrationStatus.CalibratedBeta = 0.0;
            TestLeakStatus.State = 0u;
            TestLeakStatus.Result = eLldTestLeakResult.LLDTR_TEST_UNKNOWN;
        }
        /// <summary>
        /// Replaces all four setup objects together and raises ReadyToSendConfig; nothing in this
        /// class clears that flag again.
        /// </summary>
        public void Synchronize(sLineSetupData lineSetup, sLineAlarmsSetup alarmsSetup, cLldRelays relaysSetup, cLldShutdowns lldShutdownsSetup) {
            Setup = lineSetup;
            AlarmsSetup = alarmsSetup;
            RelaysSetup = relaysSetup;
            LldShutdownsSetup = lldShutdownsSetup;
            ReadyToSendConfig = true;
        }
        public bool ReadyToSendConfig { get; set; }
        public bool ReadyToSendStpActivation { get; set; }
        public bool ReadyToSendStartCalibration { get; set; }
        public bool ReadyToSendStopCalibration { get; set; }
        /// <summary>
        /// Unlike the other ReadyToSend members this one is an int, not a bool.
        /// </summary>
        public int ReadyToSendLeakStart { get; set; }
        public bool ReadyToSendLeakStop { get; set; }
        public bool ReadyToSendAlarmAcknowledge { get; set; }

    }
    public class cLldRelays
    {
        public List<LldRelayModel> Relays { get; set; } = new List<LldRelayModel>();
        /// <summary>
        /// Copies each relay's settings once per entry from SingleTriggerStatusesEx, so a relay
        /// with three trigger statuses gives three models. Each copy has TriggerStatus set to that
        /// trigger's EventMask1 and TriggerStatusEx set to the whole trigger. An empty Relays list
        /// returns an empty list.
        /// </summary>
        public List<LldRelayModel> RelaysSingleEvent()
        {
            List<LldRelayModel> retVal = new List<LldRelayModel>();  
            foreach (var relay in Relays)
            { 
                var trigList = relay.SingleTriggerStatusesEx();
                foreach (var trig in trigList) {
                    LldRelayModel single = new LldRelayModel();
                    single.Id = relay.Id;
                    single.RelayNumber = relay.RelayNumber;
                    single.Location = relay.Location;
                    single.OffAtEventEnd = relay.OffAtEventEnd;
                    single.InvertPolarity = relay.InvertPolarity;
                    single.AutoResetTime = relay.AutoResetTime;
                    single.TriggerStatus = trig.EventMask1;
                    single.TriggerStatusEx = trig;
                    retVal.Add(single);
                    // Logs every expanded relay with all three event masks at Debug6 level.
                    Logger.Log( Logger.MIdUnknown, Logger.Level.Debug6,
                        $"cLldRelays::RelaysSingleEvent() send relay #:{relay.RelayNumber} id:{relay.Id} loc:{relay.Location} trig1:{trig.EventMask1} trig2:{trig.EventMask2} trig3:{trig.EventMask3}");
                }
            }
            return retVal;
        }
    }
    public class cLldShutdowns { 
        public List<LldShutdownModel> LldShutdowns { get; set; } = new List<LldShutdownModel>();
    }
}
