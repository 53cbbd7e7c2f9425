/*
 * Numeric codes shared by the notification types, all declared const so each value is compiled
 * into the code that uses it. A change here needs every assembly that references it to be rebuilt.
 * The TANK_S_, LINE_S_ and FEATURE_ groups are single bits: combine them with | and test them with
 * &. The other groups are plain enumerated values compared with ==. They cover record and event
 * types, relay and device numbers, error codes, pump, hose, calibration, discovery and server
 * values, and autodiscovery letters.
 */
namespace Valdelio.AtgNotification;

public class AtgConstant
{
    /// <summary>
    /// Record type codes use a different numbering from the EVENT_TYPE values below. Delivery is 1
    /// in both, but alarm is 0x11 (17) here and 2 there, so a record type cannot be compared
    /// directly with an event type.
    /// </summary>
    public const uint EVENT_RECORD_TYPE_DELIVERY = 0x01;
    public const uint EVENT_RECORD_TYPE_ALARM = 0x11;
    public const uint EVENT_RECORD_TYPE_TLT = 0x22;
    public const uint EVENT_RECORD_TYPE_INVENTORY = 0x31;
    public const uint EVENT_RECORD_TYPE_HOURLY = 0x41;
    public const uint EVENT_RECORD_TYPE_PERIODIC = 0x51;
    public const uint EVENT_RECORD_TYPE_LLD_TEST = 0x61;
    public const uint EVENT_RECORD_TYPE_SLD_TEST = 0x71;
    public const uint EVENT_RECORD_TYPE_SLD_TEST_DAILY = 0x81;

    /// <summary>
    /// Event types run consecutively from 0, and EVENT_TYPE_NONE equals the zero an unassigned uint
    /// field already holds.
    /// </summary>
    public const uint EVENT_TYPE_NONE = 0;
    public const uint EVENT_TYPE_DELIVERY = 1;
    public const uint EVENT_TYPE_ALARM = 2;
    public const uint EVENT_TYPE_TLT = 3;
    public const uint EVENT_TYPE_INVENTORY = 4;
    public const uint EVENT_TYPE_PERIODIC_REPORT = 5;
    public const uint EVENT_TYPE_HOURLY_REPORT = 6;
    public const uint EVENT_TYPE_TSHIFT_REPORT = 7;
    public const uint EVENT_TYPE_LLD_TEST_REPORT = 8;
    public const uint EVENT_TYPE_SLD_TEST_REPORT = 9;
    public const uint EVENT_TYPE_SLD_TEST_DAILY_REPORT = 10;

    // Tank States
    public const uint TANK_S_DOWN = 0x0001;
    /// <summary>
    /// Each tank state is one bit, from 0x0001 to 0x1000, so several can share one uint. For
    /// example, DOWN | TLT gives 0x0021, and (state &amp; TANK_S_TLT) != 0 tests a single flag.
    /// </summary>
    public const uint TANK_S_NOT_VALID_DATA = 0x0002;
    public const uint TANK_S_DELIV = 0x0004;
    public const uint TANK_S_UNST_DELIVERY = 0x0008;
    public const uint TANK_S_BAD_THERMISTOR = 0x0010;
    public const uint TANK_S_TLT = 0x0020;
    public const uint TANK_S_NOT_QUIET = 0x0040;
    public const uint TANK_S_ALD_TLT_ALARM = 0x0080;
    public const uint TANK_S_PROBE_SLOW_POLL = 0x0100;
    public const uint TANK_S_AEF_SEPARATION = 0x0200;
    public const uint TANK_S_AEF_WATER = 0x0400;
    public const uint TANK_S_TLT_AUTO = 0x0800;
    public const uint TANK_S_PUMP_ACTIVE = 0x1000;

    /// <summary>
    /// sManagerData repeats the minimum and maximum (-60 and 75) as literal defaults instead of
    /// referencing these constants, so editing them here leaves those defaults unchanged.
    /// </summary>
    public const double DEFAULT_REFERENCE_TEMPERATURE = 15;
    public const double MIN_TEMPERATURE_CENTIGRADE = -60;
    public const double MAX_TEMPERATURE_CENTIGRADE = 75;

    public const uint DEVICE_RELAY1 = 1;
    public const uint DEVICE_RELAY2 = 2;
    public const uint DEVICE_RELAY3 = 3;
    public const uint DEVICE_RELAY4 = 4;
    public const uint DEVICE_SPEAKER = 5;
    public const uint DEVICE_SUPERCAP = 6;

    /// <summary>
    /// Error codes count down from 0xFFFF and ERROR_OK is 0, so any nonzero code is a failure, and
    /// every failure code fits in 16 bits.
    /// </summary>
    public const uint ERROR_TIMEOUT = 0xFFFF;
    public const uint ERROR_OK = 0;
    public const uint ERROR_BAD_CHEKSUM = 0xFFFE;
    public const uint ERROR_BAD_FORMAT = 0xFFFD;
    public const uint ERROR_BAD_ADDRESS = 0xFFFC;
    public const uint ERROR_BAD_CONFIG = 0xFFFB;
    public const uint ERROR_BAD_TOKEN = 0xFFFA;
    public const uint ERROR_NO_MEMORY = 0xFFF9;
    public const uint ERROR_BAD_TYPE = 0xFFF8;
    public const uint ERROR_NOT_COMPLETED = 0xFFF7;
    public const uint ERROR_SKIPPED = 0xFFF6;

