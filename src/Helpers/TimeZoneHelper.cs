/*
 * Keeps the operating system's time zone and the zone stored in the settings repository in step on
 * a Linux host. SynchronizeTimeZone first asks IsTimeZoneSynchronized, which compares the zoneinfo
 * file for the stored zone with /etc/localtime byte by byte. If they differ, it validates both
 * zone ids with IsCorrectTimeZone and picks a direction. Either the OS zone is written back to the
 * settings, or the stored zone (or a UTC fallback) goes through SetTimeAndZone, which converts the
 * time and runs a shell script; the zone is then saved and a reboot requested. Initialize must run
 * first, because every path reads the static repository and the scripts directory it sets.
 */
using Valdelio.Models;
using Valdelio.Repositories;
using Microsoft.Extensions.Configuration;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace Valdelio.Helpers;
public static class TimeZoneHelper
{
    /// <summary>
    /// Directory prefix for set-timezone.sh, filled by Initialize. The file name is appended with
    /// no separator, so the configured value must end with its slash.
    /// </summary>
    private static string ScriptsDir = "";
    //TimeZone table for Windows OS: https://github.com/unicode-org/cldr/blob/main/common/supplemental/windowsZones.xml

    public static IConfigurationRepository _configRepository;
    private static IConfiguration _config;
    /// <summary>
    /// Stores the repository and configuration in static fields shared by all callers; calling it
    /// again replaces them for everyone.
    /// </summary>
    public static void Initialize(IConfigurationRepository configRepository, IConfiguration config)
    {
        _configRepository = configRepository;
        _config = config;
        ScriptsDir = config["DirectoryStrings:ScriptsDirectory"];
    }
    /// <summary>
    /// Returns true only when a script run ended in code 0 and a reboot was requested. Every other
    /// outcome returns false, including writing the OS zone into the settings or a failing script.
    /// </summary>
    public static async Task<bool> SynchronizeTimeZone()
    {
        if (await IsTimeZoneSynchronized())
        {
            return false;
        }
        // Current local wall-clock time as ten digits, yyMMddHHmm, the form SetTimeAndZone parses
        // back into a date.
        DateTime dateTime = DateTime.Now;
        string date = dateTime.ToString("yyMMddHHmm");
        SettingsModel dbSettings = await _configRepository.GetSettingsAsync();


        TimeZoneInfo TZOS = TimeZoneInfo.Local;

        // Each id is checked on its own so the branches below can tell which side is usable.
        bool bDBisOK = IsCorrectTimeZone(dbSettings.System.TimeZone);
        bool bOSisOK = IsCorrectTimeZone(TZOS.Id);

        // Neither id is known to the runtime, so UTC is applied to the OS. Here it is set only on
        // the in-memory settings; it reaches the repository when SetTimeTimezoneLx4 saves it after
        // the script succeeds.
        if (!bDBisOK && !bOSisOK)
        {
            //set default timezone on Linux as UTC
            Logger.Log(LogModule.DEBUG, Logger.Level.Info, " SynchronizeTimeZone() OS TimeZone "
        + " and DB TimeZone are incorrect, set default UTC");
            dbSettings.System.TimeZone = "UTC";
        }
        else
        {
            // Stored zone invalid but OS zone valid: only the repository is updated, with no
            // script run and no reboot. When the stored zone is valid, this branch is skipped and
            // the stored zone is pushed to the OS.
            if (!bDBisOK & bOSisOK)
            {
                Logger.Log(LogModule.DEBUG, Logger.Level.Info, string.Format(" SynchronizeTimeZone() OS TimeZone {0} is correct, but DB TimeZone not", TZOS.Id));
                SettingsModel newSet = new SettingsModel();
                newSet.System = new SystemSettingsModel();
                newSet.System = dbSettings.System;
                newSet.System.TimeZone = TZOS.Id;
                await _configRepository.SetSettingsAsync(newSet);
                Logger.Log(LogModule.DEBUG, Logger.Level.Info, string.Format(" SynchronizeTimeZone() TimeZone in database set to {0}", TZOS.Id));
                return false;
            }
        }

        Logger.Log(LogModule.DEBUG, Logger.Level.Info, string.Format(" SynchronizeTimeZone() set local TimeZone id to {0} and time to {1}", dbSettings.System.TimeZone, date));
        // Result codes: 0 zone applied and saved, -2 time only, 2 zone not found, 3 time
        // conversion failed, 4 script failed or threw.
        int result = await SetTimeAndZone(date, dbSettings.System.TimeZone);
        Logger.Log(LogModule.DEBUG, Logger.Level.Info, string.Format(" SynchronizeTimeZone() result {0} ", result));
        if (result == 0)
        {
            Logger.Log(LogModule.DEBUG, Logger.Level.Info, " SynchronizeTimeZone() TimeZone is synchronized, rebooting...");
            await AppCommandFile.Reboot();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Reports whether the OS zone already matches the stored zone. An empty OS zone id counts as
    /// unsynchronized without touching the file system.
    /// </summary>
    public static async Task<bool> IsTimeZoneSynchronized()
    {
        SettingsModel dbSettings = await _configRepository.GetSettingsAsync();
        TimeZoneInfo TZOS = TimeZoneInfo.Local;

        Logger.Log(LogModule.DEBUG, Logger.Level.Info, string.Format("IsTimeZoneSynchronized()   OS TimeZone id: {0}.", TZOS.Id));
        Logger.Log(LogModule.DEBUG, Logger.Level.Info, string.Format("IsTimeZoneSynchronized()   DB TimeZone id: {0}.", dbSettings.System.TimeZone));

        if (TZOS.Id.Length == 0)
        {
            Logger.Log(LogModule.DEBUG, Logger.Level.Info, "IsTimeZoneSynchronized() OS timezone is empty");
            return false;
        }

        // The match is decided on zone data files, not on id strings, so the OS id is only logged
        // and checked for emptiness here.
        if (await IsTimeZoneCurrent(dbSettings.System.TimeZone))
        {
            Logger.Log(LogModule.DEBUG, Logger.Level.Info, "IsTimeZoneSynchronized() OS and DB timezones are synchronized");
            return true;
        }
        Logger.Log(LogModule.DEBUG, Logger.Level.Info, $"IsTimeZoneSynchronized() OS timezone {TZOS.Id} and DB timezone {dbSettings.System.TimeZone} are different. Synchronization requred.");
        return false;
    }
    /// <summary>
    /// Compares the zoneinfo file for the given zone with /etc/localtime. An empty argument falls
    /// back to the stored zone, and if that is also empty the result is false.
    /// </summary>
    private static async Task<bool> IsTimeZoneCurrent(string newTimeZone)
    {
        bool zonesEqual = true;
        byte[] sysFileArray = new byte[20000];
        int sysFileLength = 0;
        byte[] curFileArray = new byte[20000];
        int curFileLength = 0;

        if (newTimeZone.Length == 0)
        {
            SettingsModel settings = await _configRepository.GetSettingsAsync();
            if (settings.System.TimeZone.Length == 0)
                return false;
            newTimeZone = settings.System.TimeZone;
        }
        // The zone id is used directly as a path below /usr/share/zoneinfo.
        string sysFile = "/usr/share/zoneinfo/" + newTimeZone;
        string curFile = "/etc/localtime";

        //search file /usr/share/zoneinfo/" + timezone
        try
        {
            using (FileStream f = new FileStream(sysFile, FileMode.Open, FileAccess.Read))
            {
                // One Read call into a 20000-byte buffer; the count it returns is what gets
                // compared. A file that cannot be opened leaves the count at 0.
                sysFileLength = f.Read(sysFileArray, 0, sysFileArray.Length);
            }
        }
        catch (FileNotFoundException)
        {
            Logger.Log(LogModule.DEBUG, Logger.Level.Info, string.Format("IsTimeZoneCurrent Timezone info file not found: {0}", sysFile));
        }
        catch (IOException)
        {
            Logger.Log(LogModule.DEBUG, Logger.Level.Info, string.Format("IsTimeZoneCurrent Invalid access: {0}", sysFile));
        }
        catch (Exception ex)
        {
            Logger.Log(LogModule.DEBUG, Logger.Level.Info,
                "IsTimeZoneCurrent find timezone info error: " + ex.Message + " for timezone " + newTimeZone);
        }
        // A missing or empty zone file makes the answer false without reading /etc/localtime.
        if (sysFileLength > 0)
        {
            // And find current timezone /etc/localtime
            try
            {
                using (FileStream f = new FileStream(curFile, FileMode.Open, FileAccess.Read))
                {
                    curFileLength = f.Read(curFileArray, 0, curFileArray.Length);
                }
            }
            catch (FileNotFoundException)
            {
                Logger.Log(LogModule.DEBUG, Logger.Level.Info, string.Format("IsTimeZoneCurrent localtime info file not found: {0}", curFile));
            }
            catch (IOException)
            {
                Logger.Log(LogModule.DEBUG, Logger.Level.Info, string.Format("IsTimeZoneCurrent Invalid access: {0}", curFile));
            }
            catch (Exception ex)
            {
                Logger.Log(LogModule.DEBUG, Logger.Level.Info, "IsTimeZoneCurrent timezone Localtime error: " + ex.Message);
            }
            // If /etc/localtime could not be read, its length stays 0, which differs from the
            // positive zone-file length, so the zones count as different. Equal lengths are
            // checked byte by byte, and the first mismatch ends the loop.
            if (sysFileLength != curFileLength)
            {
                zonesEqual = false;
            }
            else
            {
                for (int i = 0; i < sysFileLength; i++)
                {
                    if (sysFileArray[i] != curFileArray[i])
                    {
                        zonesEqual = false;
                        break;
                    }
                }

            }
            return zonesEqual;
        }
        else
        {
            Logger.Log(LogModule.DEBUG, Logger.Level.Info, string.Format("IsTimeZoneCurrent time zone {0} not found, comparison result false", newTimeZone));
            return false;
        }
    }
    /// <summary>
    /// Accepts an id only when the runtime resolves it and the resolved zone reports exactly the
    /// same Id. An empty string or any lookup error gives false.
    /// </summary>
    public static bool IsCorrectTimeZone(string testZone)
    {
        if (testZone.Length == 0)
        {
            Logger.Log(LogModule.DEBUG, Logger.Level.Info, "IsCorrectTimeZone() timezone " + testZone + " is empty");
            return false;
        }
        TimeZoneInfo foundTZ = null;
        try
        {
            foundTZ = TimeZoneInfo.FindSystemTimeZoneById(testZone);
        }
        catch (TimeZoneNotFoundException)
        {
            Logger.Log(LogModule.DEBUG, Logger.Level.Info, string.Format("IsCorrectTimeZone() Timezone not found: {0}", testZone));
        }
        catch (Exception ex)
        {
            Logger.Log(LogModule.DEBUG, Logger.Level.Info, "IsCorrectTimeZone() find timezone error: " + ex.Message);
        }
        if (foundTZ == null)
        {
            Logger.Log(LogModule.DEBUG, Logger.Level.Info, "IsCorrectTimeZone() founnd timezone is NULL ");
            return false;
        }
        // An id that resolves to a zone reporting a different Id is rejected, so only ids the
        // runtime returns verbatim count as correct.
        if (foundTZ.Id != testZone)
        {
            Logger.Log(LogModule.DEBUG, Logger.Level.Info, "IsCorrectTimeZone() found timezone " + foundTZ.Id + ", but should be " + testZone);
            return false;
        }

        Logger.Log(LogModule.DEBUG, Logger.Level.Info, "IsCorrectTimeZone() timezone " + testZone + " is correct");
        return true;
    }
    // Set local time and time zone (OS)
    public static async Task<int> SetTimeAndZone(string Time, string setZone)
    {
        // Returns 2 when the zone id cannot be resolved and 3 when the time string cannot be
        // converted; otherwise it returns whatever SetTimeTimezoneLx4 returns.
        TimeZoneInfo setTimeZone = null;
        try
        {
            setTimeZone = TimeZoneInfo.FindSystemTimeZoneById(setZone);
        }
        catch (TimeZoneNotFoundException)
        {
            Logger.Log(LogModule.DEBUG, Logger.Level.Info, string.Format("Timezone not found: {0}", setZone));
        }
        catch (Exception ex)
        {
            Logger.Log(LogModule.DEBUG, Logger.Level.Info, "POST find timezone error: " + ex.Message);
        }
        if (setTimeZone != null)
        {
            DateTime timeOffset;
            try
            {
                // Time must hold at least ten digits, yyMMddHHmm. The two-digit year is prefixed
                // with "20" and seconds are zero; a short or non-numeric string throws into the
                // catch below.
                timeOffset = new DateTime(
                          int.Parse("20" + Time.Substring(0, 2)),
                          int.Parse(Time.Substring(2, 2)),
                          int.Parse(Time.Substring(4, 2)),
                          int.Parse(Time.Substring(6, 2)),
                          int.Parse(Time.Substring(8, 2)), 0,
                          DateTimeKind.Unspecified);
                // The parsed value is read as wall-clock time in the target zone, converted to
                // UTC, then to the machine's current local zone. With the target at UTC+2 and the
                // machine at UTC, 14:30 becomes 12:30 UTC and stays 12:30 locally.
                timeOffset = TimeZoneInfo.ConvertTimeToUtc(timeOffset, setTimeZone).ToLocalTime();
                // The script receives the date as yyMMdd HH:mm, with a space between date and
                // time.
                Time = timeOffset.ToString("yyMMdd HH:mm");
            }
            catch (Exception ex)
            {
                Logger.Log(LogModule.DEBUG, Logger.Level.Info, "PostTimezone: timezone convert error: " + ex.Message);
                return 3;//error convert time 
            }

            Logger.Log(LogModule.DEBUG, Logger.Level.Info, $"PostTimezone: new time <{timeOffset}> in new timezone <{setTimeZone}>");
            int result = await SetTimeTimezoneLx4(Time, setZone);
            return result;
        }
        else
        {
            return 2;//timezone not found
        }
    }
    /// <summary>
    /// Runs set-timezone.sh with the time and zone, and writes the zone into the repository only
    /// after a zero exit code. Returns 0 when the zone was saved, -2 when the zone argument was
    /// empty, and 4 on a nonzero exit or any exception.
    /// </summary>
    private static async Task<int> SetTimeTimezoneLx4(string newTime, string newTimezone)
    {
        SettingsModel settings = await _configRepository.GetSettingsAsync();
        SettingsModel newSettings = new SettingsModel();
        newSettings.System = new SystemSettingsModel();
        newSettings.System = settings.System;
        bool bChangeTimeZone = false;

        if (newTimezone != "")
        {
            bChangeTimeZone = true;
        }
        string bashFile = ScriptsDir + "set-timezone.sh";

        await Task.Delay(1);//Raspberry FIX: yes, otherwise the error: Process Error 9 
        try
        {
            Process script = new Process();
            // bash -c runs "$0" "$1" "$2", so the script path and both values arrive as separate
            // positional parameters instead of being spliced into the command text.
            ProcessStartInfo start = new ProcessStartInfo
            {
                WindowStyle = ProcessWindowStyle.Hidden,
                FileName = @"/bin/bash",
                ArgumentList = { "-c", "\"$0\" \"$1\" \"$2\"", bashFile, newTime, newTimezone },
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            script.StartInfo = start;
            script.Start();
            // Blocks the calling thread until the script exits.
            script.WaitForExit();
            if (script.ExitCode != 0)
            {
                Logger.Log(LogModule.DEBUG, Logger.Level.Info, $"SetTimeTimezoneLx4 error: {bashFile} returns {script.ExitCode}");
                return 4; //error exec bash
            }
            // The repository is written only when a zone was passed, so a time-only call leaves
            // the stored zone unchanged.
            if (bChangeTimeZone)
            {
                newSettings.System.TimeZone = newTimezone;
                await _configRepository.SetSettingsAsync(newSettings);

                Logger.Log(LogModule.DEBUG, Logger.Level.Info, "SetTimeTimezoneLx4 DB Timezone has been set to " + newTimezone);
                return 0;
            }
            return -2;//set time only
        }
        catch (Exception ex)
        {
            Logger.Log(LogModule.DEBUG, Logger.Level.Info, "SetTimeTimezoneLx4 error: " + ex.Message);
            return 4;
        }
    }
}
