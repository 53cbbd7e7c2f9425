/*
 * Declares the shared vocabulary of the notification code. It holds enums for event ids and event
 * types, delivery, hourly and leak-test record states, sort and filter options, class identities
 * and manifold types, plus two static classes of constants. Several values are derived from
 * others: eSldTestResult comes from eEventDataStatus, ProfileTankDiagnostics.ELeakTestType from
 * eLeakTestType, and ProcessStatus from AtgConstant tank states. Wherever a member has no explicit
 * value, it takes the previous value plus one, so reordering or inserting members changes the
 * number of every later member.
 */
using System;
using System.Net.Sockets;

namespace Valdelio.AtgNotification
{
    /// <summary>
    /// Members take the implicit values 0 to 3, so default(NotificationDispatchType) is None.
    /// </summary>
    public enum NotificationDispatchType
    {
        None,
        Post,
        Send,
        Response
    }
    
    /// <summary>
    /// Values 0 to 2 are written out, so reordering these lines would not change their numbers.
    /// </summary>
    public enum eAutoLeakTestType
    {
        AUTO_LEAK_TEST_NONE = 0,
        AUTO_LEAK_TEST_STATIC = 1,
        AUTO_LEAK_TEST_SLD = 2
    }

    /// <summary>
    /// class identity enum
    /// </summary>
    public enum eClassIdentity
    {
        /// <summary>
        /// Numbering is implicit, from NO_OWNER = 0 up to CLASS_SALE_HOSE_2_FACTORY = 89. Appending
        /// a member after the last one keeps every existing value, while inserting one shifts all
        /// members that follow.
        /// </summary>
        NO_OWNER,
        CLASS_ITEM_VECTOR,
        CLASS_DALLAS_FACTORY,
        CLASS_OUTPUT_FACTORY,
        CLASS_OUTPUT_SERIAL_NUMBER,
        CLASS_REAL_TIME_CLOCK,
        CLASS_PHYSICAL_DOVNET_TANK,
        CLASS_PHYSICAL_DOVNET_SENSOR,
        CLASS_TANK,
        CLASS_TANK_CORRECTION_TABLE_DATA,
        CLASS_TANK_DEFINED_TABLE_DATA,
        CLASS_TANK_FACTORY,
        CLASS_TANK_MANAGER,
        CLASS_SECURE_ACCESS,
        CLASS_VEEDER_ROOT_MANAGER,
        CLASS_EVENT_BUFFER,
        CLASS_EVENT_DETECTOR,
        CLASS_EVENT_ADVANCED_DETECTOR,
        CLASS_EVENT_COMPOSED_DETECTOR,
        CLASS_EVENT_FACTORY,
        CLASS_CONTROLLER,
        CLASS_EEPROM,
        CLASS_BARRIER,
        CLASS_SWITCH,
        CLASS_PRINTER,
        CLASS_LOGICAL_INPUT_FACTORY,
        CLASS_LOGICAL_INPUT_DATA,
        CLASS_LOGICAL_OUTPUT_FACTORY,
        CLASS_LOGICAL_OUTPUT_DATA,
        CLASS_LOGICAL_OUTPUT,
        CLASS_LOGICAL_INPUT,
        CLASS_PHYSICAL_OUTPUT,
        CLASS_PHYSICAL_INPUT,
        CLASS_INTERNAL_OUTPUT,
        CLASS_ONE_WIRE_OUTPUT,
        CLASS_ONE_WIRE_INPUT,
        CLASS_CONTRACTOR_FACTORY,
        CLASS_EVENT_CONTRACTOR,
        CLASS_DEVICE_ACTION,
        CLASS_REPORT_ACTION,
        CLASS_DEVICE_REPORT_ACTION,
        CLASS_BUFFER_REPORT_ACTION,
        CLASS_EVENT_REPORT_ACTION,
        CLASS_SERIAL_PORT,
        CLASS_SERIAL_PORT_ASSIGNMENT,
        CLASS_REMOTE_MANAGER,
        CLASS_REMOTE_PROBE,
        CLASS_SILENCE_TRACER,
        CLASS_TLT_RUN_STATUS,
        CLASS_SENSOR_FACTORY,
        CLASS_SENSOR,
        CLASS_PUMP,
        CLASS_SITE,
        CLASS_SCHEDULED_JOB_DATA,
        CLASS_SCHEDULED_JOB_FACTORY,
        CLASS_POS_MANAGER,
        CLASS_REPORT_HEADER,
        CLASS_SIMPLE_SCHEDULER,
        CLASS_DEVICE_ACTION_STORAGE,
        CLASS_PRODUCT_LABELS,
        CLASS_TANK_GROUP,
        CLASS_SITE_CONNECT_NATIVE_DATA,
        CLASS_FAX_RECIPIENT,
        CLASS_FAX_RECIPIENT_GROUP,
        CLASS_FAX_REPORT_ACTION,
        CLASS_FAX_DEVICE_REPORT_ACTION,
        CLASS_FAX_BUFFER_REPORT_ACTION,
        CLASS_FAX_EVENT_REPORT_ACTION,
        CLASS_PROBE_CORRECTIONS,
        CLASS_SENSOR_LABELS,
        CLASS_SALE_HOSE_FACTORY,
        CLASS_SALE_HOSE,
        CLASS_SALE_TANK_FACTORY,
        CLASS_SALE_TANK,
        CLASS_NOZZLE,
        CLASS_TCP_PORT,
        CLASS_PNET_BARRIER,
        CLASS_PHYSICAL_PNET_TANK,
        CLASS_PHYSICAL_PNET_SENSOR,
        CLASS_PHYSICAL_PNET_LIM_CHANNEL,
        CLASS_LINE_FACTORY,
        CLASS_LINE,
        CLASS_PRESSURE_SENSOR,
        CLASS_LINE_SHUTDOWN_FACTORY,
        CLASS_LINE_SHUTDOWN,
        CLASS_PHYSICAL_MODBUS_TANK,
        CLASS_SLD_TANK,
        CLASS_SLD_TANK_FACTORY,
        CLASS_SLD_MANAGER,
        CLASS_SALE_HOSE_2_FACTORY,
    }

