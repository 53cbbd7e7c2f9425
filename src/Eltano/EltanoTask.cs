/*
 * Uploads unsent alarm, sales, delivery and tank-measurement rows as CSV files to the FTP or SFTP
 * server given in the Eltano settings, and stamps each uploaded row's EltanoOn with the send time.
 * Outside callers only raise flags through NewReport, SendAlarmRequest and UpdateConfig. Each call
 * to Work turns those flags and a stopwatch into send decisions, but only after Initialize has run
 * and a five-minute start delay has passed. SendCsvFiles builds one client per send, always runs
 * the alarm sender and runs the other three only for full reports, repeating while any sender left
 * more than 500 rows behind. The three StatusToEltano methods turn device status words into the
 * numeric alarm codes written to the alarms file.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;
using Valdelio.Profiles;
using Valdelio.Repositories;
using Valdelio.Services;
using Microsoft.EntityFrameworkCore;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;


namespace Valdelio.Eltano {

    public class EltanoTask {

        private EltanoService _eltanoService;

        /// <summary>
        /// Minutes between full uploads, compared by Work against stopwatch seconds times 60. It is
        /// reset from settings after each full send, or capped at 3 after a failed one.
        /// </summary>
        private long UploadInterval;
        /// <summary>
        /// Minutes to wait after Initialize before anything is sent. Initialize sets 5, and Work
        /// sets it to 0 once that time has passed, which is what unblocks sending.
        /// </summary>
        private long UploadStartDelay;
        /// <summary>
        /// Set by a sender when its table still had more than 500 unsent rows. SendCsvFiles clears
        /// it at the start of each pass and repeats the pass while it is true.
        /// </summary>
        private Boolean MoreFilesToSend;

        /// <summary>
        /// False when server, port, user or Id is missing, with Id "0" also counting as missing. In
        /// that case Work clears its flags without uploading.
        /// </summary>
        private Boolean EltanoEnabled;

        /// <summary>
        /// These pass through to the service. Each sender takes its context from here once and
        /// queries and saves through that same instance, so the entities it stamps are tracked by
        /// the context that saves them.
        /// </summary>
        public DataContext DbContext() {
            return _eltanoService.DbContext();
        }

        public IMapper Mapper() {
            return _eltanoService.Mapper();
        }

        public IConfigurationRepository ConfigRepository() {
            return _eltanoService.ConfigRepository();
        }

        /// <summary>
        /// Requests a full upload of all four file types. It is set by NewReport, by the interval
        /// timer and by the end of the start delay.
        /// </summary>
        public Boolean ReadyToSendCsvFiles { get; set; }

        /// <summary>
        /// Requests an alarm-only upload. An alarm request alone does not restart the interval
        /// stopwatch.
        /// </summary>
        public Boolean ReadyToSendAlarmCsvFiles { get; set; }

        /// <summary>
        /// Set by UpdateConfig and also forces a full upload. If it turns true while SendCsvFiles
        /// is running, the send loop stops at its next check.
        /// </summary>
        public Boolean updateConfig { get; set; }

        /// <summary>
        /// Measures time since the last full-upload request was served. Initialize starts it, Work
        /// restarts it, and both the interval and the start delay are measured against it.
        /// </summary>
        private Stopwatch timeout = new Stopwatch();

        public EltanoTask(EltanoService eltanoService) {
            _eltanoService = eltanoService;
        }

        /// <summary>
        /// Must run before Work. It reads settings, blocking on the async call, sets the 5-minute
        /// start delay and starts the stopwatch that Work's timers read.
        /// </summary>
        public void Initialize() {
            SettingsModel settings = _eltanoService.ConfigRepository().GetSettingsAsync().Result;
            UploadStartDelay = 5;
            UploadInterval = settings.Eltano.UploadInterval;
            EltanoEnabled = !(settings.Eltano.Server == "" || settings.Eltano.Port == 0 || settings.Eltano.User == "" || settings.Eltano.Id == "" || settings.Eltano.Id == "0");

            timeout.Start();

            Logger.Log(Logger.Subsystems.Cloud, Logger.Level.Info, string.Format($"Eltano: init: en:{EltanoEnabled} h:[{settings.Eltano.Server}:{settings.Eltano.Port}] id:{settings.Eltano.Id} us:[{settings.Eltano.User}] ui:{settings.Eltano.UploadInterval} sftp:{settings.Eltano.EnableSsl}"));
        }

        public void Deinitialize() {

        }

        /// <summary>
        /// Only raises a flag; the settings themselves are reread by the next Work call that sends.
        /// </summary>
        public void UpdateConfig() {
            updateConfig = true;
        }

        public void SendAlarmRequest() {
            ReadyToSendAlarmCsvFiles = true;
        }

        public void NewReport() {
            ReadyToSendCsvFiles = true;
        }

        /// <summary>
        /// Flag requests wait until the start delay has ended. After that, settings are reread, the
        /// enabled test is recomputed, the upload runs, the interval is chosen from the result, and
        /// all three flags are cleared together, so requests raised before that point are served by
        /// this one send. The timer checks at the end only raise ReadyToSendCsvFiles; the send
        /// itself happens on a later call.
        /// </summary>
        public async Task Work(CancellationToken stoppingToken) {
            Boolean uploadSuccess = true;

            if (ReadyToSendCsvFiles == true || ReadyToSendAlarmCsvFiles == true || updateConfig == true) {

                // While UploadStartDelay is still 5, the flags stay set and are served after the
                // delay ends.
                if (UploadStartDelay == 0) {
                    SettingsModel settings = _eltanoService.ConfigRepository().GetSettingsAsync().Result;

                    // In offline mode the method returns with all flags still set and skips the
                    // timer checks below. The requests are therefore retried on every call until
                    // offline mode is turned off.
                    if (settings.System.SldOfflineMode) {
                        return;
                    }

                    // Recomputed here so that settings changed since Initialize take effect. A
                    // disabled setup skips the upload but still clears the flags below.
                    EltanoEnabled = !(settings.Eltano.Server == "" || settings.Eltano.Port == 0 || settings.Eltano.User == "" || settings.Eltano.Id == "" || settings.Eltano.Id == "0");

                    if (updateConfig == true) {
                        Logger.Log(Logger.Subsystems.Cloud, Logger.Level.Info, string.Format($"Eltano: config: p_en:{EltanoEnabled} p_ui:{UploadInterval} h:[{settings.Eltano.Server}:{settings.Eltano.Port}] id:{settings.Eltano.Id} us:[{settings.Eltano.User}] ui:{settings.Eltano.UploadInterval} sftp:{settings.Eltano.EnableSsl}"));
                    }

                    // Only full-upload requests restart the interval. An alarm-only send leaves
                    // the stopwatch running, so the next full upload stays on schedule.
                    if (ReadyToSendCsvFiles == true || updateConfig == true) {
                        timeout.Restart();
                    }

                    if (EltanoEnabled) {
                        // The third argument selects all four file types for a full request and
                        // alarms only otherwise.
                        uploadSuccess = await SendCsvFiles(settings, stoppingToken, (ReadyToSendCsvFiles == true || updateConfig == true));
                    }

                    // After a failed full send, the next attempt is brought forward: with a
                    // configured interval of 15 the wait becomes 3 minutes, and with 2 it stays 2.
                    // A success restores the configured value. Because SendCsvFiles returns false
                    // when UpdateConfig is called during a send, that case also gets the short
                    // wait.
                    if (ReadyToSendCsvFiles == true || updateConfig == true) {
                        if (uploadSuccess) {
                            UploadInterval = settings.Eltano.UploadInterval;
                        } else {
                            UploadInterval = settings.Eltano.UploadInterval < 3 ? settings.Eltano.UploadInterval : 3;
                        }
                    }

                    // All flags are cleared even on failure; retries come only from the shortened
                    // interval.
                    ReadyToSendCsvFiles = false;
                    ReadyToSendAlarmCsvFiles = false;
                    updateConfig = false;
                }

            }

            // UploadInterval is in minutes and Elapsed in seconds, so an interval of 15 fires
            // after 900 s. The flag keeps being set on each call until a send restarts the
            // stopwatch.
            if (timeout.Elapsed.TotalSeconds > UploadInterval * 60) {
                ReadyToSendCsvFiles = true;
            }

            // Fires once. At 300 s after Initialize, the delay drops to 0, which makes this test
            // false from then on, and a full upload is requested.
            if (timeout.Elapsed.TotalSeconds > UploadStartDelay * 60 && UploadStartDelay > 0) {
                UploadStartDelay = 0;
                ReadyToSendCsvFiles = true;
            }
        }

        /// <summary>
        /// Returns false if any step failed or if updateConfig was set by the end. It returns true
        /// when every sender that ran succeeded, including when all of them had nothing to send.
        /// Each sender connects the shared client only when it has rows, and the client is
        /// disconnected once, after the loop.
        /// </summary>
        private async Task<Boolean> SendCsvFiles(SettingsModel settings, CancellationToken stoppingToken, Boolean allCsvFileTypes) {
            SimpleFtpClientConfig config = new SimpleFtpClientConfig();
            config.Host = settings.Eltano.Server;
            config.Port = (int)settings.Eltano.Port;
            config.User = settings.Eltano.User;
            config.Password = settings.Eltano.Password;
            // TransferMode 1 selects passive mode; any other value gives active mode.
            config.Passive = settings.Eltano.TransferMode == 1;

            Boolean success = false;
            ISimpleFtpClient? client;
            // EnableSsl picks the SFTP client; both clients use the same host, port, user and
            // password.
            if (settings.Eltano.EnableSsl) {
                client = new SimpleSFtpClient(config);
            } else {
                client = new SimpleFtpClient(config);
            }

            if (client == null) {
                Logger.Log(Logger.Subsystems.Cloud, Logger.Level.Info, $"EltanoTask.SendCsvFiles() {allCsvFileTypes} {stoppingToken.IsCancellationRequested} - no FTP client {settings.Eltano.EnableSsl}");
                return false;
            }

            Logger.Log(Logger.Subsystems.Cloud, Logger.Level.Info, $"EltanoTask.SendCsvFiles() {allCsvFileTypes} {stoppingToken.IsCancellationRequested} {settings.Eltano.EnableSsl}");

            // Each pass sends at most one 500-row file per type. For example, 1200 unsent sales
            // rows take three passes of 500, 500 and 200, because the sender sets MoreFilesToSend
            // while its count was above 500.
            do {
                MoreFilesToSend = false;

                // When cancellation is requested, the sender is skipped and success keeps its
                // previous value. On the first pass that value is false, so the loop ends at the
                // check below.
                if (!stoppingToken.IsCancellationRequested) {
                    success = await SendTankAlarmsCsvFiles(client, settings);
                    // The pause is 300 ms when more file types follow and 1200 ms for an
                    // alarm-only send. Task.Delay throws if the token is cancelled during the
                    // wait, which ends the method with that exception.
                    await Task.Delay(allCsvFileTypes ? 300 : 1200, stoppingToken);
                }

                // A failed upload or a config change stops the remaining file types of this send.
                // Their rows stay unsent and go out in a later send.
                if (updateConfig == true || success == false) {
                    Logger.Log(Logger.Subsystems.Cloud, Logger.Level.Info, $"EltanoTask.SendCsvFiles() Alarms - STOP {updateConfig} {success}");
                    break;
                }

                // Full reports send transactions, deliveries and measurements, in that order,
                // after the alarms.
                if (allCsvFileTypes == true) {
                    if (!stoppingToken.IsCancellationRequested) {
                        success = await SendTransactionsCsvFiles(client, settings);
                        await Task.Delay(300, stoppingToken);
                    }

                    if (updateConfig == true || success == false) {
                        Logger.Log(Logger.Subsystems.Cloud, Logger.Level.Info, $"EltanoTask.SendCsvFiles() Trans - STOP {updateConfig} {success}");
                        break;
                    }

                    if (!stoppingToken.IsCancellationRequested) {
                        success = await SendDeliveriesCsvFiles(client, settings);
                        await Task.Delay(300, stoppingToken);
                    }

                    if (updateConfig == true || success == false) {
                        Logger.Log(Logger.Subsystems.Cloud, Logger.Level.Info, $"EltanoTask.SendCsvFiles() Deliv - STOP {updateConfig} {success}");
                        break;
                    }

                    if (!stoppingToken.IsCancellationRequested) {
                        success = await SendMeasurementsCsvFiles(client, settings);
                        await Task.Delay(300, stoppingToken);
                    }

                    if (updateConfig == true || success == false) {
                        Logger.Log(Logger.Subsystems.Cloud, Logger.Level.Info, $"EltanoTask.SendCsvFiles() Measurements - STOP {updateConfig} {success}");
                        break;
                    }
                }
            } while (MoreFilesToSend == true && !stoppingToken.IsCancellationRequested);

            // The client is only connected if some sender had rows; senders with nothing to send
            // never open it.
            if (client.IsConnected()) {
                client.Disconnect();
            }

            // Reporting failure on a config change makes Work use the short retry interval, so the
            // new settings are used soon.
            if (updateConfig == true) {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Counts unsent rows first, so an empty table returns true without connecting. Otherwise
        /// it uploads the 500 lowest-Id unsent rows as one CSV file and, only if the upload
        /// succeeds, stamps them with the current time. A failed save is logged or ignored, and the
        /// upload result is still returned; those rows keep EltanoOn 0 and are sent again.
        /// </summary>
        private async Task<Boolean> SendTransactionsCsvFiles(ISimpleFtpClient client, SettingsModel settings) {
            DataContext dbContext = DbContext();
            Int64 cnt = await dbContext.Sales.Where(r => r.EltanoOn == 0)
                .CountAsync();

            Logger.Log(Logger.Subsystems.Cloud, Logger.Level.Debug6, string.Format($"EltanoTask.SendTransactionsCsvFiles() cnt:{cnt}"));

            if (cnt == 0) {
                return true;
            }

            // A failed connect returns false, which makes SendCsvFiles stop this send.
            if (!client.Connect()) {
                return false;
            }

            // Ordering by Id before Take makes each file hold the oldest pending rows, so a
            // backlog is drained in order.
            List<Sales> records = await dbContext.Sales.OrderBy(r => r.Id)
                .Where(r => r.EltanoOn == 0)
                .Take(500).ToListAsync();

            // EltanoOn holds the send time as UTC Unix seconds. 0 means not yet sent, and that
            // is what the queries select on.
            long timestamp = new DateTimeOffset(DateTime.Now).ToUniversalTime().ToUnixTimeSeconds();

            // The file name joins Folder, the Id and local time formatted as yyyy-MM-dd_HHmmss.
            string path = settings.Eltano.Folder + "/transactions_" + settings.Eltano.Id + "_" + DateTime.Now.ToString("yyyy-MM-dd_HHmmss") + ".csv";
            string content = "ibank,StartDateTime,EndDateTime,Pump,Nozzle,QTY,PosId\r\n";

            // Times are stored as Unix seconds and written in local time. A null time becomes 0,
            // which prints as the Unix epoch in local time. Volume is written with two decimals.
            foreach (Sales record in records) {
                content += settings.Eltano.Id + "," +
                    DateTimeOffset.FromUnixTimeSeconds(record.TimeB.GetValueOrDefault()).LocalDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "," +
                    DateTimeOffset.FromUnixTimeSeconds(record.TimeC.GetValueOrDefault()).LocalDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "," +
                    record.FuelingPosition.GetValueOrDefault() + "," +
                    record.MeterId.GetValueOrDefault() + "," +
                    record.TransactionVolume.GetValueOrDefault().ToString("0.00") + "," +
                    record.PosNumber +
                    "\r\n";
            }

            // The whole CSV is built in memory and sent as one string.
            Boolean res = client.UploadString(content, path);
            if (res == true) {
                records.ForEach(r => r.EltanoOn = timestamp);

                try {
                    await dbContext.SaveChangesAsync();
                } catch (DbUpdateConcurrencyException) {
                    // nothing todo
                } catch (Microsoft.Data.Sqlite.SqliteException e) {
                    Logger.Log(Logger.Subsystems.Cloud, Logger.Level.Info, string.Concat("Eltano: transaction Sqlite exception ", e.Message));
                }
            }

            Logger.Log(Logger.Subsystems.Cloud, Logger.Level.Info, string.Format($"Eltano: sent: [{path}] res:{res} rec:{cnt}"));

            // cnt is the count before this batch, so more than 500 means rows remain after it.
            if (cnt > 500) {
                MoreFilesToSend = true;
            }

            return res;
        }

        /// <summary>
        /// Follows the same count, connect, take 500, upload and stamp sequence as
        /// SendTransactionsCsvFiles, over the deliveries table.
        /// </summary>
        private async Task<Boolean> SendDeliveriesCsvFiles(ISimpleFtpClient client, SettingsModel settings) {
            DataContext dbContext = DbContext();
            Int64 cnt = await dbContext.Deliveries.Where(r => r.EltanoOn == 0)
                .CountAsync();

            Logger.Log(Logger.Subsystems.Cloud, Logger.Level.Debug6, string.Format($"EltanoTask.SendDeliveriesCsvFiles() cnt:{cnt}"));

            if (cnt == 0) {
                return true;
            }

            if (!client.Connect()) {
                return false;
            }

            List<Deliveries> records = await dbContext.Deliveries.OrderBy(r => r.Id)
                .Where(r => r.EltanoOn == 0)
                .Take(500).ToListAsync();

            long timestamp = new DateTimeOffset(DateTime.Now).ToUniversalTime().ToUnixTimeSeconds();

            string path = settings.Eltano.Folder + "/deliveries_" + settings.Eltano.Id + "_" + DateTime.Now.ToString("yyyy-MM-dd_HHmmss") + ".csv";
            string content = "ibank,Tank,StartDateTime,StartVolume,StartWater,StartTemperature,EndDateTime,EndVolume,EndWater,EndTemperature,Quantity,ConfirmedQuantity\r\n";

            // Each row has eleven values and a trailing comma, which leaves the twelfth header
            // column, ConfirmedQuantity, empty. Volumes, water and temperatures get one decimal.
            foreach (Deliveries record in records) {
                content += settings.Eltano.Id + "," +
                    record.TankNumber.GetValueOrDefault() + "," +

                    DateTimeOffset.FromUnixTimeSeconds(record.InitialTime.GetValueOrDefault()).LocalDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "," +
                    record.InitialProductVolume.GetValueOrDefault().ToString("0.0") + "," +
                    record.InitialWaterVolume.GetValueOrDefault().ToString("0.0") + "," +
                    record.InitialTemperature.GetValueOrDefault().ToString("0.0") + "," +

                    DateTimeOffset.FromUnixTimeSeconds(record.FinalTime.GetValueOrDefault()).LocalDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "," +
                    record.FinalProductVolume.GetValueOrDefault().ToString("0.0") + "," +
                    record.FinalWaterVolume.GetValueOrDefault().ToString("0.0") + "," +
                    record.FinalTemperature.GetValueOrDefault().ToString("0.0") + "," +
                    record.FinalDeliveredVolume.GetValueOrDefault().ToString("0.0") +
                    ",\r\n";
            }

            Boolean res = client.UploadString(content, path);
            if (res == true) {
                records.ForEach(r => r.EltanoOn = timestamp);

                try {
                    await dbContext.SaveChangesAsync();
                } catch (DbUpdateConcurrencyException) {
                    // nothing todo
                } catch (Microsoft.Data.Sqlite.SqliteException e) {
                    Logger.Log(Logger.Subsystems.Cloud, Logger.Level.Info, string.Concat("Eltano: deliveries Sqlite exception ", e.Message));
                }
            }

            Logger.Log(Logger.Subsystems.Cloud, Logger.Level.Info, string.Format($"Eltano: sent: [{path}] res:{res} rec:{cnt}"));

            if (cnt > 500) {
                MoreFilesToSend = true;
            }

            return res;
        }

        /// <summary>
        /// Follows the same count, connect, take 500, upload and stamp sequence, over the tank
        /// measurements table.
        /// </summary>
        private async Task<Boolean> SendMeasurementsCsvFiles(ISimpleFtpClient client, SettingsModel settings) {
            DataContext dbContext = DbContext();
            Int64 cnt = await dbContext.Measurements.Where(r => r.EltanoOn == 0)
                .CountAsync();

            Logger.Log(Logger.Subsystems.Cloud, Logger.Level.Debug6, string.Format($"EltanoTask.SendMeasurementsCsvFiles() cnt:{cnt}"));

            if (cnt == 0) {
                return true;
            }

            if (!client.Connect()) {
                return false;
            }

            List<Measurements> records = await dbContext.Measurements.OrderBy(r => r.Id)
                .Where(r => r.EltanoOn == 0)
                .Take(500).ToListAsync();

            long timestamp = new DateTimeOffset(DateTime.Now).ToUniversalTime().ToUnixTimeSeconds();
            string path = settings.Eltano.Folder + "/stockLevels_" + settings.Eltano.Id + "_" + DateTime.Now.ToString("yyyy-MM-dd_HHmmss") + ".csv";
            string content = "ibank,DateTime,Tank,QTY,Temperature,Water,Height\r\n";

            // TankNumber is written without a null default. Volume gets two decimals, and
            // temperature, water and product level get one.
            foreach (Measurements record in records) {
                content += settings.Eltano.Id + "," +
                    DateTimeOffset.FromUnixTimeSeconds(record.MeasuredOn.GetValueOrDefault()).LocalDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "," +
                    record.TankNumber + "," +
                    record.ProductVolume.GetValueOrDefault().ToString("0.00") + "," +
                    record.Temperature.GetValueOrDefault().ToString("0.0") + "," +
                    record.WaterLevel.GetValueOrDefault().ToString("0.0") + "," +
                    record.ProductLevel.GetValueOrDefault().ToString("0.0") +
                    "\r\n";
            }

            Boolean res = client.UploadString(content, path);
            if (res == true) {
                records.ForEach(r => r.EltanoOn = timestamp);

                try {
                    await dbContext.SaveChangesAsync();
                } catch (DbUpdateConcurrencyException) {
                    // nothing todo
                } catch (Microsoft.Data.Sqlite.SqliteException e) {
                    Logger.Log(Logger.Subsystems.Cloud, Logger.Level.Info, string.Concat("Eltano: measurements Sqlite exception ", e.Message));
                }
            }

            Logger.Log(Logger.Subsystems.Cloud, Logger.Level.Info, string.Format($"Eltano: sent: [{path}] res:{res} rec:{cnt}"));

            if (cnt > 500) {
                MoreFilesToSend = true;
            }

            return res;
        }

        /// <summary>
        /// Combines unsent rows of the three alarm tables into one list, tagged by DeviceType (0
        /// tank, 1 sensor, 4 line) and carrying their three status words. Each row expands to one
        /// CSV line per alarm code, and the matching tracked entity is loaded so it can be stamped
        /// after a successful upload. cnt is taken over the same union, so the 500-row limit and
        /// MoreFilesToSend apply to the three tables together.
        /// </summary>
        private async Task<Boolean> SendTankAlarmsCsvFiles(ISimpleFtpClient client, SettingsModel settings) {
            DataContext dbContext = DbContext();
            // A null EltanoOn counts as unsent here, as well as 0.
            Int64 cnt = await dbContext.TankAlarms
                .Select(r => new { DeviceType = 0L, r.Id, r.MeasuredOn, DeviceNumber = (long)r.TankNumber, r.EltanoOn })
                .Where(r => (r.EltanoOn ?? 0) == 0)
                .Concat(dbContext.SensorAlarms
                .Select(r => new { DeviceType = 1L, r.Id, r.MeasuredOn, DeviceNumber = (long)r.SensorNumber, r.EltanoOn }))
                .Where(r => (r.EltanoOn ?? 0) == 0)
                .Concat(dbContext.LldAlarms
                .Select(r => new { DeviceType = 4L, r.Id, r.MeasuredOn, DeviceNumber = (long)r.LldNumber, r.EltanoOn }))
                .Where(r => (r.EltanoOn ?? 0) == 0)
                .CountAsync();

            Logger.Log(Logger.Subsystems.Cloud, Logger.Level.Debug6, string.Format($"EltanoTask.SendTankAlarmsCsvFiles() cnt:{cnt}"));

            if (cnt == 0) {
                return true;
            }

            if (!client.Connect()) {
                return false;
            }

            // Null status words become 0, and the line status fields are cast to long so that all
            // three parts of the union share one row shape. Ordering by MeasuredOn, with null as
            // 0, across the union makes the batch the 500 oldest alarms of any type.
            var records = await dbContext.TankAlarms
                .Select(r => new { DeviceType = 0L, r.Id, r.MeasuredOn, DeviceNumber = (long)r.TankNumber, Status = r.ProbeStatus ?? 0, Status2 = r.ProbeStatus2 ?? 0, Status3 = r.ProbeStatus3 ?? 0, r.EltanoOn })
                .Where(r => (r.EltanoOn ?? 0) == 0)
                .Concat(dbContext.SensorAlarms
                .Select(r => new { DeviceType = 1L, r.Id, r.MeasuredOn, DeviceNumber = (long)r.SensorNumber, Status = r.SensorStatus ?? 0, Status2 = r.SensorStatus2 ?? 0, Status3 = r.SensorStatus3 ?? 0, r.EltanoOn }))
                .Where(r => (r.EltanoOn ?? 0) == 0)
                .Concat(dbContext.LldAlarms
                .Select(r => new { DeviceType = 4L, r.Id, r.MeasuredOn, DeviceNumber = (long)r.LldNumber, Status = (long)r.LldStatus, Status2 = (long)r.LldStatus2, Status3 = (long)r.LldStatus3, r.EltanoOn }))
                .Where(r => (r.EltanoOn ?? 0) == 0).OrderBy(r => r.MeasuredOn ?? 0)
                .Take(500).ToListAsync();

            Logger.Log(Logger.Subsystems.Cloud, Logger.Level.Debug6, string.Format($"EltanoTask.SendTankAlarmsCsvFiles() rec:{records.Count()}"));

            DateTime now = DateTime.Now;
            string path = settings.Eltano.Folder + "/alarms_" + settings.Eltano.Id + "_" + now.ToString("yyyy-MM-dd_HHmmss") + ".csv";

            string content = "" +
                "ibank,DateTime,CodedAlarm,Category,Type,AlarmCode,TankAlarm,Tank,State,Note\r\n";

            long timestamp = new DateTimeOffset(DateTime.Now).ToUniversalTime().ToUnixTimeSeconds();
            List<TankAlarms> tankRecords = new List<TankAlarms>();
            List<SensorAlarms> sensorRecords = new List<SensorAlarms>();
            List<LldAlarms> lldRecords = new List<LldAlarms>();

            // Tank, line and sensor lists are loaded once per file to look up descriptions. A
            // device without a match gets an empty description.
            var tanks = await ConfigRepository().GetTanksAsync();
            var llds = await ConfigRepository().GetLldsAsync();
            var sensors = await DbContext().Sensors.ToListAsync();
            foreach (var record in records) {
                if (record.DeviceType == 0) {
                    List<int> fStatus = TankStatusToEltano(new EventIdentity(record.Status, record.Status2, record.Status3));
                    // SingleOrDefault throws if two tanks share this number.
                    TankRepositoryModel? tank = tanks.SingleOrDefault(r => r.TankNumber == record.DeviceNumber);
                    string tankDescription = "";
                    if (tank != null) {
                        tankDescription = (tank as TankRepositoryModel).TankDescription;
                    }
                    foreach (var status in fStatus) {
                        // Each line holds the Id, the local time of MeasuredOn, fixed fields, and
                        // the code as PG_ plus two digits (code 5 gives PG_05). It then holds a
                        // TankAlarm column of 1 for tanks, the device number, a State of 1 only
                        // for the no-alarm code 0, and the description with commas replaced by
                        // spaces, which keeps the column count fixed.
                        content += settings.Eltano.Id + "," +
                           DateTimeOffset.FromUnixTimeSeconds(record.MeasuredOn.GetValueOrDefault()).LocalDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "," +
                           "1,WelteTra,,PG_" + status.ToString("00") + ",1," + record.DeviceNumber + "," + (status == 0 ? 1 : 0) + "," +
                           tankDescription.Replace(',', ' ') +
                           "\r\n";
                    }
                    // The union above yields untracked anonymous rows. The entity is loaded by Id
                    // so that SaveChangesAsync writes its EltanoOn change.
                    TankAlarms? alarm = await dbContext.TankAlarms.Where(r => r.Id == record.Id).FirstOrDefaultAsync();
                    // If the row is gone, its lines are still written but nothing is stamped.
                    if (alarm != null) {
                        tankRecords.Add(alarm);
                    }
                } else if (record.DeviceType == 1) {
                    List<int> fStatus = SensorStatusToEltano(new EventIdentity(record.Status, record.Status2, record.Status3));
                    Sensors? sensor = sensors.Where(r => r.SensorNumber == record.DeviceNumber).FirstOrDefault();
                    string sensorDescription = "";
                    if (sensor != null) {
                        sensorDescription = (sensor as Sensors).SensorDescription;
                    }
                    foreach (var status in fStatus) {
                        content += settings.Eltano.Id + "," +
                           DateTimeOffset.FromUnixTimeSeconds(record.MeasuredOn.GetValueOrDefault()).LocalDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "," +
                           "1,WelteTra,,PG_" + status.ToString("00") + ",0," + record.DeviceNumber + "," + (status == 20 ? 1 : 0) + "," +
                           (sensorDescription ?? "").Replace(',', ' ') +
                           "\r\n";
                    }
                    SensorAlarms? alarm = await dbContext.SensorAlarms.Where(r => r.Id == record.Id).FirstOrDefaultAsync();
                    if (alarm != null) {
                        sensorRecords.Add(alarm);
                    }
                } else if (record.DeviceType == 4) {
                    List<int> fStatus = LineStatusToEltano(new EventIdentity(record.Status, record.Status2, record.Status3));
                    LldRepositoryModel? lld = llds.SingleOrDefault(r => r.LldNumber == record.DeviceNumber);
                    string lldDescription = "";
                    if (lld != null) {
                        lldDescription = (lld as LldRepositoryModel).LldDescription;
                    }
                    foreach (var status in fStatus) {
                        content += settings.Eltano.Id + "," +
                           DateTimeOffset.FromUnixTimeSeconds(record.MeasuredOn.GetValueOrDefault()).LocalDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "," +
                           "1,WelteTra,,PG_" + status.ToString("00") + ",0," + record.DeviceNumber + "," + (status == 40 ? 1 : 0) + "," +
                           (lldDescription ?? "").Replace(',', ' ') +
                           "\r\n";
                    }
                    LldAlarms? alarm = await dbContext.LldAlarms.Where(r => r.Id == record.Id).FirstOrDefaultAsync();
                    if (alarm != null) {
                        lldRecords.Add(alarm);
                    }
                }
            }

            // Stamps for all three tables go through one SaveChangesAsync call, so they are saved
            // or fail together.
            Boolean res = client.UploadString(content, path);
            if (res == true) {
                tankRecords.ForEach(r => r.EltanoOn = timestamp);
                sensorRecords.ForEach(r => r.EltanoOn = timestamp);
                lldRecords.ForEach(r => r.EltanoOn = timestamp);

                try {
                    await dbContext.SaveChangesAsync();
                } catch (DbUpdateConcurrencyException) {
                    // nothing todo
                } catch (Microsoft.Data.Sqlite.SqliteException e) {
                    Logger.Log(Logger.Subsystems.Cloud, Logger.Level.Info, string.Concat("Eltano: alarms Sqlite exception ", e.Message));
                }
            }

            Logger.Log(Logger.Subsystems.Cloud, Logger.Level.Info, string.Format($"Eltano: sent: [{path}] res:{res} rec:{cnt}"));

            if (cnt > 500) {
                MoreFilesToSend = true;
            }

            return res;
        }

        /// <summary>
        /// Builds at most one combined code plus independent extra codes. The first match in the
        /// chain sets the base code, checking link, probe, communication, then L, LL, H and HH, so
        /// a status with both the L and LL flags yields 3. Water adds 10, so L with water gives 13
        /// and water alone gives 10. Sudden loss, density range and low battery each append their
        /// own code, 61, 62 and 63. An empty result becomes [0], the no-alarm code.
        /// </summary>
        private List<int> TankStatusToEltano(EventIdentity Status) {
            List<int> alarms = new List<int>();
            int fairAlarmValue = 0;
            {

                // critical
                if ((Status & DeviceConstants.DeviceStatusNoLink) != DeviceConstants.DeviceStatusOK) {
                    fairAlarmValue = 1;//communication
                } else if ((Status & TankConstants.ProbeStatusProbe) != DeviceConstants.DeviceStatusOK) {
                    fairAlarmValue = 5;//probe
                } else if ((Status & DeviceConstants.DeviceStatusCommunication) != DeviceConstants.DeviceStatusOK) {
                    fairAlarmValue = 8;
                } else if ((Status & TankConstants.ProbeStatusAlarmL) != DeviceConstants.DeviceStatusOK) {
                    fairAlarmValue = 3;
                } else if ((Status & TankConstants.ProbeStatusAlarmLL) != DeviceConstants.DeviceStatusOK) {
                    fairAlarmValue = 7;
                } else if ((Status & TankConstants.ProbeStatusAlarmH) != DeviceConstants.DeviceStatusOK) {

                    fairAlarmValue = 2;
                } else if ((Status & TankConstants.ProbeStatusAlarmHH) != DeviceConstants.DeviceStatusOK) {
                    fairAlarmValue = 6;
                }

                // water offset
                if ((Status & TankConstants.ProbeStatusWater) != DeviceConstants.DeviceStatusOK) {
                    fairAlarmValue += 10;
                }

                // This is added on top of any base and water codes: a probe fault with both water
                // flags gives 5 + 10 + 70 = 85.
                if ((Status & TankConstants.ProbeStatusWaterHighHigh) != DeviceConstants.DeviceStatusOK) {
                    fairAlarmValue += (60 + 10);
                }

                if (fairAlarmValue != 0) {
                    alarms.Add(fairAlarmValue);
                }

                // others
                if ((Status & DeviceConstants.DeviceStatusSuddenLoss) != DeviceConstants.DeviceStatusOK) {
                    alarms.Add(61);
                }

                if ((Status & TankConstants.ProbeStatusDensityRange) != DeviceConstants.DeviceStatusOK) {
                    alarms.Add(62);
                }

                if ((Status & DeviceConstants.DeviceStatusBatteryLow) != DeviceConstants.DeviceStatusOK) {
                    alarms.Add(63);
                }


                if (alarms.Count == 0) {
                    alarms.Add(0);
                }
            }

            return alarms;
        }

        /// <summary>
        /// Always returns exactly one code: 20 when no condition matches, otherwise the first match
        /// in the chain. Product-high and water-high together give 24, because that pair is tested
        /// before either flag alone.
        /// </summary>
        private List<int> SensorStatusToEltano(EventIdentity Status) {
            List<int> alarms = new List<int>();
            int fairAlarmValue = 20;
            {
                // critical
                if ((Status & DeviceConstants.DeviceStatusNoLink) != DeviceConstants.DeviceStatusOK) {
                    fairAlarmValue = 21;// offline
                } else if ((Status & SensorConstants.SensorStatusBadData) != DeviceConstants.DeviceStatusOK) {
                    fairAlarmValue = 25;// bad data
                } else if ((Status & SensorConstants.SensorStatusWireOpen) != DeviceConstants.DeviceStatusOK) {
                    fairAlarmValue = 27;// wire open
                } else if ((Status & SensorConstants.SensorStatusWireShort) != DeviceConstants.DeviceStatusOK) {
                    fairAlarmValue = 28;// wire short
                } else if ((Status & SensorConstants.SensorStatusProductHigh) != DeviceConstants.DeviceStatusOK &&
                    (Status & SensorConstants.SensorStatusWaterHigh) != DeviceConstants.DeviceStatusOK) {
                    fairAlarmValue = 24;// both alarms
                } else if ((Status & SensorConstants.SensorStatusWaterHigh) != DeviceConstants.DeviceStatusOK) {
                    fairAlarmValue = 23;// water high 
                } else if ((Status & SensorConstants.SensorStatusProductHigh) != DeviceConstants.DeviceStatusOK) {
                    fairAlarmValue = 22;// product level high 
                } else if ((Status & SensorConstants.SensorStatusActive) != DeviceConstants.DeviceStatusOK) {
                    fairAlarmValue = 26;
                } else if ((Status & SensorConstants.SensorStatusHydrocarbonVapor) != DeviceConstants.DeviceStatusOK) {
                    fairAlarmValue = 29;
                } else if ((Status & SensorConstants.SensorStatusLiquidHigh) != DeviceConstants.DeviceStatusOK) {
                    fairAlarmValue = 32;// liquid alarm
                } else if ((Status & SensorConstants.SensorStatusLiquidWarning) != DeviceConstants.DeviceStatusOK) {
                    fairAlarmValue = 31;
                }


                alarms.Add(fairAlarmValue);
            }
            return alarms;
        }

        /// <summary>
        /// Each set flag adds its own code, in the fixed order 41 to 51, so one status can produce
        /// several alarm lines. For example, leak plus wire open gives [44, 47]. No set flag gives
        /// [40].
        /// </summary>
        private List<int> LineStatusToEltano(EventIdentity Status) {
            List<int> alarms = new List<int>();
            {
                if ((Status & DeviceConstants.DeviceStatusNoLink) != DeviceConstants.DeviceStatusOK) {
                    alarms.Add(41);
                }

                if ((Status & LldConstants.LineStatusStpNoLink) != DeviceConstants.DeviceStatusOK) {
                    alarms.Add(42);
                }

                if ((Status & LldConstants.LineStatusStpError) != DeviceConstants.DeviceStatusOK) {
                    alarms.Add(43);
                }

                if ((Status & DeviceConstants.DeviceStatusLeak) != DeviceConstants.DeviceStatusOK) {
                    alarms.Add(44);
                }

                if ((Status & DeviceConstants.DeviceStatusNoLeakTest) != DeviceConstants.DeviceStatusOK) {
                    alarms.Add(45);
                }

                if ((Status & DeviceConstants.DeviceStatusNoLeakTest01) != DeviceConstants.DeviceStatusOK) {
                    alarms.Add(46);
                }

                if ((Status & LldConstants.LineStatusWireOpen) != DeviceConstants.DeviceStatusOK) {
                    alarms.Add(47);
                }

                if ((Status & LldConstants.LineStatusWireShort) != DeviceConstants.DeviceStatusOK) {
                    alarms.Add(48);
                }

                if ((Status & LldConstants.LineStatusLowPressure) != DeviceConstants.DeviceStatusOK) {
                    alarms.Add(49);
                }

                if ((Status & DeviceConstants.DeviceStatusLargeLeak) != DeviceConstants.DeviceStatusOK) {
                    alarms.Add(50);
                }

                if ((Status & LldConstants.LineStatusNoLeakTest30) != DeviceConstants.DeviceStatusOK) {
                    alarms.Add(51);
                }

                if (alarms.Count == 0) {
                    alarms.Add(40);
                }
            }
            return alarms;
        }

    }
}
