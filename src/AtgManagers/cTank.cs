using Valdelio.AtgNotification;

namespace Valdelio.AtgManagers
{
    /// <summary>
    /// Live state of one tank: active setup, alarms, correction table, latest measurements and the
    /// pending request flags that drive messages to the probe.
    /// </summary>
    public class cTank
    {
        public long MeasuredOn { get; set; }            // walltime POSIX [ms]
        public bool ReadyToSendConfig { get; set; }     // event NEW_CONFIGURATION flag
        public int ReadyToSendLeakStart { get; set; }     // event to start leak detection with value - 1..7
        public bool ReadyToSendLeakStop { get; set; }     // event to stop leak detection
        public bool ReadyToSendAlarmAcknowledge { get; set; } // event to acknowledge alarm
        public int ReadyToSendCalibrationStart { get; set; }   // event to start volume to mass calibration with value - 1..4
        public bool ReadyToSendCalibrationStop { get; set; }   // event to stop calibration
        public bool ReadyToSendCalibrationRequest { get; set; }// request to send calibration status - CALIBRATION_STATUS
        // used to request single status, for example calibration status, but not tank data (level, volume, temperature)
        public bool ReadyToSendSldStatusRequest { get; set; }// request to send sld status - SLD_TEST_STATUS
        // used to request manifold broken, but not tank data (level, volume, temperature)
        public bool ReadyToSendManifBrokenRequest { get; set; }// request to send manifold broken - MANIFOLD_BROKEN_INFO
        // used to request Csld segment info
        public bool ReadyToSendCsldSegmentRequest { get; set; }// request to send csld segment temperatures - CSLD_SEGMENT_DATA
        // used to request Csld counters
        public bool ReadyToSendCsldCountersRequest { get; set; }// request to send csld counters - CSLD_COUNTERS
        // used for test vend detailed position exchange
        // request vend command with vol[l]: readyToTestVendPosRequest = true;  vendRequestVol = vol;
        // generate vend event whith threshold: readyToSendTestVendPosSet = true; testVendPos = 0.0 - 1.0;
        public bool ReadyToTestVendPosRequest { get; set; }// request to send test vend detailed position - TEST_VEND_POS_STATUS either one of:
        public bool ReadyToSendTestVendPosSet { get; set; }// generate test vend detailed position - TEST_VEND_POS_STATUS either one of:
        // request to send bookstock data - DELIVERY_TANK_BOOK
        public bool ReadyToSendBookstockPosRequest { get; set; }// request to send bookstock data detailed position - BOOKSTOCK_POS_STATUS either one of:
        // generate bookstock data to perform event DELIVERY_START or DELIVERY_END
        public bool ReadyToSendBookstockPosSet { get; set; }// generate bookstock data detailed position - BOOKSTOCK_POS_STATUS either one of:

        // request message RECIRCULATION_CYCLE_END
        public bool ReadyToSendRecirculationDataRequest { get; set; }

        /// <summary>
        /// True only for the internal densmeter types listed below; any other DensmeterType,
        /// including external ones, gives false.
        /// </summary>
        public bool IsDensityMeter()
        {
            if (Setup.ProbeSetup.DensmeterType == eProbeDensmeterType.PROBE_DENSMETER_PV_INTERNAL ||
                Setup.ProbeSetup.DensmeterType == eProbeDensmeterType.PROBE_DENSMETER_DMP_INTERNAL ||
                Setup.ProbeSetup.DensmeterType == eProbeDensmeterType.PROBE_DENSMETER_DMPOW_INTERNAL ||
                Setup.ProbeSetup.DensmeterType == eProbeDensmeterType.PROBE_DENSMETER_AND_AEF_PV_INTERNAL ||
                Setup.ProbeSetup.DensmeterType == eProbeDensmeterType.PROBE_DENSMETER_AND_AEF_DMP_INTERNAL ||
                Setup.ProbeSetup.DensmeterType == eProbeDensmeterType.PROBE_DENSMETER_AND_AEF_DMPOW_INTERNAL)
            {
                return true;
            }
            return false;
        }