    /// <summary>
    /// Delivery Record Type
    /// </summary>
    public enum eDeliveryRecordType
    {
        /// <summary>
        /// These numbers do not line up with eDeliveryStatus: DVR_STABLE is 5 while DVS_STABLE is
        /// 3. Casting a number from one enum to the other therefore lands on a different member.
        /// </summary>
        DVR_NONE = 0,
        DVR_START = 1,
        DVR_START_OVERWRITTEN = 2,
        DVR_UNSTABLE = 3,
        DVR_UNSTABLE_OVERWRITTEN = 4,
        DVR_STABLE = 5
    }

    /// <summary>
    /// Delivery Status
    /// </summary>
    public enum eDeliveryStatus
    {
        DVS_NONE = 0,
        DVS_START = 1,
        DVS_UNSTABLE = 2,
        DVS_STABLE = 3,
        DVS_STABLE_TOO_SMALL = 4
    }

    /// <summary>
    /// Event data status
    /// </summary>
    public enum eEventDataStatus
    {
        /// <summary>
        /// EVS_NONE = 0 is also the source of eSldTestResult.TEST_RESULT_UNDEFINED, so renumbering
        /// it changes that enum too.
        /// </summary>
        EVS_NONE = 0,
        EVS_START = 1,
        EVS_END = 2
    }

    /// <summary>
    /// filter type enum
    /// </summary>
    public enum eEventFilterType
    {
        EFILTER_NONE = 0,
        EFILTER_DEVICE = 1,
        EFILTER_DEVICE_INFO = 2,
        EFILTER_INFO = 3
    }

