using System.Collections.Generic;

namespace Valdelio.AtgNotification
{
    /// <summary>
    /// Group of tank setup
    /// </summary>
    public class sTankAlarmsSetup
    {
        /// <summary>
        /// 0. Tank index. 0 for tank ( Data field can be omitted )
        /// </summary>
        public uint TankId { get; set; }

        /// <summary>
        /// 1.  Group index. 0 for tank ( Data field can be omitted )
        /// </summary>
        public uint GroupId { get; set; }

        /// <summary>
        /// 2.  Low low product alarm level
        /// </summary>
        public double LowLowProduct { get; set; }

        /// <summary>
        /// 3.  Low product alarm level
        /// </summary>
        public double LowProduct { get; set; }

        /// <summary>
        /// 4.  High product alarm level
        /// </summary>
        public double HighProduct { get; set; }

        /// <summary>
        /// 5.  High high product alarm level
        /// </summary>
        public double HighHighProduct { get; set; }

        /// <summary>
        /// 6.  High water alarm level
        /// </summary>
        public double HighWater { get; set; }

        /// <summary>
        /// 7.  High high water alarm level
        /// </summary>
        public double HighHighWater { get; set; }

        /// <summary>
        /// 8.  Test vend tank Tolerance
        /// </summary>
        public double TestVendThreshold { get; set; }

        /// <summary>
        /// 9.  Tank Theft tolerance
        /// </summary>
        public double TheftThreshold { get; set; }

        /// <summary>
        /// 10. Daily Losses warning level
        /// </summary>
        public double LossesWarningThreshold { get; set; }

        /// <summary>
        /// 11. Daily Losses Alarm level
        /// </summary>
        public double LossesAlarmThreshold { get; set; }

        /// <summary>
        /// 12. Unaccounted Daily Alarm level
        /// </summary>
        public double UnaccountedDailyAlarmThreshold { get; set; }

        /// <summary>
        /// 13. Unexpected sale Alarm level
        /// </summary>
        public double UnexpectedSaleThreshold { get; set; }

        /// <summary>
        /// 14. True to enable tank level input
        /// </summary>
        public bool UsePumpData { get; set; }

        /// <summary>
        /// 15. Selected delivery algorithm ( 0:Off; 1:m/h; 2:m/h*; 3:d/h; 4:d/h*; 5:Pump;)
        /// </summary>
        public byte TankDeliveryAlgorithm { get; set; }

        /// <summary>
        /// 16. Low temperature level
        /// </summary>
        public double LowTemperature { get; set; } = -1000;

        /// <summary>
        /// 17. High temperature level
        /// </summary>
        public double HighTemperature { get; set; } = -1000;

        /// <summary>
        /// 18. Level hysteresis
        /// </summary>
        public double LevelHysteresis { get; set; } = 0.5;

        /// <summary>
        /// 19. Temperature hysteresis
        /// </summary>
        public double TemperatureHysteresis { get; set; } = 1;

        /// <summary>
        /// 20. Probe mapping
        /// </summary>
        public sProbeSetup ProbeSetup { get; set; } = new sProbeSetup();

        /// <summary>
        /// 21. High temperature Threshold
        /// </summary>
        public double HighTemperatureThreshold { get; set; } = -100;

        /// <summary>
        /// 22. Low temperature Threshold
        /// </summary>
        public double LowTemperatureThreshold { get; set; } = -100;
    }

    /// <summary>
    /// POS Protocol settings
    /// </summary>
    public class sPosProtocol
    {
        /// <summary>
        /// POS Port
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// POS Protocol (0: none, 1: BT cmd/resp protocol, 2: Dover cmd/resp protocol, 3: Prime-TLS cmd/resp protocol, 4: Wayne ADC cmd/resp protocol)
        /// </summary>
        public int Protocol { get; set; }

        /// <summary>
        /// ACR protocol flag
        /// </summary>
        public bool Acr { get; set; }

        /// <summary>
        /// Port configuration (speed, parity, etc) e.g. “9600,n,8,1”
        /// </summary>
        public string Configuration { get; set; } = string.Empty;

        /// <summary>
        /// UnitSet for GRC protocol (see eReportQuantityUnit)
        /// </summary>
        public int UnitSet { get; set; } = 4;

        /// <summary>
        /// 6 digit code for ACR authentication.
        /// </summary>
        public string SecurityCode { get; set; } = string.Empty;
    }

    /// <summary>
    /// Modbus Master protocol settings
    /// </summary>
    public class sModbusProtocol
    {
        /// <summary>
        /// modbus type (0: none, 1: RTU/RS422/485, 2: TCP/IP)
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// ID between 1..255
        /// </summary>
        public int ModbusId { get; set; } = 1;

        /// <summary>
        /// modbus RTU speed
        /// </summary>
        public int BaudRate { get; set; } = 9600;

        /// <summary>
        /// 1 or 2
        /// </summary>
        public int StopBit { get; set; } = 1;

        /// <summary>
        /// parity (N/O/E)
        /// </summary>
        public string Parity { get; set; } = "N";

        /// <summary>
        /// measuring units ( 0 - US, 1 - Metric, 2 - Canadian, 3 - Imperial, 4 - FARM )
        /// </summary>
        public int UnitSet { get; set; } = 4;
    }

    /// <summary>
    /// Maglink Controller parameters
    /// </summary>
    public class sValdelioControllerData
    {
        /// <summary>
        /// 0.  Software version
        /// </summary>
        public string SoftwareVersion { get; set; }

        /// <summary>
        /// 1.  Maglink Site name
        /// </summary>
        public string SiteName { get; set; }

        /// <summary>
        /// 2.  POS Overfill alarm
        /// </summary>
        public bool PosOverfillAlarm { get; set; }

        /// <summary>
        /// 3.  Receipt Header 1
        /// </summary>
        public string StationHeader1 { get; set; }

        /// <summary>
        /// 4.  Receipt Header 2
        /// </summary>
        public string StationHeader2 { get; set; }

        /// <summary>
        /// 5.  Receipt Header 3
        /// </summary>
        public string StationHeader3 { get; set; }

        /// <summary>
        /// 6.  SLD Offline Mode
        /// </summary>
        public bool SldOfflineMode { get; set; }

        /// <summary>
        /// 7.  Pnet LAN Port
        /// </summary>
        public uint PnetLanPort { get; set; }

        /// <summary>
        /// 8.  Maglink type (0: MagOne BASIC; 1: MagOne COMPLETE = default; 2: MagHub BASIC; 3: MagHub COMPLETE; 5: MagAlert) - legacy
        /// </summary>
        public uint MaglinkType { get; set; }

        /// <summary>
        /// 9.  Weights and Measures Lock flag (write 0 to disable the lock)
        /// </summary>
        public bool WeightsMeasuresLock { get; set; }

        /// <summary>
        /// 10. 10 digit serial number.
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// 11. Maglink features
        /// </summary>
        public uint Feature { get; set; }

        /// <summary>
        /// 12. Site status
        /// </summary>
        public bool SiteOpened { get; set; }

        /// <summary>
        /// 13. POS Protocols
        /// </summary>
        public sPosProtocol PosProtocolA { get; set; } = new sPosProtocol();

