/*
 * Console logging with a separate verbosity level for each numbered module. Initialize reads the
 * base level from configuration, gives every module id that level, then applies per-module
 * overrides from a level file. Initialize must run before ModuleLevel or Log, because the level
 * array is only allocated there. Log prints a line only when its level is at or below the module's
 * level, and it rereads the level file once whenever NewLogLevel has been set. The nested and
 * top-level static classes only give other names to the same module ids.
 */
using Microsoft.Extensions.Configuration;

public static class Logger
{
    /// <summary>
    /// Lower values are less verbose: Error is 0, Info 2, Debug 3 and Debug6 9. A message passes
    /// when its level is numerically at or below the module's level.
    /// </summary>
    public enum Level
    {
        Error,
        Warning,
        Info,
        Debug,
        Debug1,
        Debug2,
        Debug3,
        Debug4,
        Debug5,
        Debug6,
        /// <summary>
        /// These three names share Debug6's value of 9, so they filter and print exactly as Debug6
        /// does.
        /// </summary>
        Debug8 = Debug6,
        Debug9 = Debug6,
        Trace = Debug6
    }

    /// <summary>
    /// Base level from configuration; modules marked 'x' in the level file fall back to it.
    /// </summary>
    public static Level MinimumLevel { get; private set; } = Level.Info;
    public static string LogLevelFile { get;} = "DebugLevel.txt";
    public static string SoftVersion { get; private set; } = "";

    private static bool newLogLevel = false;
    /// <summary>
    /// Set to true from outside to make the next Log call with a valid module id reread the level
    /// file.
    /// </summary>
    public static bool NewLogLevel { get; set; } = newLogLevel;

    /// <summary>
    /// Module ids index ModulesLevels, so they must stay consecutive from zero and below
    /// MidEndMarker.
    /// </summary>
    public const uint MIdUnknown = 0x00;
    public const uint MIdLogger = 0x01;
    public const uint MIdStartup = 0x02;
    public const uint MIdActionMng = 0x03;
    public const uint MIdAtgClient = 0x04;
    public const uint MIdAtgTask = 0x05;
    public const uint MIdEventBuffMng = 0x06;
    public const uint MIdLineMng = 0x07;
    public const uint MIdSensorMng = 0x08;
    public const uint MIdTankMng = 0x09;
    public const uint MIdNotifMap = 0x0A;
    public const uint MIdCtrls = 0x0B;
    public const uint MIdGuiCtrls = 0x0C;
    public const uint MIdDataRet = 0x0D;
    public const uint MIdFairb = 0x0E;
    public const uint MIdFtpCli = 0x0F;
    public const uint MIdHelpers = 0x10;
    public const uint MIdPoses = 0x11;
    public const uint MIdReports = 0x12;
    public const uint MIdAtgServ = 0x13;
    public const uint MIdDataRetServ = 0x14;
    public const uint MIdFairbServ = 0x15;
    public const uint MIdReportServ = 0x16;
    public const uint MIdSSchedServ = 0x17;
    public const uint MIdUserServ = 0x18;
    public const uint MIdAnywhereServ = 0x19;

    /// <summary>
    /// One past the last module id. It sizes ModulesLevels at 26 entries, and CheckModuleId rejects
    /// any id at or above it.
    /// </summary>
    public const uint MidEndMarker = 0x1A;

    // Other name forms the callers use for the modules above
    public static class Task { public const uint AtgService = MIdAtgServ, DataRetention = MIdDataRetServ, AnywhereService = MIdAnywhereServ, EltanoService = MIdFairbServ; }
    public static class Target { public const uint Report = MIdReportServ; }
    public static class Source { public const uint SchedulerSrv = MIdSSchedServ; }
    public static class Subsystems { public const uint Cloud = MIdFairb; }
    public static class Flag { public const uint Model = MIdEventBuffMng; }
    public static class Channel { public const uint ATG = MIdCtrls, MAIN = MIdTankMng; }
    public static class WriteTo { public const uint Screen_AtgConfig = MIdTankMng; }
    public static class Entity { public const uint API = MIdGuiCtrls; }
    public static class Component { public const uint Webui = MIdCtrls; }
    public static class Facility { public const uint Database = MIdCtrls; }
    public static class Src { public const uint LxController = MIdCtrls; }
    public static class DebugMask { public const uint API = MIdCtrls; }
    public static class LogId { public const uint GENERAL = MIdGuiCtrls; }

    private static Level[]? ModulesLevels;

    private const string logLevelFile = "DebugLevel.txt";
    /// <summary>
    /// Lines of the level file are ignored until one contains this tag, in any letter case.
    /// </summary>
    private const string dnTag = "DOTNET:";

    public static IConfiguration? _config;