    public enum eEventId
    {
        EID_NONE,
        EID_POWER_FAILURE,
        EID_PROBE_FAILURE,
        /// <summary>
        /// Implicit numbering resumes after each explicit value. EID_SENSOR_FAILURE = 2 gives
        /// EID_PRINTER_FAILURE 3 and EID_PROBE_DISABLED 5. EID_DELIVERY = 8 leaves 6 and 7 unnamed,
        /// and EID_SALE is 9.
        /// </summary>
        EID_SENSOR_FAILURE = 2,
        EID_PRINTER_FAILURE,
        EID_PROBE_READ_ERROR,
        EID_PROBE_DISABLED,
        EID_DELIVERY = 8,
        EID_SALE,
        EID_SUDDEN_LOSS,
        EID_TIMED_LEAK_TEST,
        EID_FAILED_LEAK_TEST,
        EID_PASSED_LEAK_TEST,
        EID_ABORTED_LEAK_TEST,
        EID_NO_LEAK_TEST,
        EID_HIGH_PRODUCT,
        EID_HIGH_HIGH_PRODUCT,
        EID_LOW_PRODUCT,
        EID_LOW_LOW_PRODUCT,
        EID_HIGH_WATER,
        EID_HIGH_HIGH_WATER,
        EID_BAD_TEMPERATURE,
        EID_HIGH_TEMPERATURE,
        EID_LOW_TEMPERATURE,
        EID_TEST_EV3,
        EID_AEF_SEPARATION,
        EID_NO_LEAK_TEST_01,
        EID_MANIFOLD_BROKEN,
        /// <summary>
        /// EID_LARGE_LEAK = 30 leaves 29 unnamed after EID_MANIFOLD_BROKEN = 28. The block then
        /// counts up to EID_LOW_PRESSURE = 41.
        /// </summary>
        EID_LARGE_LEAK = 30,
        EID_AR_TEST_VEND,
        EID_AR_LOSSES_WARNING,
        EID_AR_LOSSES_ALARM,
        EID_AR_UNACCOUNTED_LOSSES,
        EID_AR_POS_COMM_BREAK,
        EID_AR_HOSE_MAP_ERROR,
        EID_TEST_EV1,
        EID_TEST_EV2,
        EID_STP_FAILURE,
        EID_STP_ERROR,
        EID_LOW_PRESSURE,
        /// <summary>
        /// Sensor and input ids start again at 64 and run to EID_NO_LEAK_TEST_30 = 86. EID_USER is
        /// fixed at 128 independently of them.
        /// </summary>
        EID_HIGH_SENSOR_LEVEL = 64,
        EID_LOW_SENSOR_LEVEL,
        EID_MID1_SENSOR_LEVEL,
        EID_MID2_SENSOR_LEVEL,
        EID_SENSOR_HIGH_PRODUCT,
        EID_SENSOR_HIGH_WATER,
        EID_SENSOR_OPEN,
        EID_SENSOR_SHORT,
        EID_HIGH_MULTI_SENSOR_LEVEL,
        EID_LOW_MULTI_SENSOR_LEVEL,
        EID_MID1_MULTI_SENSOR_LEVEL,
        EID_MID2_MULTI_SENSOR_LEVEL,
        EID_SENSOR_GENERIC,
        EID_SENSOR_GENERIC_WARNING,
        EID_SENSOR_HYDROCARBON,
        EID_SENSOR_LIQUID_WARNING,
        EID_INPUT_CLOSED,
        EID_INPUT_OPEN,
        EID_SENSOR_HIGH_LIQUID,
        EID_SENSOR_LOW_LIQUID,
        EID_DENSITY_RANGE_ALARM,
        EID_BATTERY_LOW,
        EID_NO_LEAK_TEST_30,
        EID_USER = 128
    }


    /// <summary>
    /// sort parameter enum
    /// </summary>
    public enum eEventSortParameter
    {
        ESORT_UNSORTED = 0,
        ESORT_TIME = 1,
        ESORT_DEVICE_TIME = 2,
        ESORT_DEVICE_INFO = 3,
        ESORT_INFO_TIME = 4,
        ESORT_INFO_DEVICE = 5,
        ESORT_ONE_DEVICE = 6,
        ESORT_NOT_REMOVE = 7
    }


    /// <summary>
    /// event state enum
    /// </summary>
    public enum eEventState
    {
        EVENT_INACTIVE = 0,
        EVENT_INDUCED = 1,
        EVENT_REDUCED = 2,
        EVENT_ACTIVE = 3
    }


    /// <summary>
    /// event type enum
    /// </summary>
    public enum eEventType
    {
        EVENT_TYPE_NONE = 0,
        EVENT_TYPE_DELIVERY = 1,
        EVENT_TYPE_ALARM = 2,
        EVENT_TYPE_TLT = 3,
        EVENT_TYPE_INVENTORY = 4,
        EVENT_TYPE_PERIODIC_REPORT = 5,
        EVENT_TYPE_HOURLY_REPORT = 6,
        EVENT_TYPE_TSHIFT_REPORT = 7,
        EVENT_TYPE_LLD_TEST_REPORT = 8,
        EVENT_TYPE_SLD_TEST_REPORT = 9,
        EVENT_TYPE_SLD_TEST_DAILY_REPORT = 10,

        // the names Notification.Create reads the record types by
        Delivery = EVENT_TYPE_DELIVERY,
        /// <summary>
        /// Each alias has the same number as its EVENT_TYPE_ member, so both names compare equal
        /// and parse to one value. Enum.ToString on such a value may return either name.
        /// EVENT_TYPE_INVENTORY and EVENT_TYPE_TSHIFT_REPORT have no alias.
        /// </summary>
        Alarm = EVENT_TYPE_ALARM,
        TankLeakTest = EVENT_TYPE_TLT,
        PeriodicReconciliation = EVENT_TYPE_PERIODIC_REPORT,
        HourlyReconciliation = EVENT_TYPE_HOURLY_REPORT,
        LldTest = EVENT_TYPE_LLD_TEST_REPORT,
        SldTest = EVENT_TYPE_SLD_TEST_REPORT,
        SldTestDiagnostic = EVENT_TYPE_SLD_TEST_DAILY_REPORT
    }

