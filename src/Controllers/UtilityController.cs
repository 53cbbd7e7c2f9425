/*
 * Exposes maintenance endpoints under api/v1 for a device console: network and clock settings,
 * chunked software and backup uploads, license and configuration imports, log and database-backup
 * file handling, resets and reboots. The constructor reads directory and file paths once from the
 * DirectoryStrings configuration section, and every action shares them. Most state-changing
 * actions hand the real work to AppCommandFile, a shell script or AtgService and then request a
 * reboot. Their success reply means the request was accepted, not that the work is done. Between
 * requests, chunked uploads keep their progress only in a file on disk and, for backups, in a
 * static upload id.
 */
using Valdelio.Dbsch;
using Valdelio.Helpers;
using Valdelio.Models;
using Valdelio.Repositories;
using Valdelio.Services;
using Valdelio.Results;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Primitives;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Threading.Tasks;

namespace Valdelio.Controllers {
    /// <summary>
    /// Both CustomAuthorizeApi and Authorize apply to every action. Routes are relative to api/v1,
    /// the same prefix handed to the ApiForwarder base. _configRepository and
    /// UpdateRunningTimestamp are not declared in this class, so they are inherited from that base.
    /// </summary>
    [CustomAuthorizeApi]
    [Authorize]
    [Route("api/v1")]
    [ApiController]
    public class UtilityController : ApiForwarder {
        /// <summary>
        /// Entity Framework context used for the product_types table and for the transaction in
        /// ConfigurationUpload.
        /// </summary>
        private readonly DataContext _context;
        /// <summary>
        /// Used only by PostSmtpTest.
        /// </summary>
        private readonly ReportService _reportService;
        private readonly IConfiguration _config;
        /// <summary>
        /// Receives the clock value from SetTime, the license text from LicenseUpdate and a config
        /// refresh after ConfigurationUpload.
        /// </summary>
        private readonly AtgService _atgService;
        
        /// <summary>
        /// Each path below starts as an empty string and is overwritten in the constructor. They
        /// are readonly, so they stay fixed for the lifetime of this controller instance.
        /// </summary>
        private readonly string BaseDir = "";
        private readonly string AtgDir = "";
        private readonly string DbDir = "";
        private readonly string DbRestoreFile = "";
        private readonly string AppUpdateFileLocation = "";
        private readonly string AppUpdateTempFileLocation = "";
        private readonly string ScriptsDir = "";
        private readonly string LogDir = "";
        private readonly string TmpDir = "";
        
        /// <summary>
        /// Static, so it outlives the per-request controller instance and is shared by every
        /// request. PostUploadBackup stores here the id of the upload begun by chunk 1 and refuses
        /// later chunks carrying a different id. Only one backup upload can be tracked at a time.
        /// </summary>
        private static string uploadFileId;

        /// <summary>
        /// The base receives the route prefix and the configuration repository, and the remaining
        /// services are stored for the actions below.
        /// </summary>
        public UtilityController(DataContext
                                 context,
                                 ReportService reportService,
                                 AtgService atgService,
                                 IConfigurationRepository configRepository, 
                                 IConfiguration config) : base("api/v1", configRepository) {
            _context = context;
            _reportService = reportService;

            _config = config;
            _atgService = atgService;

            // Interpolating a missing key yields an empty string, so an absent DirectoryStrings
            // entry gives "" rather than null. Directories are joined by plain concatenation here
            // and in several actions, so configured directory values need a trailing separator.
            // For example, BaseDirectory "base/" gives AtgDir "base/atg/".
            BaseDir = new string($@"{config["DirectoryStrings:BaseDirectory"]}");
            AtgDir = BaseDir + "atg/";
            DbDir = new string($@"{config["DirectoryStrings:DbDirectory"]}");
            DbRestoreFile = new string($@"{config["DirectoryStrings:DbArchiveFileName"]}");
            // Full path of the finished update archive. Only PostUpdate writes it, once the last
            // chunk has arrived and the zip has opened successfully.
            AppUpdateFileLocation = new string($@"{config["DirectoryStrings:AppUpdateDirectory"]}") + new string($@"{config["DirectoryStrings:AppUpdateFileName"]}");
            // Update chunks are appended to this file and it is checked as a zip before being
            // moved to the final location.
            AppUpdateTempFileLocation = new string($@"{config["DirectoryStrings:AppUpdateTempDirectory"]}") + new string($@"{config["DirectoryStrings:AppUpdateTempFileName"]}");
            // The same temporary directory also holds the all_logs.zip archive that GetLogFile
            // builds.
            TmpDir = new string($@"{config["DirectoryStrings:AppUpdateTempDirectory"]}");
            ScriptsDir =  new string($@"{config["DirectoryStrings:ScriptsDirectory"]}");
            LogDir = new string($@"{config["DirectoryStrings:LogDirectory"]}");
        }

        /* Get Network Configuration */
        // GET: api/v1/utility/network
        [HttpGet("utility/network")]
        public async Task<ActionResult> GetNetwork() {
            // Delegates to GetNetworkInfo, which runs get-network.sh and returns its JSON output
            // as the reply.
            var result = await GetNetworkInfo();
            return result;
        }

        /*Update Network Configuration*/
        // POST: api/v1/utility/network
        [HttpPost("utility/network")]
        public async Task<ActionResult> PostNetwork([FromBody] JsonElement body) {
            
            // Test Connection each time the client is calling IN. And to avoid to be timeout
            await UpdateRunningTimestamp();
            // SetNetwork runs set-net.sh with the body's values and requests a reboot when the
            // script succeeds.
            var result = await SetNetwork(body);
            return result;
        }

        // GET: api/v1/utility/timezone
        [HttpGet("utility/timezone")]
        public async Task<ActionResult> GetTimezone() {

            // The reported time is the server's local clock formatted as yyyy-MM-dd HH:mm:ss.
            // Current is the zone stored in settings, not a zone queried from the operating
            // system.
            var settings         = await _configRepository.GetSettingsAsync();
            DateTime dateInfo    = DateTime.Now;
            
            TimezoneModel result = new TimezoneModel();

            var allSystemZones = TimeZoneInfo.GetSystemTimeZones();
            result.Time = dateInfo.ToString("yyyy-MM-dd HH:mm:ss");
            result.Current = settings.System.TimeZone;

            if (result.Options == null) {
                result.Options = new List<string>();
            }

            // Options lists every zone id the runtime reports, in the order GetSystemTimeZones
            // returns them.
            foreach (var timeZoneInfo in allSystemZones) {
                result.Options.Add(timeZoneInfo.Id);
            }
            // The trailing empty option matches PostTimezone, which treats an empty timezone as a
            // request to set only the clock.
            result.Options.Add("");

            return Ok(result);
        }