        /// <summary>
        /// 13. POS Protocols
        /// </summary>
        public sPosProtocol PosProtocolB { get; set; } = new sPosProtocol();

        /// <summary>
        /// 13. POS Protocols
        /// </summary>
        public sPosProtocol PosProtocolC { get; set; } = new sPosProtocol();

        /// <summary>
        /// 14. Modbus Master Protocol
        /// </summary>
        public sModbusProtocol ModbusProtocol { get; set; } = new sModbusProtocol();

        /// <summary>
        /// 15. Enable processing of all set device/tank/sensor commands
        /// </summary>
        public bool EnableSetCommands { get; set; } = true;

        /// <summary>
        /// 16. POS invalid data fill/pad character
        /// </summary>
        public byte InvalidDataFill { get; set; } = 63; // '?'
    }

    /// <summary>
    /// SensorEod report detail record description
    /// </summary>
    public class sSensorEodDetail
    {
        /// <summary>
        /// 0. Sensor ID
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// 1. Sensor status
        /// </summary>
        public long SensorStatus { get; set; }

        /// <summary>
        /// 2. Short name of a sensor e.g "UDC-1"
        /// </summary>
        public string SensorName { get; set; }

        /// <summary>
        /// 3. Sensor enabled flag 1 - Enabled, 0 - Disabled
        /// </summary>
        public bool SensorEnabled { get; set; }

        /// <summary>
        /// 4.  MT_TANK=1, MT_LINE=2, MT_COMMON=3 ONLY
        /// </summary>
        public long LocationType { get; set; }

        /// <summary>
        /// 5.  Could be TankNumber (MT_TANK), LineNumber (MT_LINE), DeviceNumber (MT_COMMON)
        /// </summary>
        public long LocationNumber { get; set; }
    }

    /// <summary>
    /// Global sensor status report (for all currently connected sensors) (after logging in)
    /// </summary>
    public class sSensorEodReport
    {
        /// <summary>
        /// 0.  SensorStatus        ; Sensor ID; Short name;    EN/DS;  LocationType;   LocationNumber
        /// </summary>
        public sSensorEodDetail[] SensorEod { get; set; }
    }

    /// <summary>
    /// A probe command request. The console echoes Token back so that a response can be matched to
    /// its request, so each outstanding command needs its own token. sTankProbeCmdData repeats
    /// Type, Address, Command and Token and adds the response, status and timing.
    /// </summary>
    public class sTankProbeCmdRequest
    {
        /// <summary>
        /// Probe command type
        /// </summary>
        public eTankProbeCmdType Type { get; set; }

        /// <summary>
        /// Address for which the event required
        /// </summary>
        public uint Address { get; set; }

        /// <summary>
        /// command (2, 3 or 4 characters)
        /// </summary>
        public string Command { get; set; }

        /// <summary>
        /// command token to match response with request
        /// </summary>
        public string Token { get; set; }
    }

    /// <summary>
    /// Tank probe command data
    /// </summary>
    public class sTankProbeCmdData
    {
        /// <summary>
        /// probe command type
        /// </summary>
        public eTankProbeCmdType Type;

        /// <summary>
        /// probe address
        /// </summary>
        public uint Address { get; set; }

        /// <summary>
        /// command string
        /// </summary>
        public string Command { get; set; }

        /// <summary>
        /// complete command string
        /// </summary>
        public string CompleteCommand { get; set; }

        /// <summary>
        /// command token
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// response
        /// </summary>
        public string Response { get; set; }

        /// <summary>
        /// complete probe command status
        /// </summary>
        public uint CompleteStatus { get; set; }

        /// <summary>
        /// creation time
        /// </summary>
        public sTimerCounter CreatedOn { get; set; } = new sTimerCounter();

        /// <summary>
        /// execution time
        /// </summary>
        public sTimerCounter ExecutedOn { get; set; } = new sTimerCounter();
    }

    /// <summary>
    /// Device relay setup
    /// </summary>
    public class sDeviceRelaySetup
    {
        /// <summary>
        /// 0.  1-12
        /// </summary>
        public uint RelayNumber { get; set; }

        /// <summary>
        /// 1.  CLS, OUT, LLD_STP_0..11, DEV_ER, DEV_TOUT
        /// </summary>
        public eEventId EventType { get; set; }

        /// <summary>
        /// 2.  Auto-reset timeout to switch back to the normal state.  0 - NONE
        /// </summary>
        public uint AutoResetTime { get; set; }

        /// <summary>
        /// 3.  true - Activated by XCL (external)
        /// </summary>
        public bool SilenceEnable { get; set; }

        /// <summary>
        /// 4.  NORMAL, INVERT
        /// </summary>
        public eOutputPolarity PolarityChange { get; set; }
    }

    /// <summary>
    /// Device relays setup
    /// </summary>
    public class sDeviceRelaysSetup
    {
        /// <summary>
        /// 0.  Device address
        /// </summary>
        public sDeviceAddress Device { get; set; }

        /// <summary>
        /// 1.  Array of the Device relays setup.
        /// </summary>
        public sDeviceRelaySetup[] Relays { get; set; }
    }

    /// <summary>
    /// Device LLD Shutdown input setup
    /// </summary>
    public class sDeviceLldShutdownSetup
    {
        /// <summary>
        /// 0.  Source device address
        /// </summary>
        public sDeviceAddress Device { get; set; }

        /// <summary>
        /// 1.  event type (support 1 event at a time)
        /// </summary>
        public eEventId EventType { get; set; }

        /// <summary>
        /// 2.  action type: NO_ACTION, IMMEDIATE_CUTOFF, ENABLE_RESTRICTIONS, PERIODIC_ACTIVATION
        /// </summary>
        public eLldShutdownAction ActionType { get; set; }

        /// <summary>
        /// 3.  delay time (in seconds) to shutdown (0 - immediately)
        /// </summary>
        public uint ActionDelay { get; set; }
    }

    /// <summary>
    /// Device LLDs Shutdown inputs setup
    /// </summary>
    public class sDeviceLldsShutdownSetup
    {
        /// <summary>
        /// 0.  LLD number for which to set the Shutdown inputs
        /// </summary>
        public uint LldNumber { get; set; }

        /// <summary>
        /// 1.  Array of the Device LLD Shutdown inputs setup.
        /// </summary>
        public sDeviceLldShutdownSetup[] TriggerSources { get; set; }
    }

    /// <summary>
    /// Product Label structure
    /// </summary>
    public class sProductLabel
    {
        /// <summary>
        /// 0.  label id
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        /// 1.  label data
        /// </summary>
        public string Data { get; set; }
    }

    /// <summary>
    /// Product Labels (for notification)
    /// </summary>
    public class sProductLabels
    {
        /// <summary>
        /// 0.  Configured product labels
        /// </summary>
        public sProductLabel[] Label { get; set; }
    }

    /// <summary>
    /// Device state change command data
    /// </summary>
    public class sChangeState
    {
        /// <summary>
        /// 0.  Device Address {1..12:0}
        /// </summary>
        public uint Address { get; set; }

        /// <summary>
        /// 1.  new Device Output state
        /// </summary>
        public eOutputState State { get; set; }
    }

