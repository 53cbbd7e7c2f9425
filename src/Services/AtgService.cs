/*
 * Hosts the connection to the ATG controller: it owns an AtgSocketClient and an AtgTask built over
 * that socket, and exposes the task's tank, sensor, line and action managers to the rest of the
 * program as a flat set of methods. Most methods forward straight to a manager, narrowing long ids
 * to uint where the manager expects it, while the Update methods only set flags on the managers
 * and return at once. The constructor records the boot reason from a file and registers this
 * instance with AnywhereService, and ExecuteAsync drives the task's Work loop until the host
 * stops. Alarm acknowledgement and the Anywhere and Eltano requests are relayed to the respective
 * services.
 */
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Configuration;
using System;
using System.Threading;
using System.Threading.Tasks;
using Valdelio.AtgManagers;
using Valdelio.AtgNotification;
using Valdelio.Models;
using Valdelio.Repositories;
using Valdelio.Dbsch;
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Http;
using static Valdelio.AtgNotification.AtgSocketClient;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Collections.Generic;

namespace Valdelio.Services
{
    public class AtgService : BackgroundService
    {
        protected readonly IServiceScopeFactory _scopeFactory;
        private readonly IMapper _mapper;
        
        private AtgSocketClient _socket;
        private AtgTask _atg;
        private readonly string _softwareVersion = "";
        /// <summary>
        /// Both values are read once in the constructor; _commandPath is joined to the file name in
        /// ReadBootReason with no separator added, so it has to end with one.
        /// </summary>
        private readonly string _commandPath = "";
        private ReportService _reportService;
        /// <summary>
        /// Created in ExecuteAsync; times the 75-second interval after which the diagnostic logging
        /// flag is read again.
        /// </summary>
        private Stopwatch settingsTimeout;
        private IConfiguration _config;
        private readonly IConfigurationRepository _configRepository;
        private EltanoService _eltanoService;
        private AnywhereService _anywhereService;

        /// <summary>
        /// Reports whether the socket client currently has diagnostic logging on, as last set from
        /// AtgLogging:Diagnostic.
        /// </summary>
        public bool Diagnostic()
        {
            return _socket.Diagnostic;
        }

        public AtgService(IServiceScopeFactory scopeFactory, IConfiguration config, IMapper mapper, ReportService reportService, IConfigurationRepository configRepository, EltanoService eltanoService, AnywhereService anywhereService)
        {
            _scopeFactory = scopeFactory;
            _mapper = mapper;
            _reportService = reportService;
            _configRepository = configRepository;

            _socket = new AtgSocketClient();
            // Diagnostic output is on only when the configured value is exactly "Information"; any
            // other value, including a missing key, turns it off.
            _socket.Diagnostic = config["AtgLogging:Diagnostic"] == "Information" ? true : false;
            _softwareVersion = new string(config["Versions:SoftwareVersion"]);
            _commandPath = new string(config["DirectoryStrings:AppCommandDirectory"]);

            _config = config;

            _eltanoService = eltanoService;
            _anywhereService = anywhereService;
            // Registers this instance with AnywhereService; the Anywhere worker waits for this
            // call before it enters its work loop.
            _anywhereService.SetAtgService(this);

            // The task is created after the socket and configuration are in place because it
            // receives both.
            _atg = new AtgTask(this, _socket, _config);

            // _bootinfo must exist before ReadBootReason, which writes the timestamp and reason
            // into it, so the boot reason is recorded once, at construction, before the worker
            // starts.
            _bootinfo = new BootInfo();
            ReadBootReason();
        }

        /// <summary>
        /// Each call resolves a DataContext from a new scope, so callers such as AckAlarms work
        /// with their own context.
        /// </summary>
        public DataContext DbContext()
        {
            var scope = _scopeFactory.CreateScope();
            return scope.ServiceProvider.GetRequiredService<DataContext>();
        }

        public IMapper Mapper()
        {
            return _mapper;
        }

        public ReportService ReportService()
        {
            return _reportService;
        }

        public IConfigurationRepository ConfigRepository()
        {
            return _configRepository;
        }

        public string SoftwareVersion()
        {
            return _softwareVersion;
        }

        /// <summary>
        /// Update config controller in protocol
        /// </summary> 