        // POST: api/v1/utility/timezone
        [HttpPost("utility/timezone")]
        public async Task<ActionResult> PostTimezone([FromBody] JsonElement body) {
            // The date is expected as ten characters in yyMMddHHmm form, which SetTime expands
            // into a full timestamp. Only its length is checked here.
            body.TryGetProperty("date", out var newDate);
            string Time = newDate.GetString();
            
            body.TryGetProperty("timezone", out var newTimeZone);
            string TimeZone = newTimeZone.GetString();
            
            // Check if the Time String has the right size
            if (Time.Length != 10) {
                Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostTimezone Error: lenght of time parameter is wrong {Time.Length}");
                return BadRequest(new ErrorResult("1", "Date parameter error"));
            }

            // iRet holds a result code: -2 from SetTime, 1 for a zone TimeZoneHelper rejects, or
            // whatever SetTimeAndZone returns. The switch below turns it into a response.
            int iRet;

            // Test Connection each time the client is calling IN. And to avoid to be timeout
            if (TimeZone.Length == 0) {
                Logger.Log(Logger.Channel.ATG, Logger.Level.Info,
                    string.Format("Set Timezone - time {0}", Time));
                await UpdateRunningTimestamp();
                // With no timezone the zone is left unchanged and only the clock is set through
                // AtgService. SetTime always returns -2, so this path never reboots.
                iRet = SetTime(Time);
            } else if (TimeZoneHelper.IsCorrectTimeZone(TimeZone) == true) {
                Logger.Log(Logger.Channel.ATG, Logger.Level.Info,
                    string.Format("Set Timezone - time {0} zone {1}", Time, TimeZone));
                // TimeZoneHelper takes the time and the zone together, and its return value
                // selects the reply below.
                iRet = await TimeZoneHelper.SetTimeAndZone(Time, TimeZone);
            } else {
                Logger.Log(Logger.Channel.ATG, Logger.Level.Info,
                    string.Format("Set Timezone - zone {0} is incorrect", TimeZone));
                iRet = 1;
            }

            // Test Connection each time the client is calling IN. And to avoid to be timeout
            await UpdateRunningTimestamp();

            // Only 0 triggers a reboot. -1 and -2 succeed without one, 1 to 4 are failures, and
            // any other value falls through to the unknown-error reply after logging.
            switch (iRet) {
                case 0: // -- ok
                    // The reply does not depend on the value Reboot returns.
                    await AppCommandFile.Reboot();
                    return Ok(new ErrorResult("0", "Timezone and date set. Rebooting..."));
                case 1:
                    return BadRequest(new ErrorResult("1", "Can't set the TimeZone"));
                case 2:
                    return BadRequest(new ErrorResult("2", "TimeZone not found"));
                case 3:
                    return BadRequest(new ErrorResult("3", "Can't set new time"));
                case 4: // -- bad
                    return BadRequest(new ErrorResult("3", "Can't set new time an TimeZone"));
                case -1: // -- ok
                    return Ok(new ErrorResult("0", "Timezone and date set successfully"));
                case -2: // -- ok
                    return Ok(new ErrorResult("0", "Date set successfully"));
            }

            Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                $"Set Timezone unknown SetTimeAndZone() result {iRet}");

            return BadRequest(new ErrorResult("5", "Unknown error"));
        }

        /// <summary>
        /// Receives a software update as numbered chunks, one request per chunk. Each request
        /// carries the form fields id, chunk and chunks plus one file part. Chunk 1 creates or
        /// truncates the temporary file and every other chunk number appends to it, so chunks must
        /// arrive in order. When chunk equals chunks, the assembled file is opened as a zip and
        /// moved to the update location. Installing it is a separate call to PostUpdateRequest.
        /// </summary>
        [HttpPost, Consumes("multipart/form-data")]
        [Route("utility/console_update")]
        public async Task<ActionResult> PostUpdate(IFormCollection fileCollection) {
            try {
                // Each validation failure is logged and answered with BadRequest. Nothing touches
                // the temporary file until every form field and the file extension have passed.
                if (fileCollection == null) {
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpdate: Files List is null");
                    return BadRequest(new FileUploadResult("Update Files List is null"));
                }

                if (fileCollection.Files.Count == 0) {
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpdate: Files List is empty");
                    return BadRequest(new FileUploadResult("Update Files List is empty"));
                }

                // The id is required, but it is only logged here and never compared between
                // chunks, unlike in PostUploadBackup.
                if (!fileCollection.TryGetValue("id", out var fileId)) {
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpdate: Param [0] not found");
                    return BadRequest(new ErrorResult("2", "Param [0] not found"));
                }

                if (!fileCollection.TryGetValue("chunk", out var s_chunk)) {
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpdate: Param [1] not found");
                    return BadRequest(new ErrorResult("2", "Param [1] not found"));
                }

                int chunk = -1;
                // Only an overflowing number is caught here. Text that is not a number raises a
                // different exception, which the outer catch answers with code 1 and the exception
                // message.
                try {
                    chunk = Convert.ToInt32(s_chunk);
                }
                catch (OverflowException ) {
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpdate: Wrong format of param [1] ");
                    return BadRequest(new ErrorResult("2", "Wrong format of param [1] "));
                }

                // Zero passes this check and is treated like any chunk other than 1, so it
                // appends.
                if (chunk < 0) {
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpdate: Wrong value of param [1] = {chunk}");
                    return BadRequest(new ErrorResult("2", "Wrong value of param [1] "));
                }

                if (!fileCollection.TryGetValue("chunks", out var s_chunks)) {
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpdate: Param [1] not found");
                    return BadRequest(new ErrorResult("2", "Param [1] not found"));
                }
                int chunks = -1;
                try {
                    chunks = Convert.ToInt32(s_chunks);
                }
                catch (OverflowException) {
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpdate: Wrong format of param [2]");
                    return BadRequest(new ErrorResult("2", "Wrong format of param [2]"));
                }

                // chunks must be at least 1. A transfer with chunks 1 and chunk 1 is complete
                // after a single request.
                if (chunks < 1) {
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpdate: Wrong value of param [2] = {chunks}");
                    return BadRequest(new ErrorResult("2", "Wrong value of param [2]"));
                }

                long filelenght = 0;

                // Only the first file part is used. The extension test is case-sensitive, so a
                // name ending in ".ZIP" is rejected.
                var file = fileCollection.Files.FirstOrDefault();
                if (!file.FileName.EndsWith(".zip")) {
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpdate: wrong file format ({file.FileName})");
                    return BadRequest(new ErrorResult("3", "Wrong file format"));
                }

                FileMode fileMode = FileMode.Create;
                // Example with chunks 3: chunk 1 opens with FileMode.Create, chunks 2 and 3 open
                // with FileMode.Append, and the completion check runs after chunk 3.
                if (chunk != 1) {
                    fileMode = FileMode.Append;
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpdate: Writing id={fileId} {chunk} of {chunks} in APPEND mode");
                }
                else {
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpdate: Writing file={file.FileName} id={fileId} chunk {chunk} of {chunks} in CREATE mode");
                }

                // try to create file from buffer
                using (var fileStream = new FileStream(AppUpdateTempFileLocation, fileMode)) {
                    long len = file.Length;
                    // The per-chunk limit is 20 MiB plus 100 bytes on LXTYPE_LX4_PLUS hardware and
                    // 50 MiB plus 100 bytes otherwise. That is 20 × 1024 × 1024 + 100 = 20,971,620
                    // bytes, or 52,428,900 bytes for 50, both within int range.
                    int maxLen = 20;
                    if (HardwareConfig.ConfigLxType != LxHwType.LXTYPE_LX4_PLUS)
                        maxLen = 50;

                    if (len > ((maxLen * 1024 * 1024) + 100)) {
                        Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                            $"PostUpdate: Chunk length reached ({len} Bytes)");
                        return BadRequest(new ErrorResult("3", "Chunk length reached"));
                    }

                    // This is the file length before the current chunk is appended, so the cap of
                    // 1,073,741,824 bytes is checked against data already written. In Create mode
                    // the length is 0. A rejected chunk leaves the file as it was, except that
                    // Create mode has already truncated it.
                    filelenght = fileStream.Length;
                    if (filelenght > (1024 * 1024 * 1024)) {
                        Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                            $"PostUpdate: File length reached ({filelenght} Bytes)");
                        return BadRequest(new ErrorResult("3", "File length reached"));
                    }
                    await file.CopyToAsync(fileStream);
                }