    /// <summary>
    /// Hose Address structure
    /// </summary>
    public class sHoseAddress
    {
        /// <summary>
        /// 0.  POS ID
        /// </summary>
        public uint PosId { get; set; }

        /// <summary>
        /// 1.  Pump ID
        /// </summary>
        public uint PumpId { get; set; }

        /// <summary>
        /// 2.  Hose ID
        /// </summary>
        public uint HoseId { get; set; }
    }

    /// <summary>
    /// Sale Pump status for request GetSalePumpStatus
    /// </summary>
    public class sSalePumpStatus
    {
        /// <summary>
        /// 0.  Hose address
        /// </summary>
        public sHoseAddress Hose { get; set; }

        /// <summary>
        /// 1.  0 - down, 1 - running, 2 - suspended_running
        /// </summary>
        public uint PumpStatus { get; set; }

        /// <summary>
        /// 2.  0 - idle, 1 - calling, 2 - priced, 3 - dispensing, 4 - non_resettable_total, 5 - resettable_total
        /// </summary>
        public uint HoseStatus { get; set; }
    }

    /// <summary>
    /// Sale Pump Transaction (notification)
    /// </summary>
    public class sSalePumpTransaction
    {
        /// <summary>
        /// 0.  Hose address
        /// </summary>
        public sHoseAddress Hose { get; set; }

        /// <summary>
        /// 1.  Transaction Sequence Number
        /// </summary>
        public uint SequenceNumber { get; set; }

        /// <summary>
        /// 2.  Vend Volume on Primary Product
        /// </summary>
        public double VendVolume1 { get; set; }

        /// <summary>
        /// 3.  Vend Volume on Secondary Product
        /// </summary>
        public double VendVolume2 { get; set; }

        /// <summary>
        /// 4.  Current Primary Product Nonresettable Totalizer Reading
        /// </summary>
        public double Totalizer1 { get; set; }

        /// <summary>
        /// 5.  Current Secondary Product Nonresettable Totalizer Reading
        /// </summary>
        public double Totalizer2 { get; set; }

        /// <summary>
        /// 6.  Current Blend Ratio in Percents of Primary Product
        /// </summary>
        public double BlendPercent { get; set; }

        /// <summary>
        /// 7.  Max current non-resettable total reading (For Calibration)
        /// </summary>
        public double MaxTotal { get; set; }

        /// <summary>
        /// 8.  Maximum Usage Non-Resettable Total difference (updated once per 60.. call)
        /// </summary>
        public double MaxTotalDiff { get; set; }
    }

    /// <summary>
    /// Simple Scheduler Open/Close Setup
    /// </summary>
    public class sSimpleSchedulerOpenCloseSetup
    {
        /// <summary>
        /// 0.  Open Time in seconds from beginning of the day (0 - 86399 seconds)
        /// </summary>
        public long openTime { get; set; }

        /// <summary>
        /// 1.  Close Time in seconds from beginning of the day (0 - 86399 seconds)
        /// </summary>
        public long closeTime { get; set; }

        /// <summary>
        /// 2.  bit - State; day - 1/0 (01234560)
        /// </summary>
        public long daysOfWeek { get; set; }

        /// <summary>
        /// 3.  0 - SITE_CLOSE, 1 - SITE_OPEN, if changes on keyswitch then disable schedule
        /// </summary>
        public long siteOpen { get; set; }
    }

    /// <summary>
    /// Set Site Open/Closed (if changes on keyswitch then disable schedule)
    /// </summary>
    public class sOpenCloseSite
    {
        /// <summary>
        /// 0.  0 - SITE_CLOSE, 1 - SITE_OPEN
        /// </summary>
        public long siteOpen { get; set; }
    }

    /// <summary>
    /// Simple Scheduler Shift Setup
    /// </summary>
    public class sSimpleSchedulerShiftSetup
    {
        /// <summary>
        /// 0.  Shift Number (1 - 6); 0 - use zero as input argument to get Shift settings
        /// </summary>
        public uint ShiftNumber { get; set; }

        /// <summary>
        /// 1.  Shift time, seconds after beginning of the day; shift is disabled if zero
        /// </summary>
        public uint ShiftTime { get; set; }

        /// <summary>
        /// 2.  True if receipt should be printed at the end of this shift
        /// </summary>
        public bool ShiftPrintFl { get; set; }
    }

    /// <summary>
    /// Simple Scheduler Setup
    /// </summary>
    public class sSimpleSchedulerSetup
    {
        /// <summary>
        /// 0.  Scheduled data type (0 - None; 1 - Shifts, 2 - Daily report)
        /// </summary>
        public uint DataType { get; set; }

        /// <summary>
        /// 1.  Daily report/close time, seconds after beginning of the day; daily report is disabled if zero
        /// </summary>
        public long DailyTime { get; set; }
    }

    /// <summary>
    /// Shift Report Request
    /// </summary>
    public class sTankShiftDataReq
    {
        /// <summary>
        /// 0.  Tank ID
        /// </summary>
        public uint TankId { get; set; }

        /// <summary>
        /// 1.  Shift No, current one if 0
        /// </summary>
        public uint ShiftNo { get; set; }
    }

    /// <summary>
    /// Tank shift report data
    /// </summary>
    public class sTankShiftReport
    {
        /// <summary>
        /// 0.  Tank Index
        /// </summary>
        public uint TankId { get; set; }

        /// <summary>
        /// 1.  Group Index plus shift number in the highest bits
        /// </summary>
        public uint GroupId { get; set; }

        /// <summary>
        /// 2.  Shift Start Time/Date
        /// </summary>
        public sTimerCounter StartTimeDate { get; set; }

        /// <summary>
        /// 3.  Liquid Level at shift start moment
        /// </summary>
        public double StartProductLevel { get; set; }

        /// <summary>
        /// 4.  Water Level at Shift Start
        /// </summary>
        public double StartWaterLevel { get; set; }

        /// <summary>
        /// 5.  Average Liquid Density at shift start (0.0 - 2.0 g/cm3)
        /// </summary>
        public double StartProductDensityForCalculation { get; set; }

        /// <summary>
        /// 6.  Average Liquid Base Density (15deg) at shift start (0.0 - 2.0 g/cm3)
        /// </summary>
        public double StartProductBaseDensityForCalculation { get; set; }

        /// <summary>
        /// 7.  Gross Amount of Liquid (volume) in a tank at shift start moment
        /// </summary>
        public double StartProductVolume { get; set; }

        /// <summary>
        /// 8.  Net Amount of Liquid (volume) in a tank at shift start moment
        /// </summary>
        public double StartNetProductVolume { get; set; }

        /// <summary>
        /// 9.  Gross Amount of Liquid (weight) in a tank at shift start moment
        /// </summary>
        public double StartProductWeight { get; set; }

        /// <summary>
        /// 10. Amount of Water (volume) in a tank at shift start moment
        /// </summary>
        public double StartWaterVolume { get; set; }

        /// <summary>
        /// 11. Average Temperature of Liquid at shift start
        /// </summary>
        public double StartAverageTemperature { get; set; }

        /// <summary>
        /// 12. Tank Ullage at shift start moment
        /// </summary>
        public double StartUllage { get; set; }