        public void UpdateControllerConfig()
        {
            // Sets only the general flag, unlike UpdateTankConfig which also marks the tank
            // configurations; the method returns without waiting for anything to reach the
            // controller.
            _atg.TankManager.updateConfig = true;
        }

        /// <summary>
        /// Update config tank and controller in protocol
        /// </summary>

        public void UpdateTankConfig()
        {
            // Both flags are set so the tank configurations and the controller configuration are
            // marked together.
            _atg.TankManager.updateConfig = true;
            _atg.TankManager.updateTankConfigs = true;
        }

        /// <summary>
        /// Update sensor setting in protocol
        /// </summary>

        public void UpdateSensorConfig()
        {
            // Same pattern as for tanks: the manager's general flag plus its item-specific flag.
            _atg.SensorManager.updateConfig = true;
            _atg.SensorManager.updateSensorConfigs = true;
        }

        /// <summary>
        /// Update line settings in protocol
        /// </summary>

        public void UpdateLineConfig()
        {
            _atg.LineManager.updateConfig = true;
            _atg.LineManager.updateLineConfigs = true;
        }

        /// <summary>
        /// Update action settings in protocol
        /// </summary>

        public void UpdateActionConfig()
        {
            _atg.ActionManager.updateConfig = true;
            _atg.ActionManager.updateActions = true;
        }

        /// <summary>
        /// Update site in protocol
        /// </summary>

        public void UpdateSiteConfig()
        {
            _atg.TankManager.updateSiteConfig = true;
        }

        /// <summary>
        /// Update scheduled static tests in protocol
        /// </summary>

        public void UpdateScheduledStaticTests()
        {
            _atg.TankManager.updateScheduledStaticTests = true;
        }

        /// <summary>
        /// Update scheduled LLD tests in protocol
        /// </summary>

        public void UpdateScheduledLldTests()
        {
            _atg.TankManager.updateScheduledLldTests = true;
        }

        /// <summary>
        /// Start Leak Test
        /// </summary>

        public bool StartLeakTest(long tankId, int testType)
        {
            return _atg.TankManager.StartLeakTest(tankId, testType);
        }

        /// <summary>
        /// Stop Leak Test
        /// </summary>

        public bool StopLeakTest(long tankId)
        {
            return _atg.TankManager.StopLeakTest(tankId);
        }

        /// <summary>
        /// Get Number Of Tanks
        /// </summary>

        public int GetNumberOfTanks()
        {
            // Counts and last-status times are read straight from manager properties, with no
            // request to the controller.
            return _atg.TankManager.NumberOfTanks;
        }

        /// <summary>
        /// Get Last Tank Status Update Time
        /// </summary>

        public DateTime GetLastTankStatusTime()
        {
            return _atg.TankManager.LastStatusTime;
        }

        /// <summary>
        /// Get Tank Data
        /// </summary>

        public MeasurementModel GetTankData(long tankId)
        {
            // The long id is narrowed to uint by a cast; in the default unchecked context an id
            // outside 0 to 4294967295 wraps, so for example -1 becomes 4294967295. The same
            // narrowing applies to every method below that casts its id.
            return _atg.TankManager.GetTankData((uint)tankId);
        }

        /// <summary>
        /// Ack Tank
        /// </summary>

        public async Task AckTankAlarms(long tankNumber)
        {
            // Awaits the manager's acknowledgement, so AckAlarms handles tanks one after another.
            await _atg.TankManager.AckTankAlarms(tankNumber);
        }

        /// <summary>
        /// Stop Shift
        /// </summary>

        public void StopShift()
        {
            _atg.TankManager.StopShift();
        }

        /// <summary>
        /// Open Close Site
        /// </summary>

        public void UpdateOpenCloseSite()
        {
            _atg.TankManager.UpdateOpenCloseSite();
        }

        /// <summary>
        /// Scheduled Open Close Site
        /// </summary>

        public void UpdateScheduledOpenCloseSite()
        {
            _atg.TankManager.UpdateScheduledOpenCloseSite();
        }

        /// <summary>
        /// Start Calibration
        /// </summary>

        public bool StartCalibration(long tankId, int startType)
        {
            return _atg.TankManager.StartCalibration(tankId, startType);
        }