    public const uint PUMP_STATUS_OK = 0;
    public const uint PUMP_STATUS_DOWN = 1;
    public const uint PUMP_STATUS_UNKNOWN = 2;

    public const uint HOSE_STATUS_INACTIVE = 0;
    public const uint HOSE_STATUS_ACTIVE = 1;

    public const uint ACR_STATUS_NOT_CALIBRATED = 0;
    public const uint ACR_STATUS_CALIBRATION_PROG = 2;
    public const uint ACR_STATUS_CALIBRATED = 3;


    public const uint SENSOR_S_NONE = 0x00;
    public const uint SENSOR_S_DOWN = 0x01;

    /// <summary>
    /// sManagerData.TankDeliveryAlgorithm defaults to 0, which does not equal this value of 1.
    /// </summary>
    public const uint DELIVERY_ALGORITHM_QACR = 1;

    public const long MAX_PRESSURE_TIMESTAMP = 300000000;

    /// <summary>
    /// Line states are bit flags like the tank states. LINE_S_OK is the empty mask, and
    /// LINE_S_NOT_VALID_DATA takes the top bit of a 16-bit value, 0x8000.
    /// </summary>
    public const uint LINE_S_OK = 0x0000;
    public const uint LINE_S_DOWN = 0x0001;
    public const uint LINE_S_UNDERCURRENT = 0x0002;
    public const uint LINE_S_OVERCURRENT = 0x0004;
    public const uint LINE_S_LIM_DOWN = 0x0008;
    public const uint LINE_S_FAILED_TO_ON = 0x0010;
    public const uint LINE_S_FAILED_TO_OFF = 0x0020;
    public const uint LINE_S_CALIBRATION_IN_PROG = 0x0040;
    public const uint LINE_S_TEST_IN_PROG = 0x0080;
    public const uint LINE_S_NO_LEAK_TEST = 0x0100;
    public const uint LINE_S_NO_LEAK_TEST_01 = 0x0200;
    public const uint LINE_S_BLOCKED = 0x0400;
    public const uint LINE_S_LOW_PRESSURE = 0x0800;
    public const uint LINE_S_TANK_LARGE_LEAK = 0x1000;
    public const uint LINE_S_LOW_IDLE_PRESSURE = 0x2000;
    public const uint LINE_S_NOT_VALID_DATA = 0x8000;
    
    /// <summary>
    /// Autodiscovery codes are character values stored as uint; for example, 'A' is 65.
    /// </summary>
    public const uint AUTODISCOVERY_MODULE_PGBSMART = (uint)'A';
    public const uint AUTODISCOVERY_MODULE_LIM = (uint)'P';
    public const uint AUTODISCOVERY_MODULE_IOBOX = (uint)'I';
    public const uint AUTODISCOVERY_MODULE_VSMART = (uint)'V';
    public const uint AUTODISCOVERY_MODULE_DOVNET = (uint)'D';

    /// <summary>
    /// Device codes overlap module codes: PROBE and the LIM module are both 'P' (80). A code can
    /// therefore only be read against the list it came from. LIMBOX uses lowercase 'p' (112), which
    /// is a different value from 'P'.
    /// </summary>
    public const uint AUTODISCOVERY_DEVICE_UNKNOWN = (uint)'U';
    public const uint AUTODISCOVERY_DEVICE_PROBE = (uint)'P';
    public const uint AUTODISCOVERY_DEVICE_SENSOR = (uint)'S';
    public const uint AUTODISCOVERY_DEVICE_ASENSOR = (uint)'R';
    public const uint AUTODISCOVERY_DEVICE_LIMCHANNEL = (uint)'L';
    public const uint AUTODISCOVERY_DEVICE_LIMBOX = (uint)'p';
    public const uint AUTODISCOVERY_DEVICE_OUTPUT = (uint)'o';
    public const uint AUTODISCOVERY_DEVICE_INPUT = (uint)'i';

    public const eClassIdentity NO_CLASS_IDENTITY = eClassIdentity.NO_OWNER;

    /// <summary>
    /// MAX_DENS_METER is a count of 3, and the two named meter indices, 0 and 1, both lie below it.
    /// </summary>
    public const uint MAX_DENS_METER = 3;
    public const uint DENS_METER_INTERNAL = 0;
    public const uint DENS_METER_AEF_INTERNAL = 1;
    
    public const uint DISCOVERY_STATUS_OK = 0;
    public const uint DISCOVERY_STATUS_IN_PROGRESS = 1;
    public const uint DISCOVERY_STATUS_ERROR = 2;

    public const uint DEVICE_SERVER_PNET = 0;
    public const uint DEVICE_SERVER_DOVNET = 1;
    public const uint DEVICE_SERVER_PNET2 = 2;
    public const uint DEVICE_SERVER_PNETU = 3;
    public const uint DEVICE_SERVER_IO = 4;

    public const uint MAX_TEMPERATURE_SENSOR = 10;
    /// <summary>
    /// Feature flags are single bits in a 64-bit mask: FEATURE_SLD is 1UL &lt;&lt; 20 and
    /// FEATURE_LX_PLUS is 1UL &lt;&lt; 28.
    /// </summary>
    public const ulong FEATURE_SLD = 0x0000000000100000;
    public const ulong FEATURE_LX_PLUS = 0x0000000010000000;
    
}
