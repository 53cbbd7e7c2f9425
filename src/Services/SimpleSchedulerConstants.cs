namespace Valdelio.Services
{
    /// <summary>
    /// Values stored in the ScheduledActions columns (Occurrence, ActionType, ReportType,
    /// MisfireInstruction, Repetition) and read by the simple scheduler.
    /// </summary>
    public static class SimpleSchedulerConstants
    {
        // ExecutedOn of 0 (never run) read back as local time
        public static readonly DateTime EventNotExecutedValue = DateTimeOffset.FromUnixTimeSeconds(0).LocalDateTime;

        public enum eOccurrenceType
        {
            EONCE,
            ESPECIFIC_WEEK_DAYS,
            ESPECIFIC_MONTH_DAY,
            EEVERY_X_DAYS,
            EEVERY_YEAR
        }

        public enum eActionType
        {
            EINVENTORY_REPORT,
            ESENSOR_STATUS_REPORT,
            ECOMPLIANCE_REPORT,
            ELEAK_TEST_STATUS_REPORT
        }

        public enum eComplianceReportType
        {
            ETANK_COMPLIANCE,
            ESENSOR_COMPLIANCE,
            ELINE_COMPLIANCE,
            ESITE_COMPLIANCE
        }

        public enum eLeakTestReportType
        {
            ESTATIC_TANK_LEAK_TEST,
            ECSLD_TANK_LEAK_TEST,
            ELINE_LEAK_TEST,
            E_SITE_LEAK_TEST
        }

        // the same values as the spooler methods (Report.MethodEmail, Report.MethodPrint)
        public enum eNotificationMethod
        {
            EPC_EMAIL = (int)Reports.Report.MethodEmail,
            E_PRINT = (int)Reports.Report.MethodPrint
        }

        public enum eMisfireInstructionType
        {
            EIGNORE,
            EEXECUTE_ONCE,
            EEXECUTE_AS_MANY_AS_SKIPPED
        }

        // Repetition of ESPECIFIC_WEEK_DAYS is a mask of these days
        [Flags]
        public enum eWeekDay
        {
            ESUNDAY = 1 << 0,
            EMONDAY = 1 << 1,
            ETUESDAY = 1 << 2,
            EWEDNESDAY = 1 << 3,
            ETHURSDAY = 1 << 4,
            EFRIDAY = 1 << 5,
            ESATURDAY = 1 << 6
        }
    }
}