        /// <summary>
        /// Stop Calibration
        /// </summary>

        public bool StopCalibration(long tankId)
        {
            return _atg.TankManager.StopCalibration(tankId);
        }

        /// <summary>
        /// Get Number Of Sensors
        /// </summary>

        public int GetNumberOfSensors()
        {
            return _atg.SensorManager.NumberOfSensors;
        }

        /// <summary>
        /// Get Sensor Data
        /// </summary>

        public SensorMeasurementModel GetSensorData(long sensorId)
        {
            return _atg.SensorManager.GetSensorData((uint)sensorId);
        }

        /// <summary>
        /// Get sensor eod data
        /// </summary>

        public SensorEodReportDetailModel GetSensorEodData(long sensorId)
        {
            return _atg.SensorManager.GetSensorEodData((uint)sensorId);
        }

        /// <summary>
        /// Get Last Sensor Status Update Time
        /// </summary>

        public DateTime GetLastSensorStatusTime()
        {
            return _atg.SensorManager.LastStatusTime;
        }

        /// <summary>
        /// Ack Sensor
        /// </summary>

        public async Task AckSensorAlarms(long sensorNumber)
        {
            await _atg.SensorManager.AckSensorAlarms(sensorNumber);
        }

        /// <summary>
        /// Start Autodetction
        /// </summary>
        
        public bool StartAutodetection(DetectionAddressModel address)
        {
            return _atg.TankManager.StartAutodetection(address);
        }

        /// <summary>
        /// Get Autodetection Status
        /// </summary>
        
        public DetectionStatusModel GetAutodetectionStatus()
        {
            return _atg.TankManager.GetAutodetectionStatus();
        }

        /// <summary>
        /// Get Number Of Lines
        /// </summary>

        public int GetNumberOfLines()
        {
            return _atg.LineManager.NumberOfLines;
        }

        /// <summary>
        /// Get Last Line Status Update Time
        /// </summary>

        public DateTime GetLastLineStatusTime()
        {
            return _atg.LineManager.LastStatusTime;
        }

        /// <summary>
        /// Get Line Data
        /// </summary>
        public LldMeasurementModel GetLineData(long lineId)
        {
            return _atg.LineManager.GetLineData((uint)lineId);
        }

        /// <summary>
        /// Get Line Sequence
        /// </summary>
        public List<LldPressureReadingModel> GetLineSequence(long lineId)
        {
            return _atg.LineManager.GetLineSequence((uint)lineId);
        }

        /// <summary>
        /// Activate the stp
        /// </summary>
        public void ActivateStp(long lineId, long seconds)
        {
            // The line id is narrowed to uint while the duration in seconds is passed on as long.
            _atg.LineManager.ActivateStp((uint)lineId, seconds);
        }

        /// <summary>
        /// Start Calibration
        /// </summary>
        public void LldStartCalibration(LldCalibrationConfiguration configuration)
        {
            _atg.LineManager.StartCalibration(configuration);
        }

        /// <summary>
        /// Stop Calibration
        /// </summary>
        public void LldStopCalibration(long lldId)
        {
            _atg.LineManager.StopCalibration((uint)lldId);
        }

        /// <summary>
        /// Get Line calibration status
        /// </summary>
        public LldCalibrationStatusModel GetLineCalibrationStatus(long lineId)
        {
            return _atg.LineManager.GetLineCalibrationStatus((uint)lineId);
        }

        /// <summary>
        /// Start Leak Test
        /// </summary>
        public bool LldStartLeakTest(long lldId, int testType)
        {
            return _atg.LineManager.StartLeakTest((uint)lldId, testType);
        }

        /// <summary>
        /// Stop Leak Test
        /// </summary>
        public bool LldStopLeakTest(long lldId)
        {
            return _atg.LineManager.StopLeakTest((uint)lldId);
        }

        /// <summary>
        /// Get Line Leak Test Status
        /// </summary>
        public LldTestLeakStatusModel GetLineTestLeakStatus(long lineId)
        {
            return _atg.LineManager.GetLineTestLeakStatus((uint)lineId);
        }

        /// <summary>
        /// Ack LLD
        /// </summary>