    public static void Initialize(IConfiguration config)
    {
        _config = config;
        var _logConfig = _config["Logging:LogLevel:AppMinimumLevel"];
        SoftVersion = _config["Versions:SoftwareVersion"];
        MinimumLevel = Level.Info;

        // Only the exact strings Debug, Warning and Error change the level. A missing key, 'Info'
        // or any other value leaves Info.
        if (_config["Logging:LogLevel:AppMinimumLevel"] == "Debug")
            MinimumLevel = Level.Debug;
        if (_config["Logging:LogLevel:AppMinimumLevel"] == "Warning")
            MinimumLevel = Level.Warning;
        if (_config["Logging:LogLevel:AppMinimumLevel"] == "Error")
            MinimumLevel = Level.Error;


        // Every module starts at the base level before the file overrides are applied, so a module
        // with no line in the file keeps MinimumLevel.
        ModulesLevels = new Level[MidEndMarker];
        Array.Fill(ModulesLevels, MinimumLevel);

        Console.WriteLine($"[0x{MIdLogger:X2}:I] Logger minimum level (Logging:LogLevel:AppMinimumLevel): {_logConfig}->{MinimumLevel}  " +
            $"|{DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")}|");

        GetDebugLevel();
    }

    /// <summary>
    /// Returns false for ids at or above MidEndMarker (26), after writing a red error line and
    /// restoring the previous console color.
    /// </summary>
    private static bool CheckModuleId(uint moduleId)
    {
        if (moduleId >= MidEndMarker)
        {
            string log_tstamp = DateTime.Now.ToString("dd/MM HH:mm:ss.fff");
            ConsoleColor lc = Console.ForegroundColor;
            Console.ForegroundColor = ConsoleColor.Red;
            Console.WriteLine($"[0x{MIdLogger:X2}:E]  Wrong Module ID in Log() |{log_tstamp}|");
            Console.ForegroundColor = lc;
            return false;
        }
        return true;
    }

    /// <summary>
    /// An out-of-range id yields Error, the least verbose level, after CheckModuleId has written
    /// its error line.
    /// </summary>
    public static Level ModuleLevel(uint moduleId)
    {
        if (!CheckModuleId(moduleId))
        {
            return Level.Error;
        }

        return ModulesLevels![moduleId];
    }
    public static void Log(uint moduleId, string message) => Log(moduleId, Level.Info, message);

    /// <summary>
    /// Arguments are joined by single spaces, with nulls shown as 'null'. For example,
    /// Log(MIdCtrls, Level.Warning, "a", 5, null) prints "[0x0B:W] a 5 null |dd/MM HH:mm:ss.fff|"
    /// in yellow when module 0x0B is set to Warning or a more verbose level.
    /// </summary>
    public static void Log(uint channel, Level level, params object[] args)
    {
        // An invalid id returns here, so it neither prints nor triggers a pending level-file
        // reload.
        if (!CheckModuleId(channel))
        {
            return;
        }
        if (level <= ModulesLevels![channel])
        {
            string log_tstamp = DateTime.Now.ToString("dd/MM HH:mm:ss.fff");

            string msg = $"0x{channel:X2}";

            string result = string.Join(" ", Array.ConvertAll(args, arg => arg?.ToString() ?? "null"));

            ConsoleColor c = Console.ForegroundColor;
            // Info, Warning and Error each get their own color and tag letter. All debug levels
            // share the D tag and keep the current console color.
            switch (level)
            {
                case Level.Info:
                    Console.ForegroundColor = ConsoleColor.Cyan;
                    Console.WriteLine("[" + msg + ":" + "I] " + result + " |" + log_tstamp + "|");
                    Console.ForegroundColor = c;
                    break;
                case Level.Warning:
                    Console.ForegroundColor = ConsoleColor.Yellow;
                    Console.WriteLine("[" + msg + ":" + "W] " + result + " |" + log_tstamp + "|");
                    Console.ForegroundColor = c;
                    break;
                case Level.Error:
                    Console.ForegroundColor = ConsoleColor.Red;
                    Console.WriteLine("[" + msg + ":" + "E] " + result + " |" + log_tstamp + "|");
                    Console.ForegroundColor = c;
                    break;
                case Level.Debug:
                case Level.Debug1:
                case Level.Debug2:
                case Level.Debug3:
                case Level.Debug4:
                case Level.Debug5:
                case Level.Debug6:
                    Console.WriteLine("[" + msg + ":" + "D] " + result + " |" + log_tstamp + "|");
                    break;
            }
        }
        // This is checked whether or not the message was printed, so any call with a valid id
        // picks up a requested reload. The flag is cleared before reading.
        if (NewLogLevel)
        {
            NewLogLevel = false;
            GetDebugLevel();
        }
    }

    /// <summary>
    /// Reads levels from BaseDirectory + "atg/DebugLevel.txt". No separator is inserted, so a base
    /// of "/data/" gives "/data/atg/DebugLevel.txt". After the DOTNET: tag line, each non-empty
    /// line sets the next module id in turn, starting at 0: a leading digit d sets level d, and a
    /// leading 'x' restores MinimumLevel. For example, the lines "3", "x", "0" set module 0 to
    /// Debug, module 1 to the base level and module 2 to Error.
    /// </summary>
    private static void GetDebugLevel()
    {
        string fname;

        var directoryStrings = _config["DirectoryStrings:BaseDirectory"];
        fname = new string(directoryStrings) + "atg/";
        fname += logLevelFile;

        // A missing file leaves the current levels unchanged.
        if (!Valdelio.Helpers.FileManagement.CheckFile(fname))
        {
            Console.WriteLine($"[0x{MIdLogger:X2}:I] File {logLevelFile} not found");
            return;
        }

        // Blocks on the asynchronous read. A null stream also leaves the levels unchanged.
        MemoryStream? mstream = Valdelio.Helpers.FileManagement.GetFileMemoryStream(fname).Result;
        if (mstream == null)
        {
            return;
        }

        mstream.Position = 0;

        using (StreamReader reader = new StreamReader(mstream))
        {
            string? line;
            int lineNr = 0;
            int modId = 0;
            bool dnflag = false;
            while ((line = reader.ReadLine()) != null)
            {
                lineNr += 1;
                if (dnflag)
                {
                    if (modId < MidEndMarker)
                    {
                        // Empty lines do not consume a module id; the same holds for lines after
                        // the 26th module, which are ignored.
                        if (line.Length == 0)
                        {
                            continue;
                        }

                        // Any other leading character is reported and skipped without consuming a
                        // module id, so the next valid line takes this id.
                        if ((line[0] < '0' || line[0] > '9') && (line[0] != 'x'))
                        {
                            string log_tstamp = DateTime.Now.ToString("dd/MM HH:mm:ss.fff");
                            Console.WriteLine($"[0x{MIdLogger:X2}:W] GetDebugLevel() unxepected character {line[0]} in line {lineNr} " +
                                 $"|{log_tstamp}|");
                            continue;
                        }

                        // Only the first character counts, so "35" sets level 3. The single digits
                        // 0 to 9 cover Error through Debug6.
                        if (line[0] != 'x')
                        {
                            string chr = line.Substring(0, 1);
                            int lvl = int.Parse(chr);
                            if (ModulesLevels![modId] != (Level)lvl)
                            {
                                string log_tstamp = DateTime.Now.ToString("dd/MM HH:mm:ss.fff");
                                Console.WriteLine($"[0x{MIdLogger:X2}:I] New specific debug level {lvl} ({(Level)lvl}) for module 0x{modId:X2} " +
                           $"|{log_tstamp}|");
                                ModulesLevels[modId] = (Level)lvl;
                            }
                        }
                        else
                        {
                            if (ModulesLevels![modId] != MinimumLevel)
                            {
                                string log_tstamp = DateTime.Now.ToString("dd/MM HH:mm:ss.fff");
                               Console.WriteLine($"[0x{MIdLogger:X2}:I] Restore debug level {(int)MinimumLevel} ({MinimumLevel}) for module 0x{modId:X2} " +
                        $"|{log_tstamp}|");
                                ModulesLevels[modId] = MinimumLevel;
                            }
                        }
                        // Advances only after a digit or 'x' line has been applied.
                        modId += 1;
                    }
                }
                else
                {
                    // The tag line itself assigns no level; the lines after it start at module 0.
                    if ((line.Contains(dnTag, StringComparison.OrdinalIgnoreCase)))
                    {
                        dnflag = true;
                    }
                }
            }

            // Without the tag no module level changes, and the file is reported as being in the
            // old format.
            if (!dnflag)
            {
                string log_tstamp = DateTime.Now.ToString("dd/MM HH:mm:ss.fff");
                Console.WriteLine($"[0x{MIdLogger:X2}:I] {logLevelFile} is in old format, does not contain levels for .NET " +
                                 $"|{log_tstamp}|");
            }
        }


    }
}

/// <summary>
/// Further names for existing module ids, declared outside Logger.
/// </summary>
public static class LogModule { public const uint DEBUG = Logger.MIdHelpers, Data = Logger.MIdCtrls; }
public static class Tracing { public static class TRACE { public const uint API = Logger.MIdHelpers; } }
public static class Messages { public static class MessageType { public const uint MT_JOB = Logger.MIdTankMng; } }
public static class LogSource { public const uint Atg = Logger.MIdTankMng; }
public static class eLogSrc { public const uint SRC_SLD = Logger.MIdTankMng; }
public static class eLogDest { public const uint POS = Logger.MIdPoses; }
public static class LogReports { public const uint ReportTmo = Logger.MIdReports; }
public static class LoggerMsgs { public const uint GuiController = Logger.MIdGuiCtrls; }
public static class Init { public static class LoggerEventCode { public const uint ATG = Logger.MIdTankMng; } }

namespace Valdelio.Profiles
{
    public static class eLogModule { public const uint MODULE_ID_ALL = Logger.MIdAtgClient, MODULE_ID_ATG = Logger.MIdAtgTask, MODULE_ID_APP = Logger.MIdActionMng; }
}
