/*
 * Uploads site, tank, alarm, delivery, inventory and QR pairing data from this device to an Azure
 * IoT Hub. Before sending, it registers the device through the Azure Device Provisioning Service
 * using a symmetric key derived from the device serial number. Callers raise pending-send flags
 * through the Send*Request methods, and Work, which must be called over and over, drains them: it
 * waits out a start delay, registers, queues one upload of everything, re-queues inventory every
 * upload interval and retries registration at a fixed spacing while unregistered. Each send builds
 * a JSON message with a common header and opens a new DeviceClient for it, and an open, send or
 * close failure marks the device as needing registration again. Initialize must run before Work,
 * because it stores the stopping token and loads the settings that enable the task.
 */
using Valdelio.Dbsch;
using Valdelio.Services;
using System;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using Microsoft.Azure.Devices.Provisioning.Client;
using Microsoft.Azure.Devices.Provisioning.Client.Transport;
using Microsoft.Azure.Devices.Shared;
using System.Text;
using System.Text.Json;
using Valdelio.Models;
using AutoMapper;
using Renci.SshNet;
using Microsoft.Azure.Devices.Client;
using System.Net;
using Microsoft.Azure.Devices.Client.Exceptions;
using System.Net.Sockets;

namespace Valdelio.Anywhere
{
    public class AnywhereTask
    {

        /// <summary>
        /// Source of the configuration, the settings repository, the mapper and the ATG tank data;
        /// every settings, tank and measurement read in this class goes through it.
        /// </summary>
        private AnywhereService _anywhereService;

        /// <summary>
        /// Connection values loaded by UpdateConfig from the Anywhere settings. iotHub can later be
        /// replaced by the hub that provisioning assigns, and deviceSerialId serves both as the
        /// registration id and as the device id in every message header.
        /// </summary>
        string iotHub;
        string idScope;
        string deviceKey;
        string deviceSerialId;
        /// <summary>
        /// Loaded by UpdateConfig; any value above zero counts as enabled, and before Initialize it
        /// is zero, so IsEnabled reports false.
        /// </summary>
        long enabled;

        /// <summary>
        /// Values written to diagnostic.Status: created in the constructor, waiting during the
        /// start delay, registering while Work's first registration runs, working after a
        /// successful registration, disconnected after a failed registration or send, and disabled
        /// when the setting is off.
        /// </summary>
        const uint _statusCreated = 0;
        const uint _statusRegistrationWaiting = 1;
        const uint _statusRegistering = 2;
        const uint _statusWorking = 3;
        const uint _statusDiconnected = 4;
        const uint _statusDisabled = 5;