        public async Task AckLldAlarms(long lldNumber)
        {
            await _atg.LineManager.AckLldAlarms(lldNumber);
        }

        /// <summary>
        /// Get Tank, LLD, Sensors detected devices
        /// </summary>

        public List<DetectionModel> GetAutodetection()
        {
            return _atg.TankManager.GetAutodetection();
        }

        /// <summary>
        /// Get Tank, LLD, Sensors detected devices
        /// </summary>

        public DetectionModel GetDeviceAutodetection(long deviceType, string serial)
        {
            return _atg.TankManager.GetDeviceAutodetection(deviceType, serial);
        }

        /// <summary>
        /// Get probe capability
        /// </summary>

        public bool IsTankWithEPAProbe(long tankNumber)
        {
            return _atg.TankManager.IsTankWithEPAProbe(tankNumber);
        }

        /// <summary>
        /// Upload probe capability if updated
        /// </summary>

        public void UpdateProbeCapability(TankModel tank)
        {
            _atg.TankManager.UpdateProbeCapability(tank);
        }

        /// <summary>
        /// Return offline status description
        /// </summary>
        public OfflineModel GetOfflineStatus()
        {
            return _atg.TankManager.GetOfflineStatus();
        }

        /// <summary>
        /// Return SLD test status
        /// </summary>
        public SldLeakageModel GetSldTestStatus(long tankId) {
            return _atg.TankManager.GetSldTestStatus((uint)tankId);
        }

        /// <summary>
        /// Return manifold broken data
        /// </summary>
        public TankManifoldBrokenModel GetManifoldBroken(long tankId)
        {
            return _atg.TankManager.GetManifoldBroken((uint)tankId);
        }

        /// <summary>
        /// Return tank SLD segment data
        /// </summary>
        public List<SldSegment> GetTankSldSegments(long tankId)
        {
            return _atg.TankManager.GetTankSldSegments((uint)tankId);
        }

        /// <summary>
        /// Return tank SLD counters data
        /// </summary>
        public SldCountersModel GetTankSldCounters(long tankId)
        {
            return _atg.TankManager.GetTankSldCounters((uint)tankId);
        }

        /// <summary>
        /// Clear the tank Csld data
        /// </summary>
        public bool CsldDataReset(uint tankNumber)
        {
            // Takes a uint tank number directly, so no narrowing happens here.
            return _atg.TankManager.CsldDataReset(tankNumber);
        }

        /// <summary>
        /// Set a new licenses
        /// </summary>
        public bool ControllerFeatureSet(string licenseFileContent)
        {
            return _atg.TankManager.ControllerFeatureSet(licenseFileContent);
        }

        /// <summary>
        /// Return test & vend positions
        /// </summary>
        public TestVendPosModel GetTankTestVendPos(long tankId)
        {
            return _atg.TankManager.GetTankTestVendPos((uint)tankId);
        }

        /// <summary>
        /// Set test & vend positions
        /// </summary>
        public async Task<bool> SetTankTestVendPos(TestVendPosModel Data)
        {
            var retValue = await _atg.TankManager.SetTankTestVendPos(Data);
            return retValue;
        }

        /// <summary>
        /// Return book stock positions
        /// </summary>
        public BookstockPosModel GetTankBookstockPos(long tankId)
        {
            return _atg.TankManager.GetTankBookstockPos((uint)tankId);
        }

        /// <summary>
        /// Set book stock positions
        /// </summary>
        public bool SetTankBookstockPos(BookstockPosModel Data)
        {
            return _atg.TankManager.SetTankBookstockPos(Data);
        }

        /// <summary>
        /// Set book stock
        /// </summary>
        public async Task<int> SetTankBookstock(BookstockModel Data)
        {
            int retValue = await _atg.TankManager.SetTankBookstock(Data);
            return retValue;
        }
        /// <summary>
        /// Return tank recirnculation data
        /// </summary>
        public TankRecirculationModel GetTankRecirculationData(long tankId)
        {
            return _atg.TankManager.GetTankRecirculationData((uint)tankId);
        }

        /// <summary>
        /// Return Modbus diagnostic data
        /// </summary>
        public DiagnosticModbusModel GetModbusDiagnostic()
        {
            return _atg.TankManager.GetModbusDiagnostic();
        }

