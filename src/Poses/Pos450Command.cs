/*
 * Holds command codes as three-character string constants, grouped as resets and tank threshold
 * settings, so callers share one spelling of each; the class keeps no state.
 */
namespace Valdelio.Poses
{
    #region Pos450Command

    public static class Pos450Command
	{
        public const string SYSTEM_RESET = "001";
        public const string REMOTE_ALARM_RESET = "003";

        /// <summary>
        /// Codes are not consecutive, so a code cannot be derived from a neighbour's.
        /// </summary>
        public const string TANK_THR_LOLOW_PR   = "621";
        public const string TANK_THR_HIGH_PR    = "622";
        public const string TANK_THR_HIHIGH_PR  = "623";
        public const string TANK_THR_HIHIGH_WT  = "624";
        public const string TANK_THR_SUDDEN_LOSS= "625";
        public const string TANK_THR_HIGH_WT    = "627";
        public const string TANK_THR_LOW_PR     = "629";
        public const string TANK_WT_OFFSET      = "648";
        // Service diagnostic report for all installed features
        public const string HRM_DIAGNOSTIC_REPORT = "A61";
    }

    #endregion

}