        /// <summary>
        /// Status and per-message counters returned by GetDiagnostic. The Send*Request methods and
        /// Work update it, and UpdateConfig resets it only when the task is enabled.
        /// </summary>
        private DiagnosticAnywhereModel diagnostic = new DiagnosticAnywhereModel();
        /// <summary>
        /// Provisioning service host and MQTT port, from the settings Anywhere:ProvisioningEndpoint
        /// and Anywhere:ProvisioningPort.
        /// </summary>
        private string GlobalDeviceEndpoint;
        /// <summary>
        /// RegisterDevice probes this port on GlobalDeviceEndpoint with IsPortOpenAsync before it
        /// creates the provisioning client.
        /// </summary>
        private int GlobalDevicePort;
        /// <summary>
        /// Set by Initialize. Work checks it before each send step, and the provisioning and IoT
        /// Hub calls receive it, so a host shutdown stops a pass early.
        /// </summary>
        private CancellationToken _stoppingToken;
        /// <summary>
        /// UpdateConfig starts it. Work first measures the start delay with it, then reuses it for
        /// the periodic inventory interval, restarting it each time an interval is queued.
        /// </summary>
        private Stopwatch timeout = new Stopwatch();          // measure time from last restart connection timeout
        /// <summary>
        /// Restarted whenever registration is requested or Work's retry fails, so the next retry in
        /// Work waits RegisterDeviceInterval from that moment.
        /// </summary>
        private Stopwatch registrationWatch = new Stopwatch(); // measure time from last restart during registration process
        /// <summary>
        /// Shared by every message. Property names are written exactly as declared on the models,
        /// null members are left out instead of being written as null, and the relaxed encoder
        /// leaves non-ASCII and HTML-sensitive characters unescaped.
        /// </summary>
        private readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions
        {
            WriteIndented = false,
            PropertyNamingPolicy = null,                   // Pascal Case Property Names
            DictionaryKeyPolicy = null,
            DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull,
            Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        /// <summary>
        /// Pass-through accessors to the service; the message builders use the Mapper and
        /// ConfigRepository ones to read tanks and map models.
        /// </summary>
        public Valdelio.Dbsch.DataContext DbContext()
        {
            return _anywhereService.DbContext();
        }
        public AutoMapper.IMapper Mapper()
        {
            return _anywhereService.Mapper();
        }
        public Valdelio.Repositories.IConfigurationRepository ConfigRepository()
        {
            return _anywhereService.ConfigRepository();
        }

        /// <summary>
        /// QR token waiting to be sent. SendQrCodeRequest sets it, and Work reads it once when
        /// _updateQrCode is set.
        /// </summary>
        private string _qrCode { get; set; } = "";
        private bool _updateQrCode { get; set; } = false;
        /// <summary>
        /// Pending-send flags, set by the request methods or by Work's start sequence. Work clears
        /// each one just before its send, so several requests between two Work passes produce a
        /// single message.
        /// </summary>
        private bool _sendSettings { get; set; } = false;
        private bool _sendTankSetup { get; set; } = false;
        private bool _sendAlarm { get; set; } = false;
        private bool _sendDelivery { get; set; } = false;
        private bool _sendInventory { get; set; } = false;

        /// <summary>
        /// _bStart is true from UpdateConfig until Work finishes its start sequence.
        /// _bRegisterDeviceRequired starts true and is cleared only by a successful RegisterDevice.
        /// </summary>
        private bool _bStart { get; set; } = false;
        private bool _bRegisterDeviceRequired { get; set; } = true;

        // Send message intervals (minutes)
        private long UploadInterval { get; set; } = 10; // minutes
        // Start delay = 60 sec
        private long StartDelayInterval { get; set; } = 60; // seconds
        // Registration device interval = 2 minute
        private long RegisterDeviceInterval { get; set; } = 120; // seconds



        /// <summary>
        /// Creation of intance
        /// </summary>
        public AnywhereTask(Valdelio.Services.AnywhereService anywhereService)
        {
            // The provisioning endpoint and port are read once here. int.Parse throws if the port
            // setting is missing or not a number, so a bad setting makes construction fail.
            _anywhereService = anywhereService;

            GlobalDeviceEndpoint = new string(_anywhereService.Config()["Anywhere:ProvisioningEndpoint"]);
            GlobalDevicePort = int.Parse(_anywhereService.Config()["Anywhere:ProvisioningPort"]);

            Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task created");

            _qrCode = "";

            // InitialTime is in Unix seconds, UTC; UpdateConfig sets it again when it enables the
            // task.
            diagnostic.Status = _statusCreated;
            diagnostic.InitialTime = (new DateTimeOffset(DateTime.Now)).ToUniversalTime().ToUnixTimeSeconds();
        }

        /// <summary>
        /// Initializing of Anywhere task
        /// </summary>
        public void Initialize(CancellationToken stoppingToken)
        {
            // Stored for Work and the send methods. UpdateConfig then loads the settings and, when
            // the task is enabled, arms the start delay.
            _stoppingToken = stoppingToken;

            UpdateConfig();

            Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, "Anywhere Task  Initialized");
        }

        /// <summary>
        /// Deinitialization of Anywhere task
        /// </summary>
        public void Deinitialize()
        {
            Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, "Anywhere Task  Deinitialized");
        }

        /// <summary>
        /// QrCode requested
        /// </summary>
        public void SendQrCodeRequest(string rqCode)
        {
            // Only the latest token is kept, so a second request before Work runs replaces the
            // first. Unlike the other requests, no lost count is kept for QR codes.
            _qrCode = rqCode;
            _updateQrCode = true;
        }

        /// <summary>
        ///  Settings request
        /// </summary>
        public void SendSettingsRequest()
        {
            _sendSettings = true;
        }

        /// <summary>
        ///  Tank setup request
        /// </summary>
        public void SendTankSetupRequest()
        {
            _sendTankSetup = true;
        }


        /// <summary>
        /// Alarm request
        /// </summary>
        public void SendAlarmRequest()
        {
            // A flag that is still set means the previous alarm request has not been sent yet. The
            // new request merges into it and is counted as lost, but only while the task is
            // enabled. For example, two requests between Work passes raise Lost by one and produce
            // a single alarm message.
            if (_sendAlarm && IsEnabled())
            {
                diagnostic.TankAlarm.Lost++;
            }

            _sendAlarm = true;

            // Waiting stays 1 until Work sends the alarms successfully and sets it back to 0; a
            // failed send leaves it at 1.
            diagnostic.TankAlarm.Waiting = 1;
        }

        /// <summary>
        /// Delivery request
        /// </summary>
        public void SendDeliveryRequest()
        {
            // Uses the same merging and lost counting as SendAlarmRequest, applied to the delivery
            // counters.
            if (_sendDelivery && IsEnabled())
            {
                diagnostic.Delivery.Lost++;
            }
            _sendDelivery = true;

            diagnostic.Delivery.Waiting = 1;
        }

        /// <summary>
        /// Inventory request
        /// </summary>
        public void SendInventoryRequest()
        {
            // Work calls this itself every upload interval. While the device is unregistered, Work
            // returns before the send steps, so every periodic request after the first finds the
            // flag still set and adds one to Lost.
            if (_sendInventory && IsEnabled())
            {
                diagnostic.Inventory.Lost++;
            }

            _sendInventory = true;
            diagnostic.Inventory.Waiting = 1;
        }