        /// <summary>
        /// 13. "Shift End" Time/Date
        /// </summary>
        public sTimerCounter EndTimeDate { get; set; }

        /// <summary>
        /// 14. Liquid Level at shift end moment
        /// </summary>
        public double EndProductLevel { get; set; }

        /// <summary>
        /// 15. Water Level at shift end
        /// </summary>
        public double EndWaterLevel { get; set; }

        /// <summary>
        /// 16. Average Liquid Density at shift end (0.0 - 2.0 g/cm3)
        /// </summary>
        public double EndProductDensityForCalculation { get; set; }

        /// <summary>
        /// 17. Average Liquid Base Density (15deg) at shift end (0.0 - 2.0 g/cm3)
        /// </summary>
        public double EndProductBaseDensityForCalculation { get; set; }

        /// <summary>
        /// 18. Gross Amount of Liquid (volume) in a tank at shift end moment
        /// </summary>
        public double EndProductVolume { get; set; }

        /// <summary>
        /// 19. Net Amount of Liquid (volume) in a tank at shift end moment
        /// </summary>
        public double EndNetProductVolume { get; set; }

        /// <summary>
        /// 20. Gross Amount of Liquid (weight) in a tank at shift end moment
        /// </summary>
        public double EndProductWeight { get; set; }

        /// <summary>
        /// 21. Amount of Water (volume) in a tank at shift end moment
        /// </summary>
        public double EndWaterVolume { get; set; }

        /// <summary>
        /// 22. Average Temperature of Liquid at end of the shift
        /// </summary>
        public double EndAverageTemperature { get; set; }

        /// <summary>
        /// 23. Tank Ullage at shift end moment
        /// </summary>
        public double EndUllage { get; set; }

        /// <summary>
        /// 24. Gross Liquid Consumption Total (difference between start and end levels)
        /// </summary>
        public double ShiftProductVolume { get; set; }

        /// <summary>
        /// 25. Net Liquid Consumption Total (difference between start and end levels)
        /// </summary>
        public double ShiftNetProductVolume { get; set; }

        /// <summary>
        /// 26. Gross Liquid in the air (weight) consumption Total (difference between start and end levels)
        /// </summary>
        public double ShiftProductWeight { get; set; }

        /// <summary>
        /// 27. Water Consumption Total (difference between start and end levels)
        /// </summary>
        public double ShiftWaterVolume { get; set; }

        /// <summary>
        /// 28. Gross Consumption Total by delivery algorithm (difference between start and end levels)
        /// </summary>
        public double ShiftDeliveryProductVolume { get; set; }

        /// <summary>
        /// 29. Net Consumption Total by delivery algorithm (difference between start and end levels)
        /// </summary>
        public double ShiftDeliveryNetProductVolume { get; set; }

        /// <summary>
        /// 30. Gross Liquid in the air (weight) consumption Total by delivery algorithm (difference between start and end levels)
        /// </summary>
        public double ShiftDeliveryProductWeight { get; set; }
    }

    /// <summary>
    /// site hose setup for request SiteMapSetup
    /// </summary>
    public class sSiteHoseSetup
    {
        /// <summary>
        /// 0.  POS index (1-16)
        /// </summary>
        public long PosNumber { get; set; }

        /// <summary>
        /// 1.  Dispenser index (1-32)
        /// </summary>
        public long PumpNumber { get; set; }

        /// <summary>
        /// 2.  Hose index (1-4)
        /// </summary>
        public long HoseNumber { get; set; }

        /// <summary>
        /// 3.  Tank Number (1st)
        /// </summary>
        public long TankNumber1 { get; set; }

        /// <summary>
        /// 4.  Tank Number (2nd)
        /// </summary>
        public long TankNumber2 { get; set; }

        /// <summary>
        /// 5.  Dispenser Meter Offset (no blend) or Dispenser Meter Offset Gross Amount (1st)
        /// </summary>
        public double Offset1 { get; set; }

        /// <summary>
        /// 6.  Dispenser Meter Offset Gross Amount (2nd)
        /// </summary>
        public double Offset2 { get; set; }

        /// <summary>
        /// 7.  Blend Ratio Percentage
        /// </summary>
        public double BlendRatio { get; set; }

        /// <summary>
        /// 8.  If true - this pump is configured (“or” with configuration flag)
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// 9.  Pump number for Line Monitoring (Can be different from tank number)
        /// </summary>
        public long LineNumber1 { get; set; }

        /// <summary>
        /// 10. Pump number for Line Monitoring, second tank in blend (Can be different from tank number 2)
        /// </summary>
        public long LineNumber2 { get; set; }
    }

    /// <summary>
    /// site map setup for request SiteMapSetup
    /// </summary>
    public class sSiteMapSetup
    {
        /// <summary>
        /// 0.  1st Site Hose Index of 1st Pos (“-1”) (0 - if not available)
        /// </summary>
        public long DispenserIndexOffset { get; set; }

        /// <summary>
        /// 1.  1st Site Hose Index of 1st Dispenser/Pump of 1st Pos(“-1”) (0 - if not available)
        /// </summary>
        public long NozzleIndexOffset { get; set; }

        /// <summary>
        /// 2.  1st Site Hose Index of 2nd Pos (“-1”) (0 - if not available)
        /// </summary>
        public long DispenserIndexOffset2 { get; set; }

        /// <summary>
        /// 3.  1st Site Hose Index of 1st Dispenser/Pump of 1st Pos(“-1”)
        /// </summary>
        public long NozzleIndexOffset2 { get; set; }

        /// <summary>
        /// 4.  pos hose data structure
        /// </summary>
        public sSiteHoseSetup[] Hoses { get; set; }
    }

    /// <summary>
    /// tank calibration request
    /// </summary>
    public class sTankCalibrationRequest
    {
        /// <summary>
        /// 0.  Tank Index (tank number)
        /// </summary>
        public uint TankId { get; set; }

        /// <summary>
        /// 1.  TCAL_CLEAR(0), TCAL_LINEAR(1), TCAL_JAPAN(3), TCAL_BAT(4), TCAL_BRAZIL(5), TCAL_AVRG(6), TCAL_NEG_NIE(7)
        /// </summary>
        public uint RequestType { get; set; }
    }

    /// <summary>
    /// tank strapping table data
    /// </summary>
    public class sTankStrappingTableData
    {
        /// <summary>
        /// level
        /// </summary>
        public double Level { get; set; }

        /// <summary>
        /// volume
        /// </summary>
        public double Volume { get; set; }

        /// <summary>
        /// averarage
        /// </summary>
        public long AverageNumber { get; set; }
    }

    /// <summary>
    /// tank calibration result
    /// </summary>
    public class sTankCalibrationStrappingTable
    {
        /// <summary>
        /// 0.  Tank Index (tank number)
        /// </summary>
        public uint TankId { get; set; }

        /// <summary>
        /// 1.  Calibration Status, Cur Operation (TCAL_CLEAR..TCAL_NEG_NIE; TCAL_PENDING +1)
        /// </summary>
        public uint CalibrationStatus { get; set; }

        /// <summary>
        /// 2.  Number in Table (number of valid records)
        /// </summary>
        public uint NumberOfNodes { get; set; }

