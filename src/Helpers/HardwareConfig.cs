/*
 * Keeps process-wide hardware flags and the model type, and derives tank limits from them.
 * Initialize must run first: it stores the configuration that GetOsVersion reads later, sets the
 * configured hardware type, chooses LxType through SetLxType(-1) and logs the result. SetLxType
 * picks LxType from IsLxu or a Maglink type code. MaxLxTanks and MaxLxSldTanks recompute their
 * values on every read from the current flags and LxType, so later changes to those flags show up
 * immediately.
 */
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Extensions.Configuration;

namespace Valdelio.Helpers
{
    public static class HardwareConfig
	{
        public static LxType LxType { get; set; } = LxType.LXTYPE_UNKNOWN;
        public static LxHwType ConfigLxType { get; private set; } = LxHwType.LXTYPE_UNKNOWN;
        public static bool IsLxu { get; private set; } = false;
        public static bool IsPB1 { get; set; } = false;
        public static bool IsPB2 { get; set; } = false;
        public static bool IsR4 { get; set; } = false;
        public static bool IsPNetEth { get; set; } = false;
        private static long _maxLxTanks = 16;
        private static long _maxLxSldTanks = 0;
        /// <summary>
        /// Checks run in priority order: LXU with both PB1 and PB2 gives 48, LXU alone gives 32,
        /// LXPLUS gives 12, and anything else gives 16. For example, IsLxu and IsPB1 true with
        /// IsPB2 false gives 32.
        /// </summary>
        public static long MaxLxTanks
        {
            get
            {
                if (IsLxu == true && IsPB1 == true && IsPB2 == true)
                {
                    _maxLxTanks = 48;
                }
                else if (IsLxu == true)
                {
                    _maxLxTanks = 32;
                }
                else if (LxType == LxType.LXTYPE_LXPLUS)
                {
                    _maxLxTanks = 12;
                }
                else
                {
                    _maxLxTanks = 16;
                }
                return _maxLxTanks;
            }
        }

        /// <summary>
        /// Uses the same priority order as MaxLxTanks, giving 48, 32, 6 or 0, so a plain LX4 has no
        /// slots here.
        /// </summary>
        public static long MaxLxSldTanks
        {
            get
            {
                if (IsLxu == true && IsPB1 == true && IsPB2 == true)
                {
                    _maxLxSldTanks = 48;
                }
                else if (IsLxu == true)
                {
                    _maxLxSldTanks = 32;
                }
                else if (LxType == LxType.LXTYPE_LXPLUS)
                {
                    _maxLxSldTanks = 6;
                }
                else
                {
                    _maxLxSldTanks = 0;
                }
                return _maxLxSldTanks;
            }
        }

        private static IConfiguration _config = default!;
        public static void Initialize(IConfiguration config)
        {
            _config = config;
            var processArchitecture = RuntimeInformation.ProcessArchitecture;

            ConfigLxType = LxHwType.LXTYPE_LX4_PLUS;

            LxType = LxType.LXTYPE_LX4;
            // -1 means no Maglink type is known. Unless IsLxu is set this selects LX4, and the
            // feature log line is skipped.
            SetLxType(-1);

            Logger.Log((uint)Tracing.TRACE.API, Logger.Level.Info, string.Format("Hardware configuration: {0} {1} {2}", 
                GetReadableLxConfigType(), IsLxu, processArchitecture) );
        }

        /// <summary>
        /// IsLxu takes precedence. Otherwise MaglinkType 2 selects LXPLUS and every other value
        /// selects LX4. Only non-negative codes are logged.
        /// </summary>
        public static void SetLxType(long MaglinkType = -1)
        {
            if (IsLxu == true)
            {
                _maxLxTanks = 32;
                _maxLxSldTanks = 32;
                LxType = LxType.LXTYPE_LXU;
            }
            else if (MaglinkType == 2)
            {
                _maxLxTanks = 12;
                _maxLxSldTanks = 6;
                LxType = LxType.LXTYPE_LXPLUS;
            }
            else
            {
                _maxLxTanks = 16;
                _maxLxSldTanks = 0;
                LxType = LxType.LXTYPE_LX4;
            }
            if (MaglinkType >= 0)
            {
                Logger.Log((uint)Tracing.TRACE.API, Logger.Level.Info, string.Format("Feature configuration: {0} max tnk: {1} sld: {2}",
                    GetReadableLxType(), MaxLxTanks, MaxLxSldTanks));
            }
        }

        public static string GetOsVersion()
        {
            // Reads the path from configuration, so it depends on Initialize having stored
            // _config.
            string filePath = new(_config["DirectoryStrings:OsVersionFilePath"]);
            string versionString = "";
            try
            {
                using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                using (var sr = new StreamReader(fs))
                {
                    // Only the first line is returned. On a read error the method logs and returns
                    // an empty string.
                    versionString = sr.ReadLine();
                }
            }
            catch (System.Exception exc)
            {
                Logger.Log((uint)Tracing.TRACE.API, Logger.Level.Info, "Error reading version: " + exc.Message);
            }
            return versionString;
        }

        /// <summary>
        /// Turns LxType into a short label for the log messages.
        /// </summary>
        private static string GetReadableLxType()
        {
            return LxType switch
            {
                LxType.LXTYPE_LX4 => "LX4",
                LxType.LXTYPE_LXU => "LXU",
                LxType.LXTYPE_LXPLUS => "LXPlus",
                _ => "Unknown",
            };
        }

        private static string GetReadableLxConfigType()
        {
            return ConfigLxType switch
            {
                LxHwType.LXTYPE_LX4_PLUS => "LX4Plus",
                LxHwType.LXTYPE_LXU => "LXU",
                LxHwType.LXTYPE_LX4v2 => "LX4v2",
                LxHwType.LXTYPE_LXUv2 => "LXUv2",
                _ => "Unknown",
            };
        }
    }
}