        /// <summary>
        /// BootInfo
        /// </summary>
        private BootInfo _bootinfo;
        /// <summary>
        /// Returns the instance filled in by ReadBootReason; AnywhereService calls this to tell
        /// whether SetAtgService has run.
        /// </summary>
        public BootInfo GetBootInfo()
        {
            return _bootinfo;
        }

        /// <summary>
        /// SetTime
        /// </summary>
        public void SetTime(long newTime)
        {
            _atg.TankManager.SetTime(newTime);
        }

        /// <summary>
        /// Send Probe Command
        /// </summary>
        public ProbeCommand SendProbeCommand(string serial, string text)
        {
           return _atg.TankManager.SendProbeCommand(serial, text);
        }

        /// <summary>
        /// Get Probe Command
        /// </summary>
        public ProbeCommand GetProbeCommand(string serial, string token)
        {
            return _atg.TankManager.GetProbeCommand(serial, token);
        }

        /// <summary>
        /// Start task
        /// </summary>
        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            // A cancellation during this first delay ends ExecuteAsync with
            // OperationCanceledException before Initialize is called.
            await Task.Delay(2000, stoppingToken);

            _atg.Initialize();

            // Piggyback detection is marked available only when PiggyBack:Status is exactly
            // "detected"; the value is read once, after initialization.
            _atg.TankManager.detectionStatus.Available = _config["PiggyBack:Status"] == "detected" ? true : false;

            settingsTimeout = new Stopwatch();
            settingsTimeout.Start();

            Logger.Log(Logger.Task.AtgService, Logger.Level.Info, "AtgService started");

            while (!stoppingToken.IsCancellationRequested)
            {
                // Every 75 seconds the diagnostic flag is read again from configuration, so a
                // changed AtgLogging:Diagnostic value reaches the socket without a restart.
                if (settingsTimeout.Elapsed.TotalSeconds > 75)
                {
                    settingsTimeout.Restart();
                    _socket.Diagnostic = _config["AtgLogging:Diagnostic"] == "Information" ? true : false;
                }

                
                // Work's result sets the pacing: true loops again straight away, false waits 500
                // ms. Cancellation during that wait is swallowed so the loop condition ends the
                // loop and the shutdown steps below still run.
                if (!_atg.Work())
                {
                   try { await Task.Delay(500, stoppingToken); } catch (OperationCanceledException) { }
                }

            }

            // Shutdown order is the task first, then the socket it was built over.
            _atg.Deinitialize();
            _socket.StopClient();

            Logger.Log(Logger.Task.AtgService, Logger.Level.Info, "AtgService finished");
        }

        /// <summary>
        /// Eltano Send Alarm Request
        /// </summary>
        public void EltanoSendAlarmRequest()
        {
            // Forwarded to EltanoService, which passes it on to its EltanoTask.
            _eltanoService.SendAlarmRequest();
        }
        