                // Check if complete
                if (chunks == chunk) {
                    // Check file content. Shall be zip
                    try {
                        // Opening the archive and reading Entries makes ZipFile parse the central
                        // directory. A truncated or non-zip file therefore throws
                        // InvalidDataException here, before anything is moved.
                        using (var archive = System.IO.Compression.ZipFile.OpenRead(AppUpdateTempFileLocation)) {
                            var entries = archive.Entries; //touch entries
                        }
                    }
                    catch (System.IO.InvalidDataException) {
                        Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpdate: File provided is not a valid zip ({file.FileName})");
                        return BadRequest(new ErrorResult("3", "Not a valid zip"));
                    }
                    catch (Exception) {
                        Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpdate: Error accessing zip file ({file.FileName})");
                        return BadRequest(new ErrorResult("3", "Error accessing zip file"));
                    }

                    // The overwrite flag replaces any earlier finished update at the target
                    // location.
                    System.IO.File.Move(AppUpdateTempFileLocation, AppUpdateFileLocation, true);

                    // Test Connection each time the client is calling IN. And to avoid to be timeout
                    await UpdateRunningTimestamp();
                    return Ok(new ErrorResult("0", "Finished"));
                }

                // Test Connection each time the client calls IN in order to prevent a timeout
                await UpdateRunningTimestamp();