        /// <summary>
        /// 3.  Calibration Array (up to 50 nodes)
        /// </summary>
        public sTankStrappingTableData[] Table { get; set; }
    }

    /// <summary>
    /// Hourly Variance Reconciliation Event
    /// </summary>
    public class sHourlyVarianceReconciliation
    {
        /// <summary>
        /// 4.  Current state of reconciliation measurements: hOK - Complete; hSTART - Start; hEARLY - Early; hLOST - Lost; hMVR - Manual Volume Report; hMLR - Manual Leak Report;
        /// </summary>
        public eDeliveryStatus Status { get; set; }

        /// <summary>
        /// 5.  Record type: rt1hourly; rt1thmE - Early; rt1thmL - Late; rt1thmM - Manual; rt1thmT - Tlt
        /// </summary>
        public eHourlyRecordType RecordType { get; set; }

        /// <summary>
        /// 6.  record number
        /// </summary>
        public long RecordNumber { get; set; }

        /// <summary>
        /// 7.  tank id
        /// </summary>
        public long TankId { get; set; }

        /// <summary>
        /// 8.  group package id
        /// </summary>
        public long GroupId { get; set; }

        /// <summary>
        /// 13. time of hourly reconciliation
        /// </summary>
        public sTimerCounter Time { get; set; }

        /// <summary>
        /// 16. product base density (15C)
        /// </summary>
        public double ProductDensity { get; set; }

        /// <summary>
        /// 17. product average temperature
        /// </summary>
        public double AverageTemperature { get; set; }

        /// <summary>
        /// 18. water stock
        /// </summary>
        public double WaterVolume { get; set; }

        /// <summary>
        /// 19. product gross volume
        /// </summary>
        public double GrossProductVolume { get; set; }

        /// <summary>
        /// 20. product net volume
        /// </summary>
        public double NetProductVolume { get; set; }

        /// <summary>
        /// 21. sale net volume
        /// </summary>
        public double Sale { get; set; }

        /// <summary>
        /// 22. sale net compensated volume
        /// </summary>
        public double SaleCompensated { get; set; }

        /// <summary>
        /// 23. product temperature variance
        /// </summary>
        public double TemperatureVariance { get; set; }

        /// <summary>
        /// 24. product evaporation variance
        /// </summary>
        public double EvaporationVariance { get; set; }

        /// <summary>
        /// 25. unexpected water increase
        /// </summary>
        public double WaterVariance { get; set; }

        /// <summary>
        /// 26. product deliveries corrected variance
        /// </summary>
        public double DeliveriesVariance { get; set; }

        /// <summary>
        /// 27. product unaccounted variance (net)
        /// </summary>
        public double UnaccountedVariance { get; set; }

        /// <summary>
        /// 28. reconciliation duration
        /// </summary>
        public long Duration { get; set; }

        /// <summary>
        /// 29. event flag
        /// </summary>
        public long EventFlag { get; set; }

        /// <summary>
        /// product tank level
        /// </summary>
        public double ProductLevel { get; set; }
    }

    /// <summary>
    /// Periodic Variance Reconciliation Event
    /// </summary>
    public class sPeriodicVarianceReconciliation
    {
        /// <summary>
        /// 4.  Record type: rt1periodic; rt1prdE - Early; rt1prdL - Late; rt1prdM - Manual; rt1prdT - Tlt
        /// </summary>
        public eReconciliationRecordType RecordType { get; set; }

        /// <summary>
        /// 5.  Record number
        /// </summary>
        public long RecordNumber { get; set; }

        /// <summary>
        /// 6.  Tank ID
        /// </summary>
        public long TankId { get; set; }

        /// <summary>
        /// 7.  Group ID
        /// </summary>
        public long GroupId { get; set; }

        /// <summary>
        /// 15. Open Time
        /// </summary>
        public sTimerCounter OpenTime { get; set; }

        /// <summary>
        /// 16. Opening Product height
        /// </summary>
        public double OpeningProductStock { get; set; }

        /// <summary>
        /// 17. Opening Water height
        /// </summary>
        public double OpeningWaterStock { get; set; }

        /// <summary>
        /// 18. Opening Product Temperature (15 C)
        /// </summary>
        public double OpeningProductTemperature { get; set; }

        /// <summary>
        /// 19. Opening Product Density (15C density [kg/m3])
        /// </summary>
        public double OpeningProductDensity { get; set; }

        /// <summary>
        /// 20. Close Time
        /// </summary>
        public sTimerCounter CloseTime { get; set; }

        /// <summary>
        /// 21. Closing Product height
        /// </summary>
        public double ClosingProductStock { get; set; }

        /// <summary>
        /// 22. Closing Water height
        /// </summary>
        public double ClosingWaterStock { get; set; }

        /// <summary>
        /// 23. Closing Product Temperature (15 C)
        /// </summary>
        public double ClosingProductTemperature { get; set; }

        /// <summary>
        /// 24. Closing Product Density (15C density [kg/m3])
        /// </summary>
        public double ClosingProductDensity { get; set; }

        /// <summary>
        /// 25. Sale
        /// </summary>
        public double Sale { get; set; }

        /// <summary>
        /// 26. Sale Temperature Compensated
        /// </summary>
        public double SaleCompensated { get; set; }

        /// <summary>
        /// 27. Temperature
        /// </summary>
        public double Temperature { get; set; }

        /// <summary>
        /// 28. Evaporation
        /// </summary>
        public double Evaporation { get; set; }

        /// <summary>
        /// 29. Water
        /// </summary>
        public double Water { get; set; }

        /// <summary>
        /// 30. Deliveries
        /// </summary>
        public double Deliveries { get; set; }

        /// <summary>
        /// 31. Bookstock
        /// </summary>
        public double Bookstock { get; set; }

        /// <summary>
        /// 32. Test Vend Variance (Difference of two last tests, not “Vend”)
        /// </summary>
        public double TestVend { get; set; }

        /// <summary>
        /// 33. Theft Variance
        /// </summary>
        public double Theft { get; set; }

        /// <summary>
        /// 34. Unaccounted
        /// </summary>
        public double Unaccounted { get; set; }

        /// <summary>
        /// 35. Event flag
        /// </summary>
        public long EventFlag { get; set; }
    }

    /// <summary>
    /// Sensor channel setup
    /// </summary>
    public class sSensorChannelSetup
    {
        /// <summary>
        /// channel physical sensor address
        /// </summary>
        public sDeviceAddress PhysicalSensor { get; set; }

        /// <summary>
        /// channel description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// normal closed
        /// </summary>
        public bool NormalClosed { get; set; }
    }

    /// <summary>
    /// Sensor setup data
    /// </summary>
    public class sSensorSetupData
    {
        /// <summary>
        /// 0.  Sensor ID
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        /// 1.  Sensor name (ASCII) e.g “TANK-1”
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 2.  Sensor model (ASCII) e.g “SL260”
        /// </summary>
        public string Model { get; set; }

        /// <summary>
        /// 3.  Sensor association
        /// </summary>
        public sDeviceAddress Association { get; set; }

        /// <summary>
        /// 4.  Sensor type, see EDEVType_CH (BRD_SENSOR..BRD_SFP)
        /// </summary>
        public uint SensorType { get; set; }

