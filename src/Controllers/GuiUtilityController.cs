/*
 * Serves the device GUI's maintenance API under gui/v1: a bucketed tank-volume history chart,
 * product color names, network settings, and requests for reboot, reset, backup, restore and
 * firmware update. The chart queries Measurements through the injected DataContext and averages
 * each tank's readings into time buckets. Network settings are read and written by running bash
 * scripts from the configured scripts directory. Reset, backup, restore and update calls ask
 * AppCommandFile for an action and, if it reports a positive result, trigger a reboot. Backup and
 * USB file names from the client go through IsInsideFolder before any file is touched, and USB
 * entries carry UsbPrefix so the restore and delete endpoints can tell them apart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.IO;
using System.IO.Compression;
using Valdelio.Models;
using Valdelio.Helpers;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using System.Text.Json;

namespace Valdelio.Controllers
{
    [ApiController]
    [CustomAuthorizeApi]
    [Route("gui/v1")]
    public class GuiUtilityController : ApiForwarder
    {
        private readonly DataContext _context;
        private readonly IConfiguration _config;

        /// <summary>
        /// The directory and file-name fields start empty and are set only in the constructor from
        /// configuration. A missing key stays an empty string, which IsInsideFolder treats as the
        /// current directory.
        /// </summary>
        private readonly string UserDir = "";
        private readonly string DbDir = "";
        private readonly string DbRestoreFile = "";
        private readonly string UsbDir = "";
        /// <summary>
        /// Marker put in front of USB file names by GetBackupdbListUsb. PostBackupdbFileRestore
        /// strips it to find the USB file, and PostBackupdbDelete refuses names that carry it.
        /// </summary>
        private readonly string UsbPrefix = "USB: ";
        private readonly string AppUpdateFile = "";
        private readonly string ScriptsDir = "";
        private readonly string AppUpdateDir = "";

        //
        // Api v1 controllers
        //
        public GuiUtilityController(DataContext context, IConfiguration config) : base("gui/v1")
        {
            _context = context;
            _config = config;

            // The ?? "" fallbacks mean a missing configuration key gives an empty path instead of
            // null.
            UserDir = new string(config["DirectoryStrings:UserDirectory"] ?? "");
            DbDir = new string(config["DirectoryStrings:DbDirectory"] ?? "");
            DbRestoreFile = new string(config["DirectoryStrings:DbArchiveFileName"] ?? "");
            UsbDir = new string(config["DirectoryStrings:UsbDirectory"] ?? "");
            AppUpdateFile = new string(config["DirectoryStrings:AppUpdateFileName"] ?? "");
            ScriptsDir = new string(config["DirectoryStrings:ScriptsDirectory"] ?? "");
            AppUpdateDir = new string(config["DirectoryStrings:AppUpdateDirectory"] ?? "");
        }


        #region X Work Piece
        public class HistoryPoint
        {
            /// <summary>
            /// Unix time in seconds. In the response it is the start of the bucket the point
            /// averages, not the time of a single reading.
            /// </summary>
            public long MeasuredOn { get; set; }
            public double ProductVolume { get; set; }
        }

        public class TankData
        {
            public long TankNumber { get; set; }
            public List<HistoryPoint>? HistoryDataPoints { get; set; }
        }

        [HttpGet("historychart")]
        public async Task<ActionResult<List<TankData>>> GetHistoryData([FromQuery] long hours, [FromQuery] long graphResolution)
        {           

            // Converts the requested hours into the look-back window in seconds, whatever the
            // variable name says; for example, hours = 336 gives 336 * 3600 = 1,209,600 seconds.
            var secondsInTwoWeeks = hours * 60 * 60;

            // Casting the local DateTime to DateTimeOffset keeps its offset, so ToUnixTimeSeconds
            // gives the true current Unix time. That value is the upper bound of the window.
            var nowTimeInSeconds = ((DateTimeOffset)DateTime.Now).ToUnixTimeSeconds();
            var fromDateTimestamp = nowTimeInSeconds - secondsInTwoWeeks;

            // Only the three needed columns are projected. The readings are sorted ascending by
            // time, and GroupBy keeps that order within each tank, so every tank's list is
            // chronological.
            var measurements = await _context.Measurements.Select(t => new
            {
                t.TankId,
                t.MeasuredOn,
                t.ProductVolume,
            })
                .Where(t => t.MeasuredOn >= fromDateTimestamp && t.MeasuredOn <= nowTimeInSeconds).OrderBy(t => t.MeasuredOn).ToListAsync();

            var groupedByTank = measurements.GroupBy(t => t.TankId).Select(g => new { TankNumber = g.Key, HistoryData = g.Select(x => new { x.MeasuredOn, x.ProductVolume }).ToList() }).ToList();

            var tankDataList = new List<TankData>();

            var secondsInDay = (long)(1 * 24 * 60 * 60);
            var secondsInWeeks = (long)(7 * (1 * 24 * 60 * 60));
            var secondsInFourWeeks = (long)(4 * secondsInWeeks);

            // graphResolution is the number of buckets wanted. A value of zero is rejected
            // before these divisions.
            if (graphResolution == 0)
            {
                return BadRequest(new { code = "1", message = "Invalid graph resolution" });
            }
            // Bucket caps for the recent part of the chart. With graphResolution = 100, the week
            // cap is 604800 / 100 = 6048 s and the day cap is 86400 / 100 = 864 s. Math.Max keeps
            // each cap at least 1 second, so a very large resolution can never make the step zero.
            var twoWeeksInGraphResolutionTime = secondsInFourWeeks / graphResolution;
            var weekInGraphResolutionTime = Math.Max(1, secondsInWeeks / graphResolution);
            var dayInGraphResolutionTime = Math.Max(1, secondsInDay / graphResolution);



            foreach (var tank in groupedByTank)
            {
                // TankNumber!.Value throws if a measurement has a null TankId.
                var tankData = new TankData()
                {
                    TankNumber = tank.TankNumber!.Value,
                    HistoryDataPoints = new List<HistoryPoint>()
                };

                // Guard for an empty series: the tank is still listed, with no points.
                if (!tank.HistoryData.Any())
                {
                    tankDataList.Add(tankData);
                    continue;
                }

                // Because the readings are chronological, First and Last are the tank's earliest
                // and latest readings. The buckets span that range, not the requested window.
                var fromInSeconds = tank.HistoryData.First().MeasuredOn!.Value;
                var toInSeconds = tank.HistoryData.Last().MeasuredOn!.Value;

                // The last-week and last-day thresholds are measured back from the tank's newest
                // reading, not from the current time.
                var lastWeekFromInSeconds = toInSeconds - secondsInWeeks;
                var lastDayFromInSeconds = toInSeconds - secondsInDay;

                // Base bucket width in seconds. For example, a span of 1,209,600 s with
                // graphResolution = 100 gives steps = 12096.
                var steps = (toInSeconds - fromInSeconds) / graphResolution;

                // graph is too small to do anything other than aggregate all measuremnts
                if (steps <= 0)
                {
                    // The single point carries the earliest timestamp and the plain average of all
                    // the tank's volumes.
                    tankData.HistoryDataPoints!.Add(new HistoryPoint()
                    {
                        MeasuredOn = (long)tank.HistoryData.First().MeasuredOn!,
                        ProductVolume = tank.HistoryData.Sum(r => (double)r.ProductVolume!.Value) / tank.HistoryData.Count
                    });

                    tankDataList.Add(tankData);
                    continue;
                }

                // j is shared across buckets. Each reading is visited once, and the next bucket
                // resumes where the previous one stopped.
                int j = 0;
                long totalReadingsTaken = 0;

                bool foundLastWeek = false;
                bool foundLastDay = false;

                var stepIncrement = steps;

                // Each pass builds one bucket starting at i. The loop runs while i <= toInSeconds,
                // so the bucket that reaches the newest reading is always processed.
                for (var i = fromInSeconds; i <= toInSeconds; i += stepIncrement)
                {
                    // The per-bucket count and sum are reset here. An empty bucket adds no point,
                    // so gaps in the data show up as missing points rather than zeros.
                    long numberOfReadingsTaken = 0;
                    double readingSum = 0.0f;
                    var anyHistoryFound = false;

                    // A reading belongs to the current bucket while its timestamp is below i +
                    // stepIncrement. The condition is evaluated again after each reading, so a
                    // step narrowed inside the body also shrinks the end of the bucket being
                    // filled.
                    for (; j < tank.HistoryData.Count && i + stepIncrement > tank.HistoryData[j].MeasuredOn!; j++, numberOfReadingsTaken++)
                    {
                        // note: this is an optimization that doubles the graph resolution of the most recent week
                        if (!foundLastWeek)
                        {
                            // Once the first reading in the newest week is reached, the step is
                            // cut to the week cap if it is wider, for example from 12096 to 6048
                            // s. The flag makes this happen once; a step already below the cap is
                            // kept.
                            if (tank.HistoryData[j].MeasuredOn! >= lastWeekFromInSeconds)
                            {
                                stepIncrement = stepIncrement > weekInGraphResolutionTime ? weekInGraphResolutionTime : stepIncrement;
                                foundLastWeek = true;
                            }
                        }

                        // note: this is an optimization that doubles the graph resolution of the most recent day
                        if (!foundLastDay)
                        {
                            // The same applies to the newest day: with the numbers above, the step
                            // drops to 864 s. Because this check runs after the week check, the
                            // day cap wins when both trigger on the same reading.
                            if (tank.HistoryData[j].MeasuredOn! >= lastDayFromInSeconds)
                            {
                                stepIncrement = stepIncrement > dayInGraphResolutionTime ? dayInGraphResolutionTime : stepIncrement;
                                foundLastDay = true;
                            }
                        }

                        // ProductVolume!.Value throws if a reading in the window has a null
                        // volume.
                        readingSum += (double)tank.HistoryData[j].ProductVolume!.Value;
                        anyHistoryFound = true;
                    }

                    if (anyHistoryFound)
                    {
                        // Tracks the running total of readings placed into buckets for this tank;
                        // it does not appear in the response.
                        totalReadingsTaken += numberOfReadingsTaken;

                        // The point is stamped with the bucket start i and the mean volume of that
                        // bucket. For example, readings 100 and 110 in one bucket give 105.
                        tankData.HistoryDataPoints!.Add(new HistoryPoint()
                        {
                            MeasuredOn = (long)i,
                            ProductVolume = readingSum / numberOfReadingsTaken
                        });
                    }

                }


                tankDataList.Add(tankData);
            }

            return Ok(tankDataList);
        }
        #endregion

        #region Network
        /// <summary>
        /// Gets IP Address settings
        /// </summary>
        /// <returns>IP Address</returns>
        [HttpGet("utility/network")]
        public async Task<ActionResult> GetNetwork()
        {
            // Reads the network settings by running get-network.sh, in GetNetworkInfo below.
            return await this.GetNetworkInfo();
        }

        /// <summary>
        /// Sets IP Address settings
        /// </summary>
        /// <param name="body">ip, port, mask, gateway, dns1, dns2, dhcp</param>
        [HttpPost("utility/network")]
        public async Task<ActionResult> PostNetwork([FromBody] JsonElement body)
        {
            // Runs set-net.sh with values from the JSON body and reboots on success; see
            // SetNetwork below.
            return await this.SetNetwork(body);
        }

        /// <summary>
        /// Reboots the LX system
        /// </summary>
        /// <returns></returns>
        [HttpPost("utility/console_reboot")]
        public async Task<ActionResult> PostReboot()
        {
            // A positive value from AppCommandFile is treated as success. Zero or a negative value
            // gives the error response.
            var linkError = await AppCommandFile.Reboot();

            if (linkError > 0)
            {
                return Ok(new { code = "0", message = "Reboot in progress" });
            }

            return BadRequest(new { code = "1", message = "Reboot error" });
        }


        [HttpGet("product/colors")]
        public async Task<ActionResult<List<string>>> ProductColors()
        {
            try
            {
                var ColorList = new List<string>();

                // Ordering by Key makes the color list line up with product types in key order.
                // The response holds only names, one per product type, with no keys.
                var ProductTypes = await _context.ProductTypes.OrderBy(p => p.Key).ToListAsync();

                foreach (var product in ProductTypes) 
                {
                    // ColorKey values 1 to 4 map to fixed names. Any other value, including zero,
                    // falls back to "blue".
                    switch (product.ColorKey) 
                    {
                        case 1:
                            ColorList.Add("black");
                            break;
                        case 2:
                            ColorList.Add("yellow");
                            break;
                        case 3:
                            ColorList.Add("orange");
                            break;
                        case 4:
                            ColorList.Add("green");
                            break;
                        default:
                            ColorList.Add("blue");
                            break;
                    }
                }

                return Ok(ColorList);
            }
            catch (Exception e) 
            {
                // Any failure, such as a database error, is logged at Info level, and its message
                // is sent back as a 400.
                Logger.Log(Logger.Entity.API, Logger.Level.Info, "Product Color Error: " + e.Message);

                return BadRequest(e.Message);
            }
        }

        #endregion

        #region Reset

        /// <summary>
        /// Resets the LX system
        /// </summary>
        /// <returns></returns>
        [HttpPost("utility/console_reset/{resettype}")]
        public async Task<ActionResult> PostReset(string resettype)
        {
            // An unrecognized resettype leaves linkError at 0, so the request gets the error
            // response and no reboot happens.
            int linkError = 0;
            if (resettype == "factory")
            {
                linkError = await AppCommandFile.FactoryReset();
            }
            else if (resettype == "soft")
            {
                linkError = await AppCommandFile.SoftReset();
            }
            else if (resettype == "swap")
            {
                linkError = await AppCommandFile.SwapReset();
            }

            if (linkError > 0)
            {
                // The reboot is requested only after the reset command reports success. The reset
                // itself is left for the boot sequence, as the response message says.
                await AppCommandFile.Reboot();

                return Ok(new { code = "0", message = "Data will be cleared at boot...Rebooting now" });
            }

            return BadRequest(new { code = "1", message = "Data clear request error" });
        }

        #endregion

        #region Backup / Restore
        [HttpGet("backupdb/list")]
        public async Task<ActionResult> GetBackupdbList()
        {
            // The path is built by string concatenation, not Path.Combine, so it relies on the
            // configured DbDir ending with a directory separator.
            var fileNames = await FileManagement.GetFileList(DbDir + "backup", "*.zip");
            return Ok(new { code = "0", message = "Ok", data = fileNames });
        }

        [HttpGet("backupdb/listusb")]
        public async Task<ActionResult> GetBackupdbListUsb()
        {
            var fileNames = await FileManagement.GetFileList(DbDir + "backup", "*.zip");

            // Only USB archives whose names start with "data" are listed. Each gets UsbPrefix
            // added to its name, and the local entries stay unprefixed.
            var fileNamesUsb = await FileManagement.GetFileList(UsbDir, "data*.zip");

            foreach (var f in fileNamesUsb)
            {
                f.Name = UsbPrefix + f.Name;
                fileNames.Add(f);
            }

            return Ok(new { code = "0", message = "Ok", data = fileNames });
        }

        [HttpPost("backupdb/new")]
        public async Task<ActionResult> PostBackupdbNew()
        {
            // The backup is only scheduled: a positive result triggers a reboot, and the archive
            // is created at boot.
            int linkError = await AppCommandFile.CreateNewBackup();

            if (linkError > 0)
            {
                await AppCommandFile.Reboot();

                return Ok(new { code = "0", message = "Backup will be created at boot...Rebooting now" });
            }
            else
            {
                Logger.Log(Logger.Entity.API, Logger.Level.Info, @$"Backup request error");
            }

            return BadRequest(new { code = "1", message = "Backup request error" });
        }

        [HttpPost("backupdb/delete/{filename}")]
        public async Task<ActionResult> PostBackupdbDelete(string filename)
        {
            // The USB check comes first, because a prefixed name would otherwise be resolved
            // against the local backup folder.
            if (filename.StartsWith(UsbPrefix))
            {
                return BadRequest(new { code = "1", message = "USB file cannot be deleted" });
            }

            // Blocks names such as "../x.zip" or absolute paths that would resolve outside
            // DbDir/backup before anything is deleted.
            if (!IsInsideFolder(System.IO.Path.Combine(DbDir, "backup"), filename))
            {
                return BadRequest(new { code = "1", message = "Invalid file name" });
            }

            string fileToDelete = System.IO.Path.Combine(DbDir, "backup", filename);
            string errorMessage = await FileManagement.DeleteFile(fileToDelete);

            // FileManagement.DeleteFile reports success with an empty string; any other text is
            // passed back as the error message.
            if (errorMessage == "")
            {
                return Ok(new { code = "0", message = "Backup file deleted successfully" });
            }

            return BadRequest(new { code = "1", message = errorMessage });
        }


        [HttpPost("backupdb/restorelocale/{filename}")]
        public async Task<ActionResult> PostBackupdbFileRestore(string filename)
        {
            // Starts with the local backup folder. A USB-prefixed name then switches both the path
            // and the folder check to UsbDir, using the name without the prefix.
            string savedBackupFilePath = System.IO.Path.Combine(DbDir, "backup", filename);
            bool isInsideFolder = IsInsideFolder(System.IO.Path.Combine(DbDir, "backup"), filename);
            if (filename.StartsWith(UsbPrefix))
            {
                savedBackupFilePath = System.IO.Path.Combine(UsbDir, filename.Substring(UsbPrefix.Length));
                isInsideFolder = IsInsideFolder(UsbDir, filename.Substring(UsbPrefix.Length));
            }

            if (!isInsideFolder)
            {
                return BadRequest(new { code = "1", message = "Invalid file name" });
            }

            if (System.IO.File.Exists(savedBackupFilePath) == false)
            {
                return BadRequest(new { code = "1", message = "File doesn't exist, " + filename });
            }

            string sourceDir = System.IO.Path.Combine(DbDir, "backup");
            string destinationDir = System.IO.Path.Combine(DbDir, "restore");

            // The restore link file name is "link_" followed by the configured archive file name,
            // written into DbDir/restore.
            string linkFile = "link_" + DbRestoreFile;


            string errorMessage = await FileManagement.CreateLinkContent(sourceDir, filename, destinationDir, linkFile);

            // For USB files the link is created again from UsbDir with the prefix removed, and
            // this second result replaces the error message from the first call.
            if (filename.StartsWith(UsbPrefix))
            {
                errorMessage = await FileManagement.CreateLinkContent(UsbDir, filename.Substring(UsbPrefix.Length), destinationDir, linkFile);
            }

            if (errorMessage == "")
            {
                // On success the restore is scheduled through BackupdbRestore, which also reboots
                // the device.
                return await BackupdbRestore();
            }

            return BadRequest(new { code = "1", message = errorMessage });
        }


        /// <summary>
        /// Also reachable on its own by GET. It schedules a restore from whatever link content is
        /// already present in the restore folder.
        /// </summary>
        [HttpGet("backupdb/restore")]
        public async Task<ActionResult> BackupdbRestore()
        {
            int linkError = await AppCommandFile.Restore();

            if (linkError > 0)
            {
                await AppCommandFile.Reboot();

                return Ok(new { code = "0", message = "Restore will be executed at boot...Rebooting now" });
            }

            return BadRequest(new { code = "1", message = "Restore request error" });
        }

        #endregion


        #region Firmware Update

        [HttpGet("appupdate/listusb")]
        public async Task<ActionResult> GetUpdateListUsb()
        {
            // Two name patterns are searched on the USB directory, and their results are joined
            // into one list.
            string maglinkFirmwareFile = "LX4Plus*.zip";
            string combinedFirmwareFile = "LX4_*.zip";

            Logger.Log(Logger.Entity.API, Logger.Level.Warning, "Look into: " + combinedFirmwareFile);

            var fileNamesUsb = await FileManagement.GetFileList(UsbDir, maglinkFirmwareFile);

            var combinedFileNamesUsb = await FileManagement.GetFileList(UsbDir, combinedFirmwareFile);

            fileNamesUsb.AddRange(combinedFileNamesUsb);

            return Ok(new { code = "0", message = "Ok", data = fileNamesUsb });
        }

        [HttpPost("appupdate/updatelocal/{filename}")]
        public async Task<ActionResult> PostUpdateFile(string filename)
        {
            Logger.Log(Logger.Entity.API, Logger.Level.Info, @$"Firmware Update Local from file {filename}");
            // Confines the name to UsbDir before the existence check and link creation.
            if (!IsInsideFolder(UsbDir, filename))
            {
                return BadRequest(new { code = "1", message = "Invalid file name" });
            }

            string savedBackupFilePath = System.IO.Path.Combine(UsbDir, filename);
            if (System.IO.File.Exists(savedBackupFilePath) == false)
            {
                Logger.Log(Logger.Entity.API, Logger.Level.Warning, @$"appupdate/updatelocal/ File doesn't exist, {filename}");
                return BadRequest(new { code = "1", message = "File doesn't exist, " + filename });
            }

            // The update is handed off by writing link content named "link_" plus the configured
            // update file name into UserDir; the reboot then applies it.
            string linkFile = "link_" + AppUpdateFile;
            string destinationDir = UserDir;


            string errorMessage = await FileManagement.CreateLinkContent(UsbDir, filename, destinationDir, linkFile);
            if (errorMessage == "")
            {
                await AppCommandFile.Reboot();

                return Ok(new { code = "0", message = "App update will be executed at boot...Rebooting now" });
            }

            Logger.Log(Logger.Entity.API, Logger.Level.Warning, @$"Firmware Update Local error: {errorMessage}");
            Logger.Log(Logger.Entity.API, Logger.Level.Warning, @$"Firmware Update Local Link Content: {UsbDir}, {filename}, {destinationDir}, {linkFile}");

            // Code "2" marks a failure to create the link. Code "1" is used for an invalid or
            // missing file.
            return BadRequest(new { code = "2", message = errorMessage });
        }
        #endregion


        /// <summary>
        /// Returns true only if fileName, resolved against baseDir, points to a path strictly
        /// inside it. For example, baseDir "/db/backup" with "../x.zip" resolves to "/db/x.zip" and
        /// fails, and "a.zip" resolves to "/db/backup/a.zip" and passes.
        /// </summary>
        private static bool IsInsideFolder(string baseDir, string fileName)
        {
            string root = System.IO.Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            // Path.Combine returns fileName unchanged when it is rooted. An absolute name is
            // therefore judged by its own location, and GetFullPath folds away any ".." segments.
            string full = System.IO.Path.GetFullPath(System.IO.Path.Combine(root, fileName));
            // Adding a trailing separator stops a sibling such as "/db/backup2" from matching
            // "/db/backup". It also rejects a fileName that resolves to the base folder itself.
            root = System.IO.Path.TrimEndingDirectorySeparator(root) + System.IO.Path.DirectorySeparatorChar;
            return full.StartsWith(root, StringComparison.Ordinal);
        }

        #region Network
        /// <summary>
        /// Gets network parameters
        /// </summary>
        /// <returns>Network Params</returns>
        private async Task<ActionResult> GetNetworkInfo()
        {
            // The script path is built by plain concatenation, so ScriptsDir must end with a
            // separator.
            string bashFile = ScriptsDir + "get-network.sh";

            // The short delay gives the method something to await before the synchronous process
            // work.
            await Task.Delay(1);

            try
            {
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo
                {
                    WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                    FileName = "/bin/bash",
                    Arguments = " -c \"" + bashFile + "\"",
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false
                };
                process.StartInfo = startInfo;

                process.Start();

                // Standard output is read to the end before WaitForExit, so the script cannot
                // block on a full output pipe while the caller waits for it to exit.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();

                if (process.ExitCode != 0)
                {
                    return BadRequest(new { code = "1", message = $"Internal error {process.ExitCode}" });
                }

                // The script's output must be JSON matching NetworkParamsModel. Invalid JSON
                // throws, and the catch below turns it into a 400.
                var data = JsonSerializer.Deserialize<NetworkParamsModel>(output);
                return Ok(data);
            }
            catch (Exception e)
            {
                Logger.Log(Logger.Entity.API, Logger.Level.Info, "GetNetworkInfo error: " + e.Message);

                return BadRequest(new { code = "1", message = e.Message });
            }
        }
        /// <summary>
        /// Set the network parameters
        /// </summary>
        /// <param name="body">ip, port, mask, gateway, dns1, dns2, dhcp</param>
        private async Task<ActionResult> SetNetwork(JsonElement body)
        {
            // The TryGetProperty results are not checked. A missing property leaves a default
            // JsonElement, and the Get calls below then throw InvalidOperationException, which the
            // catch turns into a 400.
            body.TryGetProperty("ip", out var ip);
            body.TryGetProperty("port", out var port);
            body.TryGetProperty("mask", out var mask);
            body.TryGetProperty("gateway", out var gateway);
            body.TryGetProperty("dns1", out var dns1);
            body.TryGetProperty("dns2", out var dns2);
            body.TryGetProperty("dhcp", out var dhcp);

            string bashFile = ScriptsDir + "set-net.sh";


            await Task.Delay(1);

            try
            {
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo
                {
                    WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                    FileName = "/bin/bash",
                    ArgumentList =
                    {
                        bashFile,
                        dhcp.GetBoolean().ToString(),
                        dns1.GetString() ?? "",
                        dns2.GetString() ?? "",
                        ip.GetString() ?? "",
                        mask.GetString() ?? "",
                        gateway.GetString() ?? ""
                    },
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false
                };
                process.StartInfo = startInfo;

                process.Start();
                process.WaitForExit();

                if (process.ExitCode != 0)
                {
                    return BadRequest(new { code = "1", message = $"Can't set the Network settings err={process.ExitCode}" });
                }

                // The reboot is requested only after the script exits with 0. A non-zero exit
                // returns the error and leaves the device running.
                await AppCommandFile.Reboot();

                return Ok(new { message = "Network settings saved successfully. Rebooting..." });
            }
            catch (Exception e)
            {
                Logger.Log(Logger.Entity.API, Logger.Level.Info, "SetNetwork error: " + e.Message);

                return BadRequest(new { code = "1", message = e.Message });
            }
        }
        #endregion

    }
}