        /// <summary>
        /// Read the boot reason
        /// </summary>
        protected void ReadBootReason()
        {
            string bootInfoFile = this._commandPath + "BootInfo.txt";

            long unixTimestamp;
            // The timestamp is the current moment in Unix seconds; converting to UTC first leaves
            // that number unchanged, since Unix time does not depend on the offset.
            DateTimeOffset todayDateTimeOffset = new(DateTime.Now);
            todayDateTimeOffset = todayDateTimeOffset.ToUniversalTime();
            unixTimestamp = todayDateTimeOffset.ToUnixTimeSeconds();
            _bootinfo.Timestamp = unixTimestamp;

            try
            {
                // A missing or unreadable file ends in the catch block with reason 1.
                using (FileStream fileStream = new FileStream(bootInfoFile, FileMode.Open, FileAccess.Read))
                {
                    // An empty file gives reason 1 and returns inside the using block, so the
                    // delete below is skipped and the file stays in place.
                    if (fileStream.Length < 1)
                    {
                        Logger.Log(Logger.Task.AtgService, Logger.Level.Info, " BootInfo.txt is too short [1].");
                        _bootinfo.Reason = 1;
                        return;
                    }

                    int fileByte;
                    fileByte = fileStream.ReadByte();
                    // ReadByte returns -1 at end of stream; this is a second guard after the
                    // length check.
                    if (fileByte == -1)
                    {
                        Logger.Log(Logger.Task.AtgService, Logger.Level.Info, " BootInfo.txt is too short [2].");
                        _bootinfo.Reason = 1;
                        return;
                    }

                    // Only an ASCII digit is accepted: bytes 48 to 57 are '0' to '9', and
                    // subtracting 48 gives the digit. For example a file starting with '3' reads
                    // 51 and yields reason 3, while 'A' (65) yields reason 1. Only the first byte
                    // is read.
                    if (fileByte < 48 || fileByte > 57)
                    {
                        Logger.Log(Logger.Task.AtgService, Logger.Level.Info, $" BootInfo.txt, unsupported boot reason ASCII code {fileByte}");
                        _bootinfo.Reason = 1;
                    }
                    else
                    {
                        fileByte -= 48;

                        Logger.Log(Logger.Task.AtgService, Logger.Level.Info, string.Format(" BootInfo.txt, boot reason {0}", fileByte));
                        _bootinfo.Reason = fileByte;
                    }
                }

                // Reached after any first byte, accepted or not, so the file is consumed once; an
                // exception from the delete falls into the catch and sets the reason to 1 even
                // when a digit was read.
                System.IO.File.Delete(bootInfoFile);
                Logger.Log(Logger.Task.AtgService, Logger.Level.Info, " BootInfo.txt has been deleted");

            }
            catch (Exception)
            {
                // Every exception in the block, not only a missing file, results in reason 1 and
                // this same message.
                _bootinfo.Reason = 1;
                Logger.Log(Logger.Task.AtgService, Logger.Level.Info, string.Format("BootInfo.txt doesn't exist, boot reason {0}", _bootinfo.Reason));
            }
        }


        /// <summary>
        /// Ack all alarms
        /// </summary>
        public async void AckAlarms()
        {
            // Being async void, the method cannot be awaited by callers; any exception stops the
            // remaining acknowledgements and is only logged.
            try
            {
            // Tanks and lines are chosen from the stored configuration: only entries whose alarm
            // has AckStatus 1 are acknowledged, a null alarm is skipped by the null-conditional
            // check, and each acknowledgement is awaited before the next.
            foreach (var t in (await _configRepository.GetTanksAsync()).Where(t => t.TankAlarm?.AckStatus == 1))
            {
                await AckTankAlarms(t.TankNumber);
            }

            foreach (var l in (await _configRepository.GetLldsAsync()).Where(l => l.LldAlarm?.AckStatus == 1))
            {
                await AckLldAlarms(l.LldNumber);
            }

            // Sensors are listed from the database but their alarm state is read from the live
            // SensorManager entry; a null SensorNumber becomes 0.
            var sensorsL = await DbContext().Sensors.ToListAsync();
            foreach (var s in sensorsL) 
            {
                var _sensor = _atg.SensorManager.Sensor((uint)s.SensorNumber.GetValueOrDefault());
                if (_sensor.SensorAlarm.AckStatus == 1)
                {
                    await AckSensorAlarms(s.SensorNumber.GetValueOrDefault());
                }
            }
            }
            catch (Exception ex)
            {
                Logger.Log(Logger.Task.AtgService, Logger.Level.Info, $"AckAlarms failed: {ex.Message}");
            }

        }

        /// <summary>
        /// Anywhere Send QR Code
        /// </summary>
        public void SendQrCodeRequest(string qrCode)
        {
            // Relayed to AnywhereService, which forwards it to its AnywhereTask; the other
            // Anywhere methods below follow the same path.
            _anywhereService.SendQrCode(qrCode);
        }

        /// <summary>
        /// Anywhere Send Alarm Request
        /// </summary>
        public void AnywhereSendAlarmRequest()
        {
            _anywhereService.SendAlarmRequest();
        }

        /// <summary>
        /// Anywhere Send Delivery Request
        /// </summary>
        public void AnywhereSendDeliveryRequest()
        {
            _anywhereService.SendDeliveryRequest();
        }

        /// <summary>
        /// Anywhere Send Tank Setup Request
        /// </summary>
        public void AnywhereSendTankSetupRequest()
        {
            _anywhereService.SendTankSetupRequest();
        }
    }
}