        /// <summary>
        /// 5.  Sensor configured (True) or not (False)
        /// </summary>
        public bool SensorEnabled { get; set; }

        /// <summary>
        /// 6.  Array of configured Sensor Channels. Array always has 16 channels. Some can be disabled if not configured.
        /// </summary>
        public sSensorChannelSetup[] Channel { get; set; }

        /// <summary>
        /// 7.  Tank Compliance flag, ignored for non-tank sensors
        /// </summary>
        public bool Compliance { get; set; }
    }

    /// <summary>
    /// Group of sensor setup
    /// </summary>
    public class sSensorAlarmsSetup
    {
        /// <summary>
        /// 0.  Sensor ID
        /// </summary>
        public uint SensorId { get; set; }

        /// <summary>
        /// 1.  Sensor type (STNK, SWTR, THMP, LINE, etc)
        /// </summary>
        public eSensorType SensorType { get; set; }

        /// <summary>
        /// 2.  Shutdown threshold for THMP and LINE sensors, Overfill for STNK and SWTR
        /// </summary>
        public double Threshold1 { get; set; }

        /// <summary>
        /// 3.  Shutdown threshold for Chained THMP, Shutdown threshold for LINE_CH
        /// </summary>
        public double Threshold2 { get; set; }

        /// <summary>
        /// 4.  Shutdown threshold for Chained THMP
        /// </summary>
        public double Threshold3 { get; set; }

        /// <summary>
        /// 5.  Temperature Hysteresis
        /// </summary>
        public double Hysteresis { get; set; }
    }

    /// <summary>
    /// Line alarm setup
    /// </summary>
    public class sLineAlarmsSetup
    {
        /// <summary>
        /// LLD ID
        /// </summary>
        public uint LineId { get; set; }

        /// <summary>
        /// LLD type ( 0 - LD1000, 1 - LD7000, 2 - FE3000, 3 - FM1100, 4 – MC3000)
        /// </summary>
        public uint LldType { get; set; }
    }

    /// <summary>
    /// Sensor channel reading
    /// </summary>
    public class sSensorReading
    {
        /// <summary>
        /// reading status
        /// </summary>
        public uint Status { get; set; }

        /// <summary>
        /// reading value
        /// </summary>
        public double Value { get; set; }
    }

    /// <summary>
    /// Logical sensor data
    /// </summary>
    public class sSensorLogicalData
    {
        /// <summary>
        /// 0.  Sensor ID
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        /// 1.  reading status
        /// </summary>
        public uint SensorStatus { get; set; }

        /// <summary>
        /// 2.  Number of active (configured) reading
        /// </summary>
        public uint ChannelCnt { get; set; }

        /// <summary>
        /// 3.  Deprecated, not used! old API: Level: THMP - StCode 0.., STNK StCode 0..: w:cubic feet, 1..: cm; SWTR StCode 0: i:mm,Code 1: c:mc,Code 2: m3:liters
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// 4.  Array of sensor readings
        /// </summary>
        public sSensorReading[] Reading { get; set; }
    }

    /// <summary>
    /// PNET module address
    /// </summary>
    public class sPnetModuleAddress
    {
        /// <summary>
        /// 0.  Device server number
        /// </summary>
        public uint DeviceServer { get; set; }

        /// <summary>
        /// 1.  Module Type: LIMDEV .. LLD-STP; SOCK - 20; MODB - 21 (according to PosSrv-MaglinkNetwork Comm Protocol.docs)
        /// </summary>
        public int ModType { get; set; }

        /// <summary>
        /// 2.  Module address (Dispenser address, 'L'*50 address for LLD, "SOCK_LAN_PORT + x" (50 | 51) for TCP/UDP, "MODB_LOADCELL" (52) for Modbus Loadcell, ... )
        /// </summary>
        public int ModAddr { get; set; }

        /// <summary>
        /// 3.  POS address. Non-zero for POS SYNC only
        /// </summary>
        public int PosAddr { get; set; }

        /// <summary>
        /// 4.  Sub-address if any (Nozzle for dispenser, Leak channel for LLD)
        /// </summary>
        public int SubAddr { get; set; }
    }

    /// <summary>
    /// Device discovery data
    /// </summary>
    public class sAutoDiscoveryData
    {
        /// <summary>
        /// 0.  Module Type:
        /// </summary>
        public int ModType { get; set; }

        /// <summary>
        /// 1.  Module address (Dispenser address, 'L'*50 address for LLD)
        /// </summary>
        public int ModAddr { get; set; }

        /// <summary>
        /// 2.  POS address. Non-zero for POS SYNC only
        /// </summary>
        public int PosAddr { get; set; }

        /// <summary>
        /// 3.  Sub-address if any (Nozzle for dispenser, Leak channel for LLD)
        /// </summary>
        public int SubAddr { get; set; }

        /// <summary>
        /// 4.  Device type
        /// </summary>
        public int DevType { get; set; }

        /// <summary>
        /// 5.  Serial number
        /// </summary>
        public uint Serial { get; set; }

        /// <summary>
        /// 6.  Software version
        /// </summary>
        public uint SoftwareVersion { get; set; }

        /// <summary>
        /// 7.  number of floats in the tank (can be from 0 to 5) - only for THMP
        /// </summary>
        public int NumOfFloats { get; set; }

        /// <summary>
        /// 8.  tank height (can be from 1 to 45ft) - only for THMP
        /// </summary>
        public double Length { get; set; }

        /// <summary>
        /// 9.  sensor signature ('T':THMP; 'W':SWTR; 'L':LINE) - only for sensor module
        /// </summary>
        public uint Signature { get; set; }

        /// <summary>
        /// 10. Model (for sensor only)
        /// </summary>
        public string Model { get; set; }

        /// <summary>
        /// 11. Description (for sensor only)
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 12. Type of dispenser/LLD
        /// </summary>
        public uint Type { get; set; }

        /// <summary>
        /// 13. Sensor capability: (from Event_Sensor_Info)
        /// </summary>
        public uint Capability { get; set; }

        /// <summary>
        /// 14. Device server number
        /// </summary>
        public uint DeviceServer { get; set; }

        /// <summary>
        /// 15. The height of a 1st float quote (0..42 feet, A, B, C) - only for THMP
        /// </summary>
        public double Th1Position { get; set; }

        /// <summary>
        /// 16. The height of a 2nd float quote (0..42 feet, A, B, C) - only for THMP
        /// </summary>
        public double Th2Position { get; set; }

        /// <summary>
        /// 17. The height of a 3rd float quote (0..42 feet, A, B, C) - only for THMP
        /// </summary>
        public double Th3Position { get; set; }

        /// <summary>
        /// 18. The height of a 4th float quote (0..42 feet, A, B, C) - only for THMP
        /// </summary>
        public double Th4Position { get; set; }

        /// <summary>
        /// 19. The height of a 5th float quote (0..42 feet, A, B, C) - only for THMP
        /// </summary>
        public double Th5Position { get; set; }

        /// <summary>
        /// 20. Average measurement timeout [mSecs]
        /// </summary>
        public double CoeffA { get; set; }

        /// <summary>
        /// 21. Empty field - obsolete
        /// </summary>
        public double CoeffB { get; set; }
    }