        /// <summary>
        /// Is the Anywhere task enabled
        /// </summary>
        public bool IsEnabled()
        {
            return enabled > 0;
        }

        /// <summary>
        /// Updates readed Anywhere configuration
        /// </summary>
        public void UpdateConfig()
        {
            // Blocks on the asynchronous repository call, so the settings load runs synchronously
            // on the caller's thread.
            Valdelio.Models.SettingsModel settings = _anywhereService.ConfigRepository().GetSettingsAsync().Result;

            iotHub = settings.Anywhere.Hub;
            idScope = settings.Anywhere.Scope;
            deviceKey = settings.Anywhere.Key;
            deviceSerialId = settings.Feature.SerialNumber;
            enabled = settings.Anywhere.Enabled;

            // Empty hub, scope or key values are only logged. The method neither stops nor
            // disables the task because of them.
            if (iotHub.Length == 0 || idScope.Length == 0 || deviceKey.Length == 0)
            {
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Error, $"Anywhere configuration error");
                if (iotHub.Length == 0)
                    Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Error, $"Anywhere Task  iotHub length is zero");
                if (idScope.Length == 0)
                    Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Error, $"Anywhere Task  idScope length is zero");
                if (deviceKey.Length == 0)
                    Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Error, $"Anywhere Task  deviceKey length is zero");
            }

            Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task  IoT Hub: {iotHub}");

            if (enabled > 0)
            {
                // The outbound firewall port is opened only on the enabled path, before any
                // registration or send can run.
                int port = 8883;
                SecurityUtil.EnableFirewallOutputPort(port);
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task Initialize() open port {port}");

                // Arms the start sequence. Work does nothing until timeout shows
                // StartDelayInterval seconds. RegisterDeviceRequest marks the device as
                // unregistered and restarts registrationWatch.
                timeout.Start();
                _bStart = true;
                RegisterDeviceRequest();

                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task Enabled");

                // Counters are reset only when the task is enabled; disabling keeps the old counts
                // and just reports the disabled status.
                diagnostic.Reset();
                diagnostic.Status = _statusRegistrationWaiting;
                diagnostic.InitialTime = (new DateTimeOffset(DateTime.Now)).ToUniversalTime().ToUnixTimeSeconds();
            }
            else
            {
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task Disabled");

                diagnostic.Status = _statusDisabled;
            }
        }


        public DiagnosticAnywhereModel GetDiagnostic()
        {
            return diagnostic;
        }

        /// <summary>
        /// Main Anywhere process
        /// </summary>
        public async Task Work()
        {
            // Each call makes one pass and returns. Delays and retries move forward only because
            // the caller invokes Work again.
            if (!IsEnabled()) // is Anywhere enabled
            {
                diagnostic.Status = _statusDisabled;
                return;
            }

            // The start sequence runs once per enabling UpdateConfig. With StartDelayInterval at
            // 60 and timeout started in UpdateConfig, every call during the first 60 seconds
            // returns at the next check.
            if (_bStart)
            {
                // Delay function prvents multiple config updates on system start up process
                var delay = timeout.Elapsed;
                if (delay.TotalSeconds < StartDelayInterval)
                    return;

                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task  Work() start delay expired. Starting...");
                _bStart = false;

                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task  Work()  registering...");
                diagnostic.Status = _statusRegistering;
                // Success is read from the registration flag rather than from the return value. On
                // failure, registrationWatch is restarted so the next attempt waits the full
                // RegisterDeviceInterval.
                await RegisterDevice();

                if (!IsDeviceRegistered())
                {
                    registrationWatch.Restart();
                    Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task  Work()  start registration timer");
                    diagnostic.Status = _statusDiconnected;
                }
                else
                {
                    diagnostic.Status = _statusWorking;
                }

                // Restarting timeout starts the first upload interval. Setting the flags directly
                // queues one full upload without changing the lost or waiting counters.
                timeout.Restart();
                _sendDelivery = true;
                _sendAlarm = true;
                _sendSettings = true;
                _sendTankSetup = true;
                _sendInventory = true;
            }


            // With UploadInterval at 10, an inventory request is queued once more than 600 seconds
            // have passed since the last restart. This also happens while the device is
            // unregistered.
            var time = timeout.Elapsed;
            if (time.TotalSeconds > (UploadInterval * 60) && !_stoppingToken.IsCancellationRequested)
            {
                SendInventoryRequest();
                timeout.Restart();
            }

            // While unregistered, no queued message is sent and the flags stay set until
            // registration succeeds. Attempts are spaced by registrationWatch: with
            // RegisterDeviceInterval at 120, there is at most one attempt per 120 seconds after
            // the last request or failure.
            if (!IsDeviceRegistered())
            {
                diagnostic.Status = _statusDiconnected;

                var regTime = registrationWatch.Elapsed;
                if (regTime.TotalSeconds < RegisterDeviceInterval)
                    return;

                bool registrationResult = await RegisterDevice();
                if (registrationResult)
                {
                    registrationWatch.Stop();
                    diagnostic.Status = _statusWorking;
                }
                else
                    registrationWatch.Restart();

                // Returns even after a successful registration, so the queued messages go out on
                // the next call.
                return;
            }


            // Send QR code if new available
            if (_updateQrCode && !_stoppingToken.IsCancellationRequested)
            {
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Debug2, $"Anywhere Task  Work()  QR={_qrCode}");
                _updateQrCode = false;
                bool result = await QrCodeSending(_qrCode);
                if (!result)
                    diagnostic.Status = _statusDiconnected;
            }

            if (_sendSettings && !_stoppingToken.IsCancellationRequested)
            {
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Debug2, $"Anywhere Task  Work()  updateSettings");
                _sendSettings = false;
                bool result = await SiteSetupSending();
                if (!result)
                    diagnostic.Status = _statusDiconnected;
            }

            if (_sendTankSetup && !_stoppingToken.IsCancellationRequested)
            {
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Debug2, $"Anywhere Task  Work()  updateTankSetup");
                _sendTankSetup = false;
                bool result = await TankSetupSending();
                if (!result)
                    diagnostic.Status = _statusDiconnected;
            }

            if (_sendAlarm && !_stoppingToken.IsCancellationRequested)
            {
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Debug2, $"Anywhere Task  Work()  sendAlarm");
                _sendAlarm = false;
                bool res = await TankAlarmSending();
                // Only a successful send clears Waiting, increments Uploaded and stamps SendTime
                // in Unix seconds, UTC.
                if (res)
                {
                    diagnostic.TankAlarm.Waiting = 0;
                    diagnostic.TankAlarm.Uploaded++;
                    diagnostic.TankAlarm.SendTime = (new DateTimeOffset(DateTime.Now)).ToUniversalTime().ToUnixTimeSeconds();
                }
                else
                    diagnostic.Status = _statusDiconnected;
            }

            if (_sendDelivery && !_stoppingToken.IsCancellationRequested)
            {
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Debug2, $"Anywhere Task  Work()  sending Delivery");
                _sendDelivery = false;
                bool sendRes = await DeliverySending();
                if (sendRes)
                {
                    diagnostic.Delivery.Waiting = 0;
                    diagnostic.Delivery.Uploaded++;
                    diagnostic.Delivery.SendTime = (new DateTimeOffset(DateTime.Now)).ToUniversalTime().ToUnixTimeSeconds();

                }
                else
                    diagnostic.Status = _statusDiconnected;
            }

            // Inventory is sent last in a pass, after alarms and deliveries, and its counters
            // follow the same success-only rule.
            if (_sendInventory && !_stoppingToken.IsCancellationRequested)
            {
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Debug2, $"Anywhere Task  Work()  sending inventory ");
                _sendInventory = false;
                bool res = await InventorySending();

                if (res)
                {
                    diagnostic.Inventory.Waiting = 0;
                    diagnostic.Inventory.Uploaded++;
                    diagnostic.Inventory.SendTime = (new DateTimeOffset(DateTime.Now)).ToUniversalTime().ToUnixTimeSeconds();
                }
                else
                    diagnostic.Status = _statusDiconnected;
            }
        }


        /// <summary>
        /// Qr Code sending to Azure
        /// </summary>
        private async Task<bool> QrCodeSending(string token)
        {
            // The message type string goes both into the header and into the send log in
            // SendMessage.
            MessagePairingAnywhere pairingMessage = new MessagePairingAnywhere();
            string messageType = "accessKey";

            SetMessageHeader(pairingMessage, messageType);

            PairingAnywhere pairing = new PairingAnywhere();
            pairing.DeviceId = deviceSerialId;
            pairing.Token = token;
            // The pairing expires 15 minutes after the message is built. The time is UTC, and the
            // T and Z in the format string are copied as literal text.
            pairing.Expiration = DateTime.UtcNow.AddMinutes(15).ToString("yyyy-MM-ddTHH:mm:ssZ");

            // Blocking settings read, used only for the site name shown with the pairing.
            SettingsModel settings = _anywhereService.ConfigRepository().GetSettingsAsync().Result;
            pairing.SiteName = settings.Site.SiteName;

            pairingMessage.Pairing = pairing;

            string pairingJson = System.Text.Json.JsonSerializer.Serialize(pairingMessage, jsonOptions);

            // The full JSON, token included, is logged only when the module level value is at
            // least 4; otherwise only a short info line is written.
            if ((int)Logger.ModuleLevel(Logger.MIdAnywhereServ) >= 4)
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Debug1, $"Anywhere Task  QrCodeSending() pairingJson={pairingJson}");
            else
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task is sending QR code");

            bool result = await SendMessage(pairingJson, messageType);

            return result;
        }



        /// <summary>
        /// Inventory sending
        /// </summary>
        private async Task<bool> InventorySending()
        {
            MessageInventoryAnywhere inventoryMessage = new MessageInventoryAnywhere();
            string messageType = "tanksInventory";

            SetMessageHeader(inventoryMessage, messageType);

            // Each enabled tank adds one entry, mapped by AutoMapper from the live ATG data for
            // its tank number; disabled tanks are skipped.
            List<TankRepositoryModel> tanks = await ConfigRepository().GetTanksAsync();
            foreach (var tank in tanks)
            {
                if (tank.Enabled)
                {
                    InventoryModelAnywhere inv = Mapper().Map<InventoryModelAnywhere>(_anywhereService.Atg().GetTankData(tank.TankNumber));
                    inventoryMessage.Data.InventoryList.Add(inv);

                    // A shutdown in the middle of the loop returns false before anything is sent,
                    // and Work then sets the disconnected status.
                    if (_stoppingToken.IsCancellationRequested)
                        return false;
                }
            }

            // When no tank is enabled, a message with an empty list is still serialized and sent.
            string inventoryJson = System.Text.Json.JsonSerializer.Serialize(inventoryMessage, jsonOptions);
            Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Debug, $"Anywhere Task  InventorySending() inventoryJson={inventoryJson}");
            bool result = await SendMessage(inventoryJson, messageType);

            return result;
        }


        /// <summary>
        /// Delivery sending
        /// </summary>
        private async Task<bool> DeliverySending()
        {
            MessageDeliveryAnywhere deliveryMessage = new MessageDeliveryAnywhere();
            string messageType = "tanksDelivery";

            SetMessageHeader(deliveryMessage, messageType);

            List<TankRepositoryModel> tanks = await ConfigRepository().GetTanksAsync();
            foreach (var tank in tanks)
            {
                // A tank is included only if it is enabled and both its own number and its stored
                // delivery's tank number are non-zero. The message is sent even when no tank
                // qualifies.
                if (tank.Enabled && tank.TankNumber != 0 && tank.Delivery.TankNumber != 0)
                {
                    DeliveryModelAnywhere deliv = Mapper().Map<DeliveryModelAnywhere>(tank.Delivery);

                    deliveryMessage.Data.DeliveryList.Add(deliv);
                }
            }

            string deliveryJson = System.Text.Json.JsonSerializer.Serialize(deliveryMessage, jsonOptions);

            Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Debug, $"Anywhere Task  DeliverySending() deliveryJson={deliveryJson}");
            bool result = await SendMessage(deliveryJson, messageType);
            return result;
        }


        /// <summary>
        /// Tank alarm sending
        /// </summary>
        private async Task<bool> TankAlarmSending()
        {
            MessageTankAlarmAnywhere tankAlarmsMessage = new MessageTankAlarmAnywhere();
            string messageType = "tanksAlarm";

            SetMessageHeader(tankAlarmsMessage, messageType);

            List<TankRepositoryModel> tanks = await ConfigRepository().GetTanksAsync();
            foreach (var tank in tanks)
            {
                // Uses the same filter as the delivery message, applied to the stored tank alarm's
                // tank number.
                if (tank.Enabled && tank.TankNumber != 0 && tank.TankAlarm.TankNumber != 0)
                {
                    TankAlarmModelAnywhere tAlarm = Mapper().Map<TankAlarmModelAnywhere>(tank.TankAlarm);
                    // Ullage and weight are overwritten with the current ATG measurement,
                    // replacing whatever the mapping produced for those two fields.
                    MeasurementModel measurement = _anywhereService.Atg().GetTankData(tank.TankNumber);
                    tAlarm.Ullage = measurement.Ullage;
                    tAlarm.Weight = measurement.Weight;
                    tankAlarmsMessage.Data.AlarmList.Add(tAlarm);

                    if (_stoppingToken.IsCancellationRequested)
                        return false;
                }
            }

            string tankAlarmJson = System.Text.Json.JsonSerializer.Serialize(tankAlarmsMessage, jsonOptions);

            Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Debug, $"Anywhere Task  TankAlarmSending() tankAlarmJson={tankAlarmJson}");
            bool result = await SendMessage(tankAlarmJson, messageType);
            return result;
        }

        /// <summary>
        /// Site setting sending
        /// </summary>
        private async Task<bool> SiteSetupSending()
        {
            MessageSiteSettingsAnywhere siteSetupMessage = new MessageSiteSettingsAnywhere();
            string messageType = "siteSetup";

            SetMessageHeader(siteSetupMessage, messageType);

            // Blocking settings read; the software version, site headers and mapped system setup
            // all come from this one snapshot.
            SettingsModel settings = _anywhereService.ConfigRepository().GetSettingsAsync().Result;

            siteSetupMessage.Settings.SoftwareVersion = settings.SofwareVersion;

            siteSetupMessage.Settings.SiteName = settings.Site.SiteName;
            siteSetupMessage.Settings.Header1 = settings.Site.Header1;
            siteSetupMessage.Settings.Header2 = settings.Site.Header2;
            siteSetupMessage.Settings.Header3 = settings.Site.Header3;
            siteSetupMessage.Settings.MaglinkType = settings.Site.MaglinkType;

            siteSetupMessage.Settings.SetupData = Mapper().Map<SetupDataAnywhere>(settings.System);

            // Every tank number is listed, enabled or not, unlike in the inventory, alarm and
            // delivery messages.
            List<TankRepositoryModel> tanks = await ConfigRepository().GetTanksAsync();
            foreach (var tank in tanks)
            {
                long tankId = tank.TankNumber;
                siteSetupMessage.Settings.Tanks.Add(tankId);
            }

            string siteSetupJson = System.Text.Json.JsonSerializer.Serialize(siteSetupMessage, jsonOptions);

            Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Debug, $"Anywhere Task  SiteSetupSending() siteSetupJson={siteSetupJson}");
            bool result = await SendMessage(siteSetupJson, messageType);

            return result;
        }


        /// <summary>
        /// Tank setup sending
        /// </summary>
        private async Task<bool> TankSetupSending()
        {
            MessageTankSetupAnywhere tankSetupMessage = new MessageTankSetupAnywhere();
            string messageType = "tanksSetup";

            SetMessageHeader(tankSetupMessage, messageType);

            // Every tank is mapped as a whole, with no filter on enabled state or tank number.
            List<TankRepositoryModel> tanks = await ConfigRepository().GetTanksAsync();
            foreach (var tank in tanks)
            {
                TankSetupModelAnywhere tS = Mapper().Map<TankSetupModelAnywhere>(tank);
                tankSetupMessage.Data.TankSetupList.Add(tS);
            }

            string tankSetupJson = System.Text.Json.JsonSerializer.Serialize(tankSetupMessage, jsonOptions);

            Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Debug, $"Anywhere Task  TankSetupSending() tankSetupJson={tankSetupJson}");
            bool result = await SendMessage(tankSetupJson, messageType);

            return result;
        }



        /// <summary>
        /// Sets header of the Anywhere message
        /// </summary>
        private void SetMessageHeader(HeaderAnywhere message, string messageType)
        {
            // Every builder calls this before filling the body, so all messages carry the same
            // device id and a UTC timestamp to the second.
            message.DeviceId = deviceSerialId;
            message.Time = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
            message.MessageType = messageType;
        }



        /// <summary>
        /// Creates derived key
        /// </summary>
        /// <returns></returns>
        private string CreateDerivedKey()
        {
            // The device key is an HMAC-SHA256 over the UTF-8 serial number, keyed with the
            // Base64-decoded deviceKey, and the result is Base64-encoded. The 32-byte hash always
            // encodes to 44 characters. It is recomputed for each registration and each message. A
            // deviceKey that is not valid Base64 makes Convert.FromBase64String throw
            // FormatException to the caller.
            byte[] keyBytes = Encoding.UTF8.GetBytes(deviceSerialId); // Message in UTF-8
            byte[] key = Convert.FromBase64String(deviceKey); // from Base64 

            using var hmac = new HMACSHA256(key);
            byte[] hashBytes = hmac.ComputeHash(keyBytes);

            string encoded = Convert.ToBase64String(hashBytes);
            return encoded;
        }

        /// <summary>
        /// Is device registered
        /// </summary>
        /// <returns>
        /// true if device is registered
        /// </returns>
        private bool IsDeviceRegistered()
        {
            // Registered state is just the inverse of the request flag; no live connection is
            // checked.
            return !_bRegisterDeviceRequired;
        }

        /// <summary>
        /// Asks if the device should be registered.
        /// registrationWatch.Elapsed is not updated if _bRegisterDeviceRequired is false.
        /// </summary>
        private void RegisterDeviceRequest(bool request = true)
        {
            // SendMessage calls this with the default true after each open, send or close failure,
            // which also restarts the retry spacing. RegisterDevice passes false after a
            // successful registration.
            _bRegisterDeviceRequired = request;
            if(_bRegisterDeviceRequired)
                registrationWatch.Restart();
        }


        /// <summary>
        /// Logs the serial id, the scope and the port after a provisioning exception; derivedKey is
        /// accepted but not written to the log.
        /// </summary>
        private void DisplayRegistrationPramaters(string derivedKey, int port)
        {
            Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task        deviceSerialId: {deviceSerialId}");
            Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task              id Scope: {idScope}");
            Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task    transportMQTT port: {port}");
        }

        /// <summary>
        /// Device registration process
        /// </summary>
        private async Task<bool> RegisterDevice()
        {
            // The order matters: the key is derived, the transport is set to the configured port,
            // and the endpoint is probed, all before a provisioning client is created.
            string derivedKey = CreateDerivedKey();

            SecurityProvider security = new SecurityProviderSymmetricKey(deviceSerialId, derivedKey, null);
            // MQTT over TCP, with the SDK falling back to MQTT over WebSocket as the fallback
            // option selects.
            ProvisioningTransportHandlerMqtt transport = new ProvisioningTransportHandlerMqtt(TransportFallbackType.TcpWithWebSocketFallback);
            transport.Port = GlobalDevicePort;

            // Uses a 5-second TCP probe. If the probe fails, the method returns false without
            // contacting the provisioning service.
            bool isReachable = await IsPortOpenAsync(GlobalDeviceEndpoint, transport.Port);

            if (!isReachable)
            {
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task  Device Registration skipped. Server {GlobalDeviceEndpoint}:{transport.Port} is not accessible.");
                return false;
            }

            ProvisioningDeviceClient pdc = ProvisioningDeviceClient.Create(GlobalDeviceEndpoint, idScope, security, transport);

            DeviceRegistrationResult result;
            try
            {
                // RegisterAsync observes the stopping token. Each exception it throws is logged
                // and turned into false, so Work and SendMessage only see the boolean.
                result = await pdc.RegisterAsync(_stoppingToken);
            }
            catch (IotHubCommunicationException e)
            {
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task  RegisterDevice() RegisterAsync IotHubCommunicationException: {e.Message}");
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task  RegisterDevice() RegisterAsync IotHubCommunicationException details: {e.InnerException?.Message}");
                return false;
            }
            catch (ProvisioningTransportException e)
            {
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task  RegisterDevice() RegisterAsync ProvisioningTransportException: {e.Message}");
                if (e.InnerException != null)
                    Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task  RegisterDevice() RegisterAsync ProvisioningTransportException inner exception: {e.InnerException.Message}");
                DisplayRegistrationPramaters(derivedKey, transport.Port);
                return false;
            }
            catch (Exception e)
            {
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task  RegisterDevice() RegisterAsync exception: {e.Message}");
                if (e.InnerException != null)
                    Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task  RegisterDevice() RegisterAsync inner exception: {e.InnerException}");
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task  RegisterDevice() RegisterAsync exception fullname: {e.GetType().FullName}");
                DisplayRegistrationPramaters(derivedKey, transport.Port);
                return false;
            }

            // A cancellation noticed after RegisterAsync returns still counts as a failure and
            // leaves the device unregistered.
            if (_stoppingToken.IsCancellationRequested)
                return false;

            // Only the Assigned status counts as success; any other status returns false and
            // leaves the flag unchanged.
            if (result.Status != ProvisioningRegistrationStatusType.Assigned)
            {
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task  RegisterDevice()  RegisterAsync  status {result.Status}");
                return false;
            }

            // A different device id only logs a warning. Registration still succeeds, and messages
            // keep using deviceSerialId.
            if (result.DeviceId != deviceSerialId)
            {
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Warning, $"Anywhere Task  RegisterDevice() Wrong registered device Id {result.DeviceId} instead of {deviceSerialId}");
            }

            // The assigned hub replaces iotHub in this field, and SendMessage connects to it from
            // then on; nothing here writes it back to the settings.
            if (result.AssignedHub != iotHub)
            {
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Warning, $"Anywhere Task  RegisterDevice() New IoT Hub addres changing {iotHub}->{result.AssignedHub} for device Id {result.DeviceId}");
                iotHub = result.AssignedHub;
            }

            // Clearing the flag is the only way IsDeviceRegistered becomes true.
            RegisterDeviceRequest(false);

            Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, "Anywhere Task  RegisterDevice()  device REGISTERED ");
            return true;
        }


        // Timout wrapper for check server connection before the communitation with it
        public static async Task<bool> IsPortOpenAsync(string host, int port, int timeoutMilliseconds = 5000)
        {
            // Races the connect against a delay of timeoutMilliseconds, so with the default 5000
            // the probe gives up after 5 seconds. The connect task is compared, not awaited, so a
            // connect that fails within the window reaches the Connected check and returns false
            // without throwing.
            try
            {
                using (var client = new TcpClient())
                {
                    var connectTask = client.ConnectAsync(host, port);

                    var completedTask = await Task.WhenAny(connectTask, Task.Delay(timeoutMilliseconds));

                    if (completedTask == connectTask)
                    {
                        if (client.Connected)
                        {
                            Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Debug, $"Anywhere Task  IsPortOpenAsync() {host}:{port} is accessible");
                            return true;
                        }
                        else
                        {
                            Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Warning, $"Anywhere Task  IsPortOpenAsync() {host}:{port} is CLOSED");
                            return false;
                        }
                    }
                    else
                    {
                        // Timeout
                        Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Warning, $"Anywhere Task  IsPortOpenAsync() {host}:{port} is CLOSED (Timeout)");
                        // On timeout the pending connect is abandoned, and leaving the using block
                        // disposes the client.
                        return false;
                    }
                }
            }

            catch (SocketException ex)
            {
                // A SocketException, a cancellation and any other error are each logged and mapped
                // to false, so callers only handle the boolean.
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Warning, $"Anywhere Task  IsPortOpenAsync() ErrorCode:{ex.ErrorCode} SocketException: {ex.Message} ");
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Warning, $"Anywhere Task  IsPortOpenAsync() port: {port}  on {host} is UNAVAILABLE");
                return false;
            }
            catch (OperationCanceledException)
            {
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Warning, $"Anywhere Task  IsPortOpenAsync() port: {port} on {host} is CLOSED (Timeout exception)");
                return false;
            }
            catch (Exception e)
            {
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Warning, $"Anywhere Task  IsPortOpenAsync() excpetion: {e.Message}");
                return false;
            }
        }

        /// <summary>
        /// Sending message to the server
        /// </summary>
        private async Task<bool> SendMessage(string messageJson, string messageType)
        {
            // A send on an unregistered device first registers inline, without the
            // RegisterDeviceInterval spacing that Work applies. For example, if the alarm send
            // fails, the delivery send in the same Work pass registers again at once.
            if (!IsDeviceRegistered())
            {
                bool res = await RegisterDevice();
                if (!res)
                {
                    Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task  SendMessage() type: {messageType} skipped. Device registration failed.");
                    return false;
                }
            }


            if (messageJson == null)
            {
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Warning, $"Anywhere Task  SendMessage() no data to send");
                return false;
            }



            // A new client with a freshly derived key is created for every message. iotHub is
            // either the configured hub or the one assigned at registration.
            DeviceAuthenticationWithRegistrySymmetricKey auth = new DeviceAuthenticationWithRegistrySymmetricKey(deviceSerialId, CreateDerivedKey());
            DeviceClient deviceClient = DeviceClient.Create(iotHub, auth, TransportType.Mqtt);

            try
            {
                await deviceClient.OpenAsync(_stoppingToken);
            }
            catch (IotHubCommunicationException e)
            {
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task  SendMessage() OpenAsync IotHubCommunicationException: {e.Message}");
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task  SendMessage() OpenAsync IotHubCommunicationException details: {e.InnerException?.Message}");
                // An open failure requests re-registration, so the next send or Work pass
                // provisions again before it connects.
                RegisterDeviceRequest();
                return false;
            }
            catch (Exception e)
            {
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task  SendMessage() type: {messageType}  device client open  exception: {e.Message}");
                deviceClient.Dispose();
                RegisterDeviceRequest();
                return false;
            }

            if (_stoppingToken.IsCancellationRequested)
                return false;

            var telemetryMessage = new Microsoft.Azure.Devices.Client.Message(Encoding.UTF8.GetBytes(messageJson))
            {
                ContentType = "application/json",
                ContentEncoding = "utf-8",             
            };

            // Set MQTT topic
            string mqttTopic = $"devices/{deviceSerialId}/messages";
            // Adds a property named $.mqtt.topic that carries the device's messages topic path,
            // built from the serial id.
            telemetryMessage.Properties["$.mqtt.topic"] = mqttTopic;

            // Decoded copy of the body, used only by the debug log line at the end.
            string messageBody = Encoding.UTF8.GetString(telemetryMessage.GetBytes());

            try
            {
                // A send failure requests re-registration, just as an open failure does.
                await deviceClient.SendEventAsync(telemetryMessage, _stoppingToken);
            }
            catch (IotHubCommunicationException e)
            {
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task  SendMessage() SendEventAsync IotHubCommunicationException: {e.Message}");
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task  SendMessage() SendEventAsync IotHubCommunicationException details: {e.InnerException?.Message}");
                RegisterDeviceRequest();
                return false;
            }
            catch (Exception e)
            {
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task  SendMessage() type: {messageType}  event sending exception: {e.Message}");
                await deviceClient.CloseAsync();
                deviceClient.Dispose();
                RegisterDeviceRequest();
                return false;
            }

            // Even after SendEventAsync has completed, a close failure returns false and requests
            // re-registration, so Work reports the item as not sent and leaves its Waiting count
            // set.
            try
            {
                await deviceClient.CloseAsync();
            }
            catch (Exception e)
            {
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Info, $"Anywhere Task  SendMessage() type: {messageType} device client close exception: {e.Message}");
                deviceClient.Dispose();
                RegisterDeviceRequest();
                return false;
            }

            deviceClient.Dispose();

            // The full body is logged only when the module level value is 4 or above; otherwise
            // only the message type is logged.
            if ((int)Logger.ModuleLevel(Logger.MIdAnywhereServ) >= 4)
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Debug1, $"Anywhere Task  SendMessage() type: {messageType}  sent message: {messageBody}");
            else
                Logger.Log(Logger.MIdAnywhereServ, Logger.Level.Debug, $"Anywhere Task  SendMessage() type: {messageType}  sent message");

            // Returns true only after the open, send and close have all succeeded.
            return true;
        }
    }
}