    /// <summary>
    /// Hourly Record Type
    /// </summary>
    public enum eHourlyRecordType
    {
        /// <summary>
        /// HREC_NONE = 0 is the value a new, unassigned eHourlyRecordType field holds.
        /// </summary>
        HREC_NONE = 0,
        HREC_HOURLY = 1
    }


    /// <summary>
    /// leak test type enum
    /// </summary>
    public enum eLeakTestType
    {
        /// <summary>
        /// Values are explicit and not contiguous: tank tests use 0 to 2 and line tests 10 to 12.
        /// LT_TEST_UNKNOWN is 0xFFFF (65535), which fits the int underlying type.
        /// </summary>
        LT_TEST_TANK_TIMED_AUTO = 0,
        LT_TEST_TANK_TIMED_MANUAL = 1,
        LT_TEST_TANK_TIMED_VOLUMETRIC = 2,
        LT_TEST_LINE_30GPH = 10,
        LT_TEST_LINE_02GPH = 11,
        LT_TEST_LINE_01GPH = 12,
        LT_TEST_UNKNOWN = 0xFFFF
    }


    /// <summary>
    /// LLD shutdown types
    /// </summary>
    public enum eLldShutdownAction
    {
        LLD_SHUTDOWN_A_OFF = 0,
        LLD_SHUTDOWN_A_ON = 1,
        LLD_SHUTDOWN_A_ALWAYS = 2
    }


    /// <summary>
    /// lld test leak result enum
    /// </summary>
    public enum eLldTestLeakResult
    {
        /// <summary>
        /// LLDTR_TEST_UNKNOWN = 0 is the default, so an unassigned result reads as unknown rather
        /// than as passed or failed.
        /// </summary>
        LLDTR_TEST_UNKNOWN = 0,
        LLDTR_IN_PROGRESS = 1,
        LLDTR_TEST_PASSED = 2,
        LLDTR_LEAK_INDICATED = 3,
        LLDTR_ABORTED = 4
    }

    /// <summary>
    /// offline (inventory restore) process state, as OfflineModel.ProcessState: 0 idle, 1 in progress, 2 completed
    /// </summary>
    public enum eOfflineProcessStatus
    {
        OFFLINE_PROCESS_IDLE = 0,
        OFFLINE_PROCESS_RUNNING = 1,
        OFFLINE_PROCESS_TERMINATED = 2
    }

    /// <summary>
    /// SLD test result state: undefined while the test status holds no result yet (EVS_NONE)
    /// </summary>
    public enum eSldTestResult
    {
        /// <summary>
        /// The cast makes this member equal to 0 and ties it to eEventDataStatus.EVS_NONE, so it
        /// follows any renumbering there.
        /// </summary>
        TEST_RESULT_UNDEFINED = (int)eEventDataStatus.EVS_NONE
    }

    /// <summary>
    /// tank process bits of sTankLogicalData.Status (tank states of AtgConstant)
    /// </summary>
    public static class ProcessStatus
    {
        /// <summary>
        /// Both fields are const, so their AtgConstant values are copied into calling code at
        /// compile time. After those constants change, code using these fields must be rebuilt to
        /// see the new values.
        /// </summary>
        public const uint ProcessStatusAvailable = AtgConstant.TANK_S_DOWN;
        public const uint ProcessStatusLeakCheckRunning = AtgConstant.TANK_S_TLT;
    }

    /// <summary>
    /// tank leak test types of the run-leak-test request
    /// </summary>
    public static class ProfileTankDiagnostics
    {
        public enum ELeakTestType
        {
            /// <summary>
            /// ST_LT is 0 and MT_LT is 1, the same numbers as the timed-auto and timed-manual
            /// eLeakTestType members. A cast between the two enums therefore keeps the meaning.
            /// </summary>
            ST_LT = (int)eLeakTestType.LT_TEST_TANK_TIMED_AUTO,
            MT_LT = (int)eLeakTestType.LT_TEST_TANK_TIMED_MANUAL
        }
    }

    /// <summary>
    /// manifold type enum
    /// </summary>
    public enum eManifoldType
    {
        /// <summary>
        /// Implicit values run from MFLD_NOGROUP = 0 to MFLD_GATED_VALVES = 4, so the default value
        /// is MFLD_NOGROUP.
        /// </summary>
        MFLD_NOGROUP,
        MFLD_SIPHON,
        MFLD_BALANCE_PIPE,
        MFLD_SUCTION_VALVES,
        MFLD_GATED_VALVES
    }
}