    /// <summary>
    /// Found Modules
    /// </summary>
    public class sAutoDiscoveryList
    {
        /// <summary>
        /// 0.  Maximum list items
        /// </summary>
        public uint NumberOfItems { get; set; }

        /// <summary>
        /// 1.  Discovery State (0 - Not Started, 1 - In Progress, 2 - Finished)
        /// </summary>
        public uint Status { get; set; }

        /// <summary>
        /// 2.  Device server number
        /// </summary>
        public uint DeviceServer { get; set; }

        /// <summary>
        /// 3.  Array of discovered modules, maximum 512 items
        /// </summary>
        public sAutoDiscoveryData[] List { get; set; }
    }

    /// <summary>
    /// line geometric embedded data
    /// </summary>
    public class sLineSetupData
    {
        /// <summary>
        /// 0.  Line Number
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        /// 1.  Line Sensor NodeAddress, device server number (1-3), Sensor Id
        /// </summary>
        public sDeviceAddress Sensor { get; set; }

        /// <summary>
        /// 2.  Line Enable/Disable
        /// </summary>
        public bool LineEnabled { get; set; }

        /// <summary>
        /// 3.  switching, automatic restart not supported by every computer, it is a computer risk to support this attribute!
        /// </summary>
        public long LldType { get; set; }

        /// <summary>
        /// 4.  Pressure sensor span, computer reads Span at system start-up, modifications not allowed
        /// </summary>
        public double PressureSpan { get; set; }

        /// <summary>
        /// 5.  LineInputNodeAddress, not implemented yet
        /// </summary>
        public sDeviceAddress LimInput { get; set; }

        /// <summary>
        /// 6.  LineStpNodeAddress, not implemented yet
        /// </summary>
        public sDeviceAddress LimStp { get; set; }

        /// <summary>
        /// 7.  Line-beta, may be modified by computer at calibration, a regular user is NOT allowed to store a value received from a line test at start-up!!!
        /// </summary>
        public double LineBeta { get; set; }

        /// <summary>
        /// 8.  Calibrated Line-beta, never modified by a computer, used at calibration only
        /// </summary>
        public double LineCalibratedBeta { get; set; }

        /// <summary>
        /// 9.  "Line Length" - "Supply pipe" length up to first tee, enter feet or meters as configured, max length is 1500m or 4921ft
        /// </summary>
        public double LineLength { get; set; }

        /// <summary>
        /// 10. Segment volume for this line (required for leak rate calibration) [liters]
        /// </summary>
        public double LineSegmentVolume { get; set; }

        /// <summary>
        /// 11. Minimal Dispensing Pressure, F7.3psi, range 5 to 30 psi, from 30atm to12atm in metric units
        /// </summary>
        public double MinimumDispensingPressure { get; set; }

        /// <summary>
        /// 12. Minimal Test Pressure, F7.3psi, Shutdown value at one atm in Imperial system, 15psi or 1atm in Metric, 1atm is a default
        /// </summary>
        public double MinimumTestPressure { get; set; }

        /// <summary>
        /// 13. xxxxxxEDCBA; A - 0/1 - enable/disable line LLDShutdown triggered by Overfill; B - 0/1 - line LLDShutdown triggered by Sales; C - 0/1 - LLDShutdown on low temperature; D - HT - 0/1 - enable/disable line LLDShutdown triggered by High Temp; E - HG - 0/1 - enable/disable line LLDShutdown triggered by High or Low Temp
        /// </summary>
        public long ShutdownEnableMask { get; set; }

        /// <summary>
        /// 14. True - On, False - Off
        /// </summary>
        public bool AutoLeakTestEnabled { get; set; }

        /// <summary>
        /// 15. Auto Leak Test Repetition (0 - auto-retest disabled)
        /// </summary>
        public uint AutoLeakTestRepetition { get; set; }

        /// <summary>
        /// 16. xxxxBBBAAA; 000 - Warning, 001 - LLD_ELT_EVENT, 010 - Overfill, 011 - Sales, 100 - Low Temp, 101 - High Temp, 110 – High or Low Temp
        /// </summary>
        public long AutoLeakTestWarning01 {  get; set; }

        /// <summary>
        /// 17. Same as previous value but for a configured retest 2 (only applies if AutoLeakTestRepetition is greater than 0)
        /// </summary>
        public long AutoLeakTestWarning02 { get; set; }

        /// <summary>
        /// 18. Same as previous value but for a configured retest 3 (only applies if AutoLeakTestRepetition is greater than 1)
        /// </summary>
        public long AutoLeakTestWarning30 { get; set; }

        /// <summary>
        /// 19. Tank Number associated with a line.  Zero if none
        /// </summary>
        public uint TankNumber { get; set; }

        /// <summary>
        /// 20. Tank Group Number associated with the line.  Zero if none
        /// </summary>
        public uint TankGroupNumber { get; set; }

        /// <summary>
        /// 21. f7.3psi 0.1 increments, factory calibrated at 5 psi, Valid Range 1 to 50
        /// </summary>
        public double LargeLeakThreshold { get; set; }

        /// <summary>
        /// 22. Minimum Idle Pressure, DB_MIN_IDLE_PRESSURE
        /// </summary>
        public double MinimumIdlePressure { get; set; }

        /// <summary>
        /// 23. Minimum Idle Pressure delay, 0 = disabled (sec), DB_MIN_IDLE_PRESSURE_TIME
        /// </summary>
        public uint MinimumIdlePressureTime { get; set; }
    }

    /// <summary>
    /// pressure line data sample
    /// </summary>
    public class sLineSample
    {
        /// <summary>
        /// time stamp
        /// </summary>
        public long Timestamp { get; set; }

        /// <summary>
        /// volt
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// time in flash when data was recorded
        /// </summary>
        public sTimerCounter Measured { get; set; } = new sTimerCounter();
    }

    /// <summary>
    /// line sensor data
    /// </summary>
    public class cLineSensorData
    {
        /// <summary>
        /// buffer status
        /// </summary>
        public uint Status { get; set; }

        /// <summary>
        /// up to 64 recorded volt samples
        /// </summary>
        public sLineSample[] Samples { get; set; }
    }

    /// <summary>
    /// line logical data
    /// </summary>
    public class sLineLogicalData
    {
        /// <summary>
        /// 0.  Line ID
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        /// 1.  Line Read Status
        /// </summary>
        public uint Status { get; set; }

        /// <summary>
        /// 2.  Current instant line pressure [PSI]
        /// </summary>
        public sLineSample Pressure { get; set; }

        /// <summary>
        /// 3.  Line pressure recording in progress - up to 64 recorded volt samples with state
        /// </summary>
        public cLineSensorData PressureSequence { get; set; }

        /// <summary>
        /// 4.  Hook Input State
        /// </summary>
        public uint HookInputState { get; set; }

        /// <summary>
        /// 6.  STP Relay State (0 – off; 1 – on)
        /// </summary>
        public eStpState StpRelayState { get; set; }

        /// <summary>
        /// 7.  STP Disable Duration (seconds)
        /// </summary>
        public uint StpDisable { get; set; }
    }

