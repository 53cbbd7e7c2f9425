/*
 * Holds two uint enums: the profiles a subscriber can ask for, and the data type codes of the
 * simple scheduler setup. Each profile member equals an eNotifierId value, so a profile and its
 * notifier share one number.
 */
using Valdelio.AtgNotification;

namespace Valdelio.Communication
{
    /// <summary>
    /// Profiles the tank manager subscribes to (NID_REMOTE_SUBSCRIBE carries the id of the wanted
    /// notifier, as the sensor and line managers send 155, 320, 289) and the simple scheduler data types.
    /// </summary>
    public static class Profile
    {
        /// <summary>
        /// Casting a member to eNotifierId gives the notifier it names. A number not listed here
        /// still casts to E without error, but it has no member name.
        /// </summary>
        public enum E : uint
        {
            Tank_data = (uint)eNotifierId.NID_LOGICAL_TANK_DATA,
            Strapping_table = (uint)eNotifierId.NID_TANK_STRAPPING_TABLE_DATA_STATUS,
            Pump_tr = (uint)eNotifierId.NID_SALE_PUMP_TRANSACTION,
            Pump_status = (uint)eNotifierId.NID_SALE_PUMP_STATUS,
            Bookstock = (uint)eNotifierId.NID_TANK_DELIVERY_SET_BOOKSTOCK_DATA,
            Probe_command_ack = (uint)eNotifierId.NID_TANK_PROBE_CMD_DATA,
            Dip_Switch_State_Response = (uint)eNotifierId.NID_DIP_SWITCH_STATE,
            Discovery_devices_list = (uint)eNotifierId.NID_AUTODISCOVERY_LIST_DATA,
            ValdelioController_data = (uint)eNotifierId.NID_VALDELIO_CONTROLLER_DATA,
            Offline_Process_Data = (uint)eNotifierId.NID_OFFLINE_PROCESS_DATA,
            Sscp_test_result = (uint)eNotifierId.NID_SLD_LEAK_TEST_DATA,
            Manifold_Broken_Data = (uint)eNotifierId.NID_MANIF_BROKEN_DATA,
            Inventory_eod = (uint)eNotifierId.NID_STOCK_EOD_DATA,
            SldSegmentList = (uint)eNotifierId.NID_SLD_TEST_SEGMENTS_DATA,
            SldCounters = (uint)eNotifierId.NID_SLD_COUNTERS_DATA,
            Test_vend = (uint)eNotifierId.NID_TANK_TESTVEND_P_DATA,
            Pos_command = (uint)eNotifierId.NID_POS_COMMAND_REQUEST,
            Recirculation = (uint)eNotifierId.NID_TANK_RECIRCULATION_DATA,
            Diagnostic = (uint)eNotifierId.NID_DIAGNOSTIC_DATA
        }

        /// <summary>
        /// sSimpleSchedulerSetup.DataType: 0 - None; 1 - Shifts, 2 - Daily report
        /// </summary>
        public enum ESimpleSchedulerData : uint
        {
            Ssched_none = 0,
            Ssched_shifts = 1,
            Ssched_eod = 2
        }
    }
}