        public cDeviceAlarm TankAlarm { get; set; } = new cDeviceAlarm();
        public sTankSetupData Setup { get; set; } = new sTankSetupData();    // active config
        public sTankAlarmsSetup AlarmsSetup { get; set; } = new sTankAlarmsSetup(); // active alarms config
        public sTankCorrectionTableSetup CorrTable { get; set; } = new sTankCorrectionTableSetup();// active corr table config
        public sTankLogicalData Data { get; set; } = new sTankLogicalData { Status = 1 };// current tank data
        public sSldTestLeakStatus SldTestStatus { get; set; } = new sSldTestLeakStatus { Status = eEventDataStatus.EVS_NONE }; 
        public sManifoldBrokenData ManifoldBroken { get; set; } = new sManifoldBrokenData { ValidManifold = false }; 
        // test vend data when requested
        public sTestVendPos TestVendPos { get; set; } = new sTestVendPos { Threshold = -0.1, VolumeEntered = -0.1 };
        // delivery tank bookstock - accesible in acquire history
        public sDeliveryTankBookstock BookstockPos { get; set; } = new sDeliveryTankBookstock { Bookstock = -0.1, BookstockNet = 0.0, DeliveryStartUserTime = -1 };

        // RECIRCULATION_CYCLE_END - stored value, only captured
        public sTankRecirculationData RecirculationData { get; set; } = new sTankRecirculationData { TankId = 0, CurrentCycleStartUserTime = 0, LastCycleStartUserTime = 0, LastCycleEndUserTime = 0 };

        private System.Diagnostics.Stopwatch inventoryTime = new System.Diagnostics.Stopwatch();
        private System.Diagnostics.Stopwatch calibrationTime = new System.Diagnostics.Stopwatch();

        /// <summary>
        /// Both timers start at construction, so the first inventory timeout comes 60 s after
        /// creation rather than immediately.
        /// </summary>
        public cTank()
        {
            inventoryTime.Start();
            calibrationTime.Start();
        }

        public bool InventoryTimeout()
        {
            // Fires at most once per 60 s window: the stopwatch restarts on each true result, so a
            // caller polling every second gets true roughly every 61 polls.
            if (inventoryTime.Elapsed.TotalSeconds > 60)
            {
                inventoryTime.Restart();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same once-per-window pattern as InventoryTimeout, with a 900 s window.
        /// </summary>
        public bool CalibrationTimeout()
        {
            if (Setup.UsePumpData)
            {
                // Only tanks with UsePumpData ever report a calibration timeout; for others the
                // stopwatch keeps running and is not restarted here.
                if (calibrationTime.Elapsed.TotalSeconds > 900)  // 900 seconds = 15 minutes
                {
                    calibrationTime.Restart();
                    return true;
                }
            }
            return false;
        }
        public void Synchronize(sTankSetupData tankSetup, sTankAlarmsSetup alarmsSetup, sTankCorrectionTableSetup corrTable)
        {
            Setup = tankSetup;
            AlarmsSetup = alarmsSetup;
            // The existing CorrTable object is kept and only its fields are replaced, so holders
            // of CorrTable see the new values.
            CorrTable.TankId = corrTable.TankId;
            // The correction table gets a fresh array with the same length as the incoming one, so
            // later changes to the caller's array do not reach the active table, while Setup and
            // AlarmsSetup keep the caller's references.
            CorrTable.Table = new sTankCorrectionTableData[corrTable.Table.GetLength(0)];
            corrTable.Table.CopyTo(CorrTable.Table, 0);

            // Set last, after all three configs are in place, so the new configuration is flagged
            // for sending only once it is complete.
            ReadyToSendConfig = true;
        }
    }
}