                // Intermediate chunks only get "In progress", and the reply is the same whether
                // the file has 1 or many chunks so far.
                return Ok(new ErrorResult("0", "In progress"));
            }
            catch (Exception e) {
                Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpdate Error: {e.Message}");
                // Any exception not handled above, including I/O errors on the temporary file,
                // becomes code 1 with the exception text.
                return BadRequest(new ErrorResult("1", e.Message));
            }
        }
       
        /// <summary>
        /// Asks AppCommandFile to start installing the update that PostUpdate placed at the update
        /// location. A positive return value counts as accepted, and zero or less as an error.
        /// </summary>
        [HttpPost("utility/console_update_request")]
        public async Task<ActionResult> PostUpdateRequest() {
            var iRet = 0;
            iRet = await AppCommandFile.Update();
            if (iRet > 0) {
                // Test Connection each time the client is calling IN. And to avoid to be timeout
                await UpdateRunningTimestamp();
                return Ok(new ErrorResult(code: "0", message: "Software Update in progress"));
            }
            return BadRequest(new ErrorResult(code: "1", message: "Software Update error"));
        }

        /// <summary>
        /// A positive value from AppCommandFile.Reboot is reported as a reboot in progress, and
        /// anything else as an error.
        /// </summary>
        [HttpPost("utility/console_reboot")]
        public async Task<ActionResult> PostReboot() {
            var iRet = 0;
            iRet = await AppCommandFile.Reboot();
            if (iRet > 0) {
                return Ok(new ErrorResult(code: "0", message: "Reboot in progress"));
            }
            return BadRequest(new ErrorResult(code: "1", message: "Reboot error"));
        }

        /// <summary>
        /// resettype must be exactly "factory", "soft" or "swap", case-sensitive. Any other value
        /// leaves iRet at 0 and returns the error reply without a reset or reboot request.
        /// </summary>
        [HttpPost("utility/console_reset/{resettype}")]
        public async Task<ActionResult> PostReset(string resettype) {
            var iRet = 0;

            if (resettype == "factory") {
                iRet = await AppCommandFile.FactoryReset();
            }
            else if (resettype == "soft") {
                iRet = await AppCommandFile.SoftReset();
            }
            else if (resettype == "swap") {
                iRet = await AppCommandFile.SwapReset();
            }

            if (iRet > 0) {
                await UpdateRunningTimestamp();
                // The reply says the clearing happens at boot, so a reboot is requested right
                // away. Its return value does not change the reply.
                await AppCommandFile.Reboot();
                return Ok(new ErrorResult(code: "0", message: "Data will be cleared at boot...Rebooting now"));
            }
            return BadRequest(new ErrorResult(code: "1", message: "Data clear request error"));
        }

        /// <summary>
        /// Reads the uploaded license file, stores it in settings, then passes the same text to
        /// AtgService for validation.
        /// </summary>
        [HttpPost, Consumes("multipart/form-data")]
        [Route("utility/license_update")]
        public async Task<ActionResult> LicenseUpdate(IFormCollection fileCollection) {
            try {
                if (fileCollection == null) {
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"License: File is null");
                    return BadRequest(new FileUploadResult("License File is null"));
                }

                if (fileCollection.Files.Count == 0) {
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"License: File list is empty");
                    return BadRequest(new FileUploadResult("License File List is empty"));
                }

                var file = fileCollection.Files.FirstOrDefault();
                byte[] fileBytes;
                using (var reader = new System.IO.BinaryReader(file.OpenReadStream())) {
                    // ReadBytes is given the full stream length, so the whole file is read in one
                    // call. The length is cast to int first.
                    fileBytes = reader.ReadBytes((int)file.OpenReadStream().Length);
                }
                // BitConverter.ToString renders the bytes as upper-case hex pairs joined by
                // hyphens, so bytes 0x0A 0xFF become "0A-FF". This text, not the raw bytes, is
                // what gets stored and validated.
                string decoded = BitConverter.ToString(fileBytes);

                var settings = await _configRepository.GetSettingsAsync();

                // Only the System section is copied from the current settings into the new model
                // before it is saved. License is then overwritten on that same System object.
                SettingsModel cattledogInfo = new SettingsModel();
                cattledogInfo.System = settings.System;
                cattledogInfo.System.License = decoded;

                // The license is saved before ControllerFeatureSet runs, so the stored value
                // changes whether or not validation then succeeds.
                await _configRepository.SetSettingsAsync(cattledogInfo);

                Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                            $"License to iTouch: " + decoded);
                                
                // A true result from ControllerFeatureSet is the only success path, and false
                // gives code 1.
                if (_atgService.ControllerFeatureSet(decoded)) {
                    // Test Connection each time the client is calling IN. And to avoid to be timeout
                    await UpdateRunningTimestamp();
                    return Ok(new ErrorResult("0", "License applied succesfully"));
                }
                else {
                    return BadRequest(new ErrorResult("1", "License validation error"));
                }
            }
            catch (Exception e) {
                Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"License Error: {e.Message}");
                return BadRequest(new ErrorResult(code: "1", message: e.Message));
            }
        }

        /// <summary>
        /// Imports a JSON PreSettingModel. The customer id and daily-password flag go into the site
        /// settings, and any listed products replace the whole product_types table. Unlike most
        /// actions here, failures come back as HTTP 200 with a non-zero code: 2 for input problems
        /// and 1 for exceptions.
        /// </summary>
        [HttpPost, Consumes("multipart/form-data")]
        [Route("utility/configuration_upload")]
        public async Task<ActionResult> ConfigurationUpload(IFormCollection fileCollection) {
            try {
                if (fileCollection == null) {
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"Configuration Upload: File is null");
                    return Ok(new ErrorResult(code: "2", message: "Configuration File is null"));
                }

                if (fileCollection.Files.Count == 0) {
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"Configuration Upload: File list is empty");
                    return Ok(new ErrorResult(code: "2", message: "Configuration File List is empty"));
                }

                var file = fileCollection.Files.FirstOrDefault();
                var result = new System.Text.StringBuilder();
                // The file is read line by line and rejoined with AppendLine. The deserializer
                // sees the same JSON content, with each line ending in the platform line
                // terminator.
                using (var reader = new System.IO.StreamReader(file.OpenReadStream()))
                    while (reader.Peek() >= 0)
                        result.AppendLine(await reader.ReadLineAsync());

                // Deserialization uses default JsonSerializer options, so property names are
                // matched case-sensitively against the model.
                var data = JsonSerializer.Deserialize<PreSettingModel>(result.ToString());

                var settings = await _configRepository.GetSettingsAsync();
                // These changes stay in memory until SetSettingsAsync runs after the database
                // commit. A failed product import therefore leaves the stored settings unchanged.
                settings.Site.CustomerId = data.CustomerId;
                settings.Site.UseDailyPasswords = data.UseDailyPasswords;

                // Deleting and re-inserting products happen in one transaction. Returning or
                // throwing before CommitAsync disposes it uncommitted, which rolls the changes
                // back.
                using var transaction = await _context.Database.BeginTransactionAsync();
                if (data.Products != null) {
                    var productTypes = new List<ProductTypes>();
                    foreach (var product in data.Products) {
                        // Every imported product starts disabled, whatever the file says.
                        ProductTypes productType = new ProductTypes {
                            Key = product.Key,
                            Name = product.Name,
                            GilbarcoCode = product.GilbarcoCode,
                            CoeffComp = product.CoeffComp,
                            BaseDensity = product.BaseDensity,
                            Enabled = false,
                            ThermalAlgorithm = product.ThermalAlgorithm,
                            ProductGroup = product.ProductGroup
                        };

                        // Colour names are matched case-insensitively and mapped to ColorKey 0 to
                        // 4, and ProductColors maps the keys back the same way. An unknown name
                        // aborts the whole import. Because the delete runs only after this loop,
                        // nothing has been removed from the table at that point.
                        switch (product.Color.ToLower()) {
                            case "blue":
                                productType.ColorKey = 0;
                                break;
                            case "black":
                                productType.ColorKey = 1;
                                break;
                            case "yellow":
                                productType.ColorKey = 2;
                                break;
                            case "orange":
                                productType.ColorKey = 3;
                                break;
                            case "green":
                                productType.ColorKey = 4;
                                break;
                            default:
                                return Ok(new ErrorResult(code: "2", message: "Invalid color: " + product.Color));
                        }
                        productTypes.Add(productType);
                    }

                    // An empty Products list, like a missing one, leaves product_types untouched
                    // while the site settings are still saved.
                    if (productTypes.Count > 0) {
                        // Remove all data
                        await _context.Database.ExecuteSqlRawAsync("DELETE FROM product_types");
                        // add products
                        await _context.ProductTypes.AddRangeAsync(productTypes);
                    }
                }
                // The raw DELETE has already run inside the transaction, while the added rows are
                // sent only here. Both become permanent at CommitAsync.
                await _context.SaveChangesAsync();
                await transaction.CommitAsync();
                // Settings are written only after the product commit. ReloadOptions and
                // UpdateControllerConfig run only after both the database and the settings have
                // been saved.
                await _configRepository.SetSettingsAsync(settings);
                _configRepository.ReloadOptions();
                _atgService.UpdateControllerConfig();

                await UpdateRunningTimestamp();
                return Ok(new ErrorResult("0", "Configuration saved succesfully"));
            }
            catch (Exception e) {
                Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"Configuration Upload Error: {e.Message}");
                // Exceptions, such as a null colour or a database error, are reported with code 1
                // and the exception message.
                return Ok(new ErrorResult(code: "1", message: e.Message));
            }
        }

        /// <summary>
        /// Returns one entry per product type ordered by Key. Code holds the key, Desc holds the
        /// colour name for its ColorKey, and Real is always 0.
        /// </summary>
        [HttpGet("product/colors")]
        public async Task<ActionResult<List<OptionItemModel<long>>>> ProductColors() {
            try {
                var result = new List<OptionItemModel<long>>();
                var productTypes = await _context.ProductTypes.OrderBy(p => p.Key).ToListAsync();
                foreach (var productType in productTypes) {
                    string color = "blue";
                    // This is the inverse of the mapping in ConfigurationUpload. Any key outside 0
                    // to 4 is reported as "blue", the same as key 0.
                    switch (productType.ColorKey) {
                        case 0: color = "blue"; break;
                        case 1: color = "black"; break;
                        case 2: color = "yellow"; break;
                        case 3: color = "orange"; break;
                        case 4: color = "green"; break;
                        default: color = "blue"; break;
                    }
                    result.Add(new OptionItemModel<long>() { Code = (long)productType.Key, Desc = color, Real = 0 });
                }
                return Ok(result);
            }
            catch (Exception e) {
                Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"Product Color Error: {e.Message}");
                return BadRequest(e.Message);
            }
        }

        /// <summary>
        /// Lists the files in the log directory and appends an all_logs.zip entry with size 0. That
        /// entry stands for the archive GetLogFile builds on request.
        /// </summary>
        [HttpGet("log/list")]
        public async Task<ActionResult> GetLog() {
            var result = await FileManagement.GetFileList(LogDir, "*.*", false);
            FileManagement.FileDescription newFile = new FileManagement.FileDescription();
            newFile.Name = "all_logs.zip";
            newFile.Size = 0;
            result.Add(newFile);
            return Ok(new FileList<string, string, List<FileManagement.FileDescription>>("0", "Ok", result));
        }

        /// <summary>
        /// Downloads one log file, or, for the name all_logs.zip, a fresh zip of the whole log
        /// directory.
        /// </summary>
        [HttpGet("log/download/{filename}")]
        public async Task<ActionResult> GetLogFile(string filename) {
            string filePath = System.IO.Path.Combine(LogDir, filename);
            // The folder check is skipped only for the all_logs.zip name, which never reads from
            // the requested path. Any other name must resolve strictly below LogDir, so a name
            // like "../x" is refused.
            if (filename.CompareTo("all_logs.zip") != 0 && !IsInsideFolder(LogDir, filePath)) {
                return BadRequest(new ErrorResult("1", "File not found"));
            }
            if (filename.CompareTo("all_logs.zip") == 0) {
                filePath = System.IO.Path.Combine(TmpDir, filename);
                if (!System.IO.Directory.Exists(TmpDir)) {
                    System.IO.Directory.CreateDirectory(TmpDir);
                }
                //delete in case it exists from a prior request
                await FileManagement.DeleteFile(filePath);
                // Building the archive in TmpDir keeps it out of the directory being compressed.
                // CreateFromDirectory fails when the destination already exists, which is why the
                // earlier delete is needed.
                try {
                    System.IO.Compression.ZipFile.CreateFromDirectory(LogDir, filePath);
                }
                catch (Exception e) {
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"log compression error: " + e.Message);
                    return BadRequest(new ErrorResult("1", "File not found"));
                }
            }
            var memory = await FileManagement.GetFileMemoryStream(filePath);
            // The temporary archive is removed right after GetFileMemoryStream returns, so the
            // response is served from the returned stream, not from the file.
            if (filename.CompareTo("all_logs.zip") == 0) {
                await FileManagement.DeleteFile(filePath);
            }
            // A null stream from GetFileMemoryStream is reported as file not found.
            if (memory == null) {
                return BadRequest(new ErrorResult("1", "File not found"));
            }
            return File(memory, "application/octet-stream", filename);
        }

        /// <summary>
        /// Deletes one log file. The name must resolve strictly inside LogDir.
        /// </summary>
        [HttpPost("log/delete/{filename}")]
        public async Task<ActionResult> PostLogDelete(string filename) {
            var filePath = System.IO.Path.Combine(LogDir, filename);
            if (!IsInsideFolder(LogDir, filePath)) {
                return BadRequest(new ErrorResult(code: "1", message: "Invalid file name"));
            }
            var result = await FileManagement.DeleteFile(filePath);
            // The FileManagement calls in this controller report success with an empty string and
            // failure with a message, which is passed back to the client.
            if (result == "") {
                return Ok(new ErrorResult(code: "0", message: "Log file deleted successfully"));
            }
            return BadRequest(new ErrorResult(code: "1", message: result));
        }

        /// <summary>
        /// Saves an uploaded log-level file under the name Logger.LogLevelFile.
        /// </summary>
        [HttpPost, Consumes("multipart/form-data")]
        [Route("log/level")]
        public async Task<ActionResult> PostLogLevel(IFormCollection fileCollection) {
            // On LXTYPE_LX4_PLUS hardware the file goes to AtgDir, and on any other hardware type
            // to LogDir.
            string path = AtgDir;
            if (HardwareConfig.ConfigLxType != LxHwType.LXTYPE_LX4_PLUS)
                path = LogDir;
            var result = await FileManagement.SaveFile(fileCollection, path, Logger.LogLevelFile);
            if (result == "") {
                // NewLogLevel is set only after a successful save.
                Logger.NewLogLevel = true;
                return Ok(new ErrorResult(code: "0", message: "File upload completed successfully"));
            }
            return BadRequest(new ErrorResult(code: "1", message: result));
        }

        [HttpGet("backupdb/list")]
        public async Task<ActionResult> GetBackupdbList() {
            // The listed backups are the *.zip files in the backup folder. DbDir is concatenated
            // with "backup" directly here, so it needs a trailing separator, while the other
            // backup actions use Path.Combine.
            var result = await FileManagement.GetFileList(DbDir + "backup", "*.zip", true);
            return Ok(new FileList<string, string, List<FileManagement.FileDescription>>("0", "Ok", result));
        }

        /// <summary>
        /// Streams one backup archive. The name must resolve strictly inside the backup folder.
        /// </summary>
        [HttpGet("backupdb/download/{filename}")]
        public async Task<ActionResult> GetBackupdbDownload(string filename) {
            string filePath = System.IO.Path.Combine(DbDir, "backup", filename);
            if (!IsInsideFolder(System.IO.Path.Combine(DbDir, "backup"), filePath)) {
                return BadRequest(new ErrorResult("1", "File " + filename + " not found"));
            }
            var memory = await FileManagement.GetFileMemoryStream(filePath);
            if (memory == null) {
                return BadRequest(new ErrorResult("1", "File " + filePath + " not found"));
            }
            return File(memory, "application/octet-stream", filename);
        }

        /// <summary>
        /// Only records a backup request. AppCommandFile.CreateNewBackup must return a positive
        /// value, and then a reboot is requested, with a reply telling the client the backup
        /// follows it.
        /// </summary>
        [HttpPost("backupdb/new")]
        public async Task<ActionResult> PostBackupdbNew() {
            int iRet = 0;
            iRet = await AppCommandFile.CreateNewBackup() ;
            if (iRet > 0) {
                await AppCommandFile.Reboot();
                return Ok(new ErrorResult(code: "0", message: "Backup will be created after reboot...Rebooting now"));
            }
            Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"Backup request error");
            return BadRequest(new ErrorResult(code: "1", message: "Backup request error"));
        }

        /// <summary>
        /// Uses the same containment rule and empty-string result convention as PostLogDelete,
        /// applied to the backup folder.
        /// </summary>
        [HttpPost("backupdb/delete/{filename}")]
        public async Task<ActionResult> PostBackupdbDelete(string filename) {
            var filePath = System.IO.Path.Combine(DbDir, "backup", filename);
            if (!IsInsideFolder(System.IO.Path.Combine(DbDir, "backup"), filePath)) {
                return BadRequest(new ErrorResult(code: "1", message: "Invalid file name"));
            }
            var result = await FileManagement.DeleteFile(filePath);
            if (result == "") {
                return Ok(new ErrorResult(code: "0", message: "Backup file deleted successfully"));
            }
            return BadRequest(new ErrorResult(code: "1", message: result));
        }

        /// <summary>
        /// Receives a backup archive in numbered chunks into the restore folder under DbDir. It
        /// uses the same id, chunk and chunks fields, ordering and size limits as PostUpdate. The
        /// restore itself is not started here, only the file is assembled.
        /// </summary>
        [HttpPost, Consumes("multipart/form-data")]
        [Route("backupdb/upload/{type}")]
        public async Task<ActionResult> PostUploadBackup(string type, IFormCollection fileCollection) {
            // The stored name depends on type: "config" gives "temp_" plus DbRestoreFile, "db"
            // gives "db_" plus DbRestoreFile, and any other type uses DbRestoreFile unchanged.
            string bFileName = DbRestoreFile;
            if (type == "config") {
                bFileName = "temp_" + bFileName;
            }
            else if (type == "db") {
                bFileName = "db_" + bFileName;
            }
            // The restore folder is created before the upload is validated, so it exists even
            // after a rejected request.
            string folderName = System.IO.Path.Combine(DbDir, "restore");
            if (!System.IO.Directory.Exists(folderName)) {
                System.IO.Directory.CreateDirectory(folderName);
            }
            string targetFile = folderName + "/" + bFileName; ;
            try {
                if (fileCollection == null) {
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpload: Files List is null");
                    return BadRequest(new FileUploadResult("Backup Files List is null"));
                }

                if (fileCollection.Files.Count == 0) {
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpload: Files List is empty");
                    return BadRequest(new FileUploadResult("Backup Files List is empty"));
                }

                if (!fileCollection.TryGetValue("id", out var fileId)) {
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpload: Param [0] not found");
                    return BadRequest(new ErrorResult("2", "Param [0] not found"));
                }

                if (!fileCollection.TryGetValue("chunk", out var s_chunk)) {
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpload: Param [1] not found");
                    return BadRequest(new ErrorResult("2", "Param [1] not found"));
                }

                int chunk = -1;
                try {
                    chunk = Convert.ToInt32(s_chunk);
                }
                catch (OverflowException) {
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpload: Wrong format of param [1] ");
                    return BadRequest(new ErrorResult("2", "Wrong format of param [1] "));
                }

                if (chunk < 0) {
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpload: Wrong value of param [1] = {chunk}");
                    return BadRequest(new ErrorResult("2", "Wrong value of param [1] "));
                }

                if (!fileCollection.TryGetValue("chunks", out var s_chunks)) {
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpload: Param [1] not found");
                    return BadRequest(new ErrorResult("2", "Param [1] not found"));
                }
                int chunks = -1;
                try {
                    chunks = Convert.ToInt32(s_chunks);
                }
                catch (OverflowException) {
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpload: Wrong format of param [2]");
                    return BadRequest(new ErrorResult("2", "Wrong format of param [2]"));
                }

                if (chunks < 1) {
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpload: Wrong value of param [2] = {chunks}");
                    return BadRequest(new ErrorResult("2", "Wrong value of param [2]"));
                }

                long filelenght = 0;

                var file = fileCollection.Files.FirstOrDefault();

                FileMode fileMode = FileMode.Create;
                if (chunk != 1) {
                    // Chunks after the first must carry the id recorded by chunk 1. Because
                    // uploadFileId is static, a new chunk 1 from any client replaces the recorded
                    // id, and later chunks of the earlier transfer are then refused.
                    if (uploadFileId != fileId) {
                        Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                            $"PostUpload: Unexpected  fileId = {fileId} instead of {uploadFileId}");
                        return BadRequest(new ErrorResult("2", "Wrong value of param [0]"));
                    }

                    fileMode = FileMode.Append;
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpload: Writing id={fileId} {chunk} of {chunks} in APPEND mode");
                }
                else {
                    // The id is recorded before the size checks, so a first chunk that is then
                    // rejected still becomes the tracked upload.
                    uploadFileId = fileId;
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpload: Writing file={file.FileName} id={fileId} chunk {chunk} of {chunks} in CREATE mode");
                }

                // try to create file from buffer
                long chunkLen = 0;
                // A chunk may be at most 20 MiB plus 100 bytes on LXTYPE_LX4_PLUS and 50 MiB plus
                // 100 bytes otherwise. Chunks are refused once the file already holds more than 1
                // GiB.
                using (var fileStream = new FileStream(targetFile, fileMode)) {
                    chunkLen = file.Length;
                    int maxLen = 20;
                    if (HardwareConfig.ConfigLxType != LxHwType.LXTYPE_LX4_PLUS)
                        maxLen = 50;

                    if (chunkLen > ((maxLen * 1024 * 1024) + 100)) {
                        Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                            $"PostUpload: Chunk length reached ({chunkLen} Bytes)");
                        return BadRequest(new ErrorResult("3", "Chunk length reached"));
                    }

                    filelenght = fileStream.Length;
                    if (filelenght > (1024 * 1024 * 1024)) {
                        Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                            $"PostUpload: File length reached ({filelenght} Bytes)");
                        return BadRequest(new ErrorResult("3", "File length reached"));
                    }

                    await file.CopyToAsync(fileStream);
                    // The length is read again after the copy so the log lines below report it
                    // with this chunk included.
                    filelenght = fileStream.Length;
                }

                // Check if complete
                if (chunks == chunk) {
                    // Finishing only logs and replies. The file stays in the restore folder with
                    // no zip check.
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                            $"PostUpload: Finished. Last chunk written ({chunkLen} Bytes). Total file length {filelenght} Bytes.");
                    return Ok(new ErrorResult("0", "Finished"));
                }

                Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                    $"PostUpload: In progress, written ({chunkLen} Bytes). Current file length {filelenght} Bytes.");

                return Ok(new ErrorResult("0", "In progress"));
            }

            catch (Exception e) {
                Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"PostUpload Error: {e.Message}");
                return BadRequest(new ErrorResult(code: "1", message: e.Message));
            }
        }

        /// <summary>
        /// Restores from a backup already on the device. The named file must exist strictly inside
        /// the backup folder. Then CreateLinkContent is called with the backup folder, the file
        /// name, the restore folder and "link_" plus DbRestoreFile.
        /// </summary>
        [HttpPost("backupdb/restorelocale/{filename}")]
        public async Task<ActionResult> PostBackupdbFileRestore(string filename) {
            string linkSourceFile = System.IO.Path.Combine(DbDir, "backup", filename);
            if (!IsInsideFolder(System.IO.Path.Combine(DbDir, "backup"), linkSourceFile) || !System.IO.File.Exists(linkSourceFile)) {
                return BadRequest(new ErrorResult("1", "File doesn't exist, " + filename));
            }

            var result = await FileManagement.CreateLinkContent(
                                        System.IO.Path.Combine(DbDir, "backup"),
                                        filename,
                                        System.IO.Path.Combine(DbDir, "restore"),
                                        "link_" + DbRestoreFile);
            if (result == "") {
                // Calling the action method directly reuses its reply, including the reboot
                // request.
                var res = await BackupdbRestore();
                return res;
            }
            return BadRequest(new ErrorResult(code: "1", message: result));
        }

        /// <summary>
        /// Reachable by GET and also called from PostBackupdbFileRestore. A positive
        /// AppCommandFile.Restore result leads to a reboot request, and the reply says the restore
        /// runs at boot.
        /// </summary>
        [HttpGet("backupdb/restore")]
        public async Task<ActionResult> BackupdbRestore() {
            var iRet = 0;
            iRet = await AppCommandFile.Restore();
            if (iRet > 0) {
                await UpdateRunningTimestamp();
                await AppCommandFile.Reboot();
                return Ok(new ErrorResult(code: "0", message: "Restore will be executed at boot...Rebooting now"));
            }
            return BadRequest(new ErrorResult(code: "1", message: "Restore request error"));
        }

        [HttpPost("smtp_test")]
        public async Task<ActionResult> PostSmtpTest(SmtpSettingsModel settings) {
            // SmtpTest is synchronous, so it runs in a thread-pool task and the request awaits it.
            // A true result means success.
            var result = await Task.Run(() => {
                return _reportService.SmtpTest(settings);
            });
            if (result) {
                return Ok(new ErrorResult(code: "0", message: "Email sent successfully"));
            }
            return BadRequest(new ErrorResult(code: "1", message: "SMTP error"));
        }

        #region Hardware
        /// <summary>
        /// Runs get-network.sh from ScriptsDir through bash and deserializes its standard output as
        /// a NetworkParamsModel.
        /// </summary>
        private async Task<ActionResult> GetNetworkInfo() {
            
            string bashFile = ScriptsDir + "get-network.sh";

            // Awaiting a 1 ms delay gives the method an await. The process work below still runs
            // synchronously until the script exits.
            await Task.Delay(1);
            try {
                Process proc = new Process();
                ProcessStartInfo parms = new ProcessStartInfo {
                    WindowStyle = ProcessWindowStyle.Hidden,
                    FileName = "/bin/bash",
                    Arguments = " -c \"" + bashFile + "\"",
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false
                };
                proc.StartInfo = parms;
                proc.Start();

                // Standard output is read to the end before WaitForExit. Waiting first could block
                // forever if the script fills the output pipe.
                string output = proc.StandardOutput.ReadToEnd();
                proc.WaitForExit();
                // A non-zero exit code is reported as "Internal error" with the code, and the
                // output is ignored.
                if (proc.ExitCode != 0) {
                    return BadRequest(new ErrorResult("1", $"Internal error {proc.ExitCode}"));
                }

                // Output that is not valid JSON for the model throws, and the catch below returns
                // it as code 1.
                var settings = JsonSerializer.Deserialize<NetworkParamsModel>(output);  
                return Ok(settings);
            }
            catch (Exception e) {
                Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                $"GetNetworkInfo error: {e.Message}");
                return BadRequest(new ErrorResult("1", e.Message));
            }
        }

        /*Update Network Configuration*/
        private async Task<ActionResult> SetNetwork(JsonElement body) {
            // A missing or wrongly typed property leaves a JsonElement that makes GetBoolean or
            // GetString throw when the arguments are built, and the catch turns that into code 1.
            body.TryGetProperty("ip", out var ip);
            body.TryGetProperty("port", out var port);
            body.TryGetProperty("mask", out var mask);
            body.TryGetProperty("gateway", out var gateway);
            body.TryGetProperty("dns1", out var dns1);
            body.TryGetProperty("dns2", out var dns2);
            body.TryGetProperty("dhcp", out var dhcp);
            // set-net.sh is appended by plain concatenation, so ScriptsDir needs a trailing
            // separator.
            string bashFile = ScriptsDir + "set-net.sh";

            await Task.Delay(1);
            try {
                Process proc = new Process();
                // With ArgumentList each value is a separate argv entry. bash -c runs the string
                // "$0" "$@", where $0 is bashFile and $@ holds the remaining values. The script
                // therefore gets dhcp, dns1, dns2, ip, mask and gateway as positional arguments 1
                // to 6 without the values being parsed as shell text. dhcp is passed as "True" or
                // "False".
                ProcessStartInfo parms = new ProcessStartInfo {
                    WindowStyle = ProcessWindowStyle.Hidden,
                    FileName = "/bin/bash",
                    ArgumentList = {
                        "-c", "\"$0\" \"$@\"", bashFile,
                        $"{dhcp.GetBoolean()}", dns1.GetString(), dns2.GetString(),
                        ip.GetString(), mask.GetString(), gateway.GetString()
                    },
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false
                };
                proc.StartInfo = parms;
                proc.Start();

                // The exit code decides the reply. A non-zero code is returned in the message, and
                // no reboot is requested.
                proc.WaitForExit();
                if (proc.ExitCode != 0) {
                    return BadRequest(new ErrorResult(code: "1", message: "Can't set the Network settings err=" + proc.ExitCode));
                }
                // Reboot's return value is not checked, and this success reply uses
                // FileUploadResult rather than ErrorResult.
                await AppCommandFile.Reboot();
                return Ok(new FileUploadResult("Network settings saved successfully. Rebooting..."));
            }
            catch (Exception e) {
                Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                    $"SetNetwork error: {e.Message}");
                return BadRequest(new ErrorResult("1", e.Message));
            }
        }


        /// <summary>
        /// Writes the marker file lx4.BACKUP_REQ in DbDir, replacing any existing one, then calls
        /// PostReboot and returns its reply. Exceptions are logged and rethrown rather than turned
        /// into a response.
        /// </summary>
        private async Task<ActionResult> ActivateBackupRestore() {
            try {
                Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                    $"Backup Restore: Creation of Instruction File");

                string OriginPath = DbDir + "lx4.BACKUP_REQ";
                if (System.IO.File.Exists(OriginPath)) {
                    System.IO.File.Delete(OriginPath);
                }
                System.IO.File.Create(OriginPath);

                // This existence check after File.Create decides between the error reply and the
                // reboot.
                if (!System.IO.File.Exists(OriginPath)) {
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"Backup Restore Error: Instruction File NOT Created!");
                    return BadRequest(new ErrorResult(code: "1", message: "Instruction File NOT Created!"));
                }

                Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                    $"Backup Restore: System Reboot");
                var res = await PostReboot();
                return res;
            }
            catch (Exception e) {
                Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                    $"Backup Restore Error: {e.Message}");
                throw;
            }
        }

        /// <summary>
        /// Returns true only when path resolves to something strictly below baseDir after
        /// GetFullPath has removed "." and ".." segments. With baseDir "logs", "logs/a.txt" gives
        /// true while "logs/../app.db" resolves beside the folder and gives false. An empty baseDir
        /// means the current directory.
        /// </summary>
        private static bool IsInsideFolder(string baseDir, string path) {
            string root = System.IO.Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            // Adding the separator stops a sibling path such as "logs2/x" from matching the prefix
            // "logs", because the root now ends in "logs/".
            if (!System.IO.Path.EndsInDirectorySeparator(root)) {
                root += System.IO.Path.DirectorySeparatorChar;
            }
            string full = System.IO.Path.GetFullPath(string.IsNullOrEmpty(path) ? "." : path);
            // The comparison is ordinal and case-sensitive. The length test rejects a path that
            // resolves to the root folder itself.
            return full.StartsWith(root, StringComparison.Ordinal) && full.Length > root.Length;
        }

        /// <summary>
        /// Builds DbDir plus "restore" and creates the folder if it is missing. It returns the path
        /// with "//" appended, so callers get a path ending in two slashes. The catch only
        /// rethrows.
        /// </summary>
        private string GetRestoreFolder() {
            try {
                string folderName = DbDir + "restore";
                Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                    $"Backup: restore folder is " + folderName);
                if (!System.IO.Directory.Exists(folderName)) {
                    System.IO.Directory.CreateDirectory(folderName);
                    Logger.Log(channel: Logger.Channel.ATG, Logger.Level.Info,
                        $"Backup: restore folder created");
                }
                folderName += "//";
                return folderName;
            }
            catch (Exception) {
                throw;
            }
        }
        #endregion

        #region Date/Time
        /// <summary>
        /// Converts a ten-character yyMMddHHmm string into local time and sends it to AtgService as
        /// Unix milliseconds.
        /// </summary>
        private int SetTime(string setTime) {
            DateTime newTime;

            string value = setTime;
            // Prefixing "20" gives 20yyMMddHHmm. The inserts at positions 4, 7, 10 and 13, each
            // counted after the earlier inserts, then give 20yy-MM-dd HH:mm, so the two-digit year
            // is always read as 20yy.
            value = value.Insert(0, "20");
            value = value.Insert(4, "-");
            value = value.Insert(7, "-");
            value = value.Insert(10, " ");
            value = value.Insert(13, ":");

            // DateTime.Parse reads the expanded text using the current culture.
            newTime = DateTime.Parse(value);
            // Marking the value Local makes the DateTimeOffset cast apply the server's local
            // offset, so the milliseconds count from the Unix epoch in UTC.
            newTime = DateTime.SpecifyKind(newTime, DateTimeKind.Local);

            // convert to Linux time
            long time = ((DateTimeOffset)newTime).ToUnixTimeMilliseconds();

            Logger.Log(Logger.Channel.ATG, Logger.Level.Info, 
                String.Format("Set time: {0} ms,  {1}", setTime, value));

            _atgService.SetTime(time);
            // -2 is the code PostTimezone maps to "Date set successfully".
            return -2;
        }

        /// <summary>
        /// Compares a requested zone id with the one stored in settings. It returns true only when
        /// newZone is non-empty and differs.
        /// </summary>
        private async Task<bool> IsTimeZoneChanged(string newZone) {
            var settings = await _configRepository.GetSettingsAsync();
            
            if (newZone.Length == 0) // this method shall be called only when a new paramenter is sent, so size>0
                return false;        // couldn't be the same

            // string != is ordinal and case-sensitive, so "utc" and "UTC" count as different
            // zones.
            if (settings.System.TimeZone != newZone)
                return true;
            return false;
        }
        #endregion

    }

    /// <summary>
    /// Generic reply envelope. The log and backup list actions fill it with a string code, a string
    /// message and the file list, which is carried in FileInfo.
    /// </summary>
    class FileList<T1, T2, T3> {
        public FileList(T1 code, T2 message, T3 data) {
            Code = code;
            Message = message;
            FileInfo = data;
        }

        public T1 Code { get; set; }
        public T2 Message { get; set; }
        public T3 FileInfo { get; set; }
    }

}