    /// <summary>
    /// LLDs activation
    /// </summary>
    public class sLineStpActivation
    {
        /// <summary>
        /// line id
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        /// 600 - "Off" / periodic testing; 0 - turn off periodic testing (return to normal state). 
        /// </summary>
        public long Seconds { get; set; }
    }

    /// <summary>
    /// line calibration (leak detector calibration, calibrates beta) request
    /// </summary>
    public class sLineCalibrationStart
    {
        /// <summary>
        /// 0.  LLD number
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        /// 1.  Leak Generating Pressure (PSI) - now obsolete and can be omitted
        /// </summary>
        public double LeakGenerator { get; set; }

        /// <summary>
        /// 2.  Number of segments (1 - 12) - now obsolete and can be omitted (12 will be used)
        /// </summary>
        public uint CyclesNumber { get; set; }

        /// <summary>
        /// 3.  start immediately (do not wait for low pressure)
        /// </summary>
        public byte StartImmediately { get; set; }
    }

    /// <summary>
    /// line calibration status
    /// </summary>
    public class sLineCalibrationStatus
    {
        /// <summary>
        /// Line id
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        /// Current Calibration Cycle
        /// </summary>
        public uint CurrentCycle { get; set; }

        /// <summary>
        /// Number of Cycles configured
        /// </summary>
        public uint Cycles { get; set; }

        /// <summary>
        /// Size of recorded SequenceData in parameter 2, of not more than 64 samples
        /// </summary>
        public uint SequenceDataSize { get; set; }

        /// <summary>
        /// PSI-to-time points recorded by nozzle controller (in 64-sample circular buffer)
        /// </summary>
        public sLineSample[] SequenceData { get; set; }

        /// <summary>
        /// 10: CD_PENDING,11: CD_WAIT,12: CD_INITIALIZE,13: CD_WAIT_LOW,14: CD_ACTIVE,15: CD_FINISHED
        /// </summary>
        public uint State { get; set; }

        /// <summary>
        /// Calibration result beta slope
        /// </summary>
        public double CalibratedBeta { get; set; }
    }

    /// <summary>
    /// line test leak result
    /// </summary>
    public class sLldTestLeakStatus
    {
        /// <summary>
        /// 0.  Line number
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        /// 1.  Leak rate threshold, for fail, gph
        /// </summary>
        public double UserLeakRateThreshold { get; set; }

        /// <summary>
        /// 2.  Standardized leak rate threshold, for fail, standardized gph
        /// </summary>
        public double LeakRateThreshold { get; set; }

        /// <summary>
        /// 3.  Current Calibration Cycle
        /// </summary>
        public uint CurrentCycle { get; set; }

        /// <summary>
        /// 4.  Number of Cycles configured
        /// </summary>
        public uint Cycles { get; set; }

        /// <summary>
        /// 5.  Line Leak Test State
        /// </summary>
        public uint State { get; set; }

        /// <summary>
        /// 6.  Leak rate, standardized gph
        /// </summary>
        public double LeakRate { get; set; }

        /// <summary>
        /// 7.  Running Pressure PSI
        /// </summary>
        public double RunningPressure { get; set; }

        /// <summary>
        /// 8.  Reference Pressure, PSI
        /// </summary>
        public double ReferencePressure { get; set; }

        /// <summary>
        /// 9.  Elapsed Time (seconds) since 13-state and during testing
        /// </summary>
        public uint ElapsedTime { get; set; }

        /// <summary>
        /// 10. Remaining Time (seconds)
        /// </summary>
        public uint RemainingTime { get; set; }

        /// <summary>
        /// 11. Intercorrection factor  A,  standardized units
        /// </summary>
        public double FactorKa { get; set; }

        /// <summary>
        /// 12. Intercorrection factor  B,  standardized units
        /// </summary>
        public double FactorKb { get; set; }

        /// <summary>
        /// 13. Intercorrection factor  C,  standardized units
        /// </summary>
        public double FactorKc { get; set; }

        /// <summary>
        /// 14. Time leak hat step - for DEBUG ONLY!
        /// </summary>
        public double FactorTauHat { get; set; }

        /// <summary>
        /// 15. Expected leak rate, based on pressure - for DEBUG ONLY!
        /// </summary>
        public double FactorLrHat { get; set; }

        /// <summary>
        /// 16. True if pressure is rising, false otherwise
        /// </summary>
        public bool PressureRising { get; set; }

        /// <summary>
        /// 17. Number of Re pressurize attempts
        /// </summary>
        public uint PressurizeRetries { get; set; }

        /// <summary>
        /// 18. Delta-t step for calculation
        /// </summary>
        public double LeakRateDt { get; set; }

        /// <summary>
        /// 19. Active Calibration: seconds to next start (if not zero)
        /// </summary>
        public uint TimeToNextSequence { get; set; }

        /// <summary>
        /// 20. Result code
        /// </summary>
        public eLldTestLeakResult Result { get; set; }

        /// <summary>
        /// 21. LLD test start date time 
        /// </summary>
        public sTimerCounter StartTimeDate { get; set; } = new sTimerCounter();

        /// <summary>
        /// 22. LLD test first sample used to calculate test started (when pressure rise trigger satisfied)
        /// </summary>
        public sLineSample FirstSample { get; set; } = new sLineSample();

        /// <summary>
        /// 23. LLD test last sample to be used for next calculation
        /// </summary>
        public sLineSample LastSample { get; set; } = new sLineSample();
    }

    /// <summary>
    /// store-and-forward offline processor status
    /// </summary>
    public class sOfflineData
    {
        /// <summary>
        /// 0.  update put_ImportOfflineData with this value if user does not want to block process and want to track status only
        /// </summary>
        public int ProcessState { get; set; }

        /// <summary>
        /// 1.  initial value that will be decremented in a cycle
        /// </summary>
        public int RecordsCount { get; set; }

        /// <summary>
        /// 2.  0 if cycle is not running; incremented if a cycle is running
        /// </summary>
        public int CurrentRecordIdx { get; set; }
    }

    /// <summary>
    /// feature file content
    /// </summary>
    public class sFeatureFileContent
    {
        /// <summary>
        /// file content zipped and base64-encoded
        /// requires to use "Zip" mode for sending json message to device
        /// </summary>
        public string FileContent { get; set; }
    }

    /// <summary>
    /// Test vend from POS message
    /// </summary>
    public class sTestVendPos
    {
        /// <summary>
        /// 0.  Tank number
        /// </summary>
        public uint TankNumber { get; set; }

        /// <summary>
        /// 1.  Entered Tank Threshold (enter to Refuse 99.99999 1/1000 gallon)
        /// </summary>
        public double Threshold { get; set; }

        /// <summary>
        /// 2.  Entered Volume (enter 0 to get Null volume)
        /// </summary>
        public double VolumeEntered { get; set; }
    }
}

namespace Valdelio.AtgNotification
{
    /// <summary>
    /// send command to POS
    /// </summary>
    public class sPosCommand
    {
        /// <summary>
        /// POS id
        /// </summary>
        public uint PosId { get; set; }

        /// <summary>
        /// Command data size
        /// </summary>
        public uint CommandLen { get; set; }

        /// <summary>
        /// Command data
        /// </summary>
        public string Command { get; set; }
    }
}
