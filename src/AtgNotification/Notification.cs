/*
 * Defines the base message envelope (a dispatch mode, a notifier id and a timestamp) and turns
 * JSON text back into typed messages. Create(string) strips the <EON> marker and reads only the
 * envelope to learn the notifier id. Create(id, string) then parses the same text again into the
 * Notification<T> shape that id maps to. Empty and Error are sentinel ids that IsValid rejects,
 * and JSON parse failures become Error instead of throwing. ToJson goes the other way: an empty
 * notification serializes as "{}", which Create reads back as Empty.
 */
using System;

namespace Valdelio.AtgNotification;

public class Notification
{
    /// <summary>
    /// Says how the message is to be delivered. The two shorter constructors set it to Post, and
    /// only the dispatch-taking constructor lets the caller choose.
    /// </summary>
    public NotificationDispatchType Dispatch { get; set; }

    /// <summary>
    /// Selects the payload type in Create and drives the emptiness and error checks. NID_EMPTY and
    /// NID_ERROR act as reserved sentinels.
    /// </summary>
    public eNotifierId NotifierId { get; set; }

    /// <summary>
    /// The initializer runs before every constructor body. So a deserialized message whose JSON
    /// omits Date carries the local time at which it was parsed, not when it was sent.
    /// </summary>
    public DateTime Date { get; set; } = DateTime.Now;

    /// <summary>
    /// System.Text.Json uses this public parameterless constructor when deserializing. Any JSON
    /// without a NotifierId property therefore comes out as NID_EMPTY and counts as empty.
    /// </summary>
    public Notification()
    {
        Dispatch = NotificationDispatchType.Post;
        NotifierId = eNotifierId.NID_EMPTY;
    }

    public Notification(eNotifierId id)
    {
        Dispatch = NotificationDispatchType.Post;
        NotifierId = id;
        Date = DateTime.Now;
    }

    /// <summary>
    /// Notification&lt;T&gt; forwards its dispatch-taking constructor here, so typed messages can
    /// also be sent with a non-default dispatch mode.
    /// </summary>
    public Notification(NotificationDispatchType dispatch, eNotifierId id)
    {
        Dispatch = dispatch;
        NotifierId = id;
        Date = DateTime.Now;
    }

    /// <summary>
    /// Returns a new instance on each read, so callers may change the result without affecting
    /// anyone else. Test with IsEmpty rather than comparing references.
    /// </summary>
    static public Notification Empty
    {
        get
        {
            return new Notification(eNotifierId.NID_EMPTY);
        }
    }

    /// <summary>
    /// Also a fresh instance per read. Create returns it for unmapped ids and for JSON parse
    /// failures.
    /// </summary>
    static public Notification Error
    {
        get
        {
            return new Notification(eNotifierId.NID_ERROR);
        }
    }

    /// <summary>
    /// Emptiness is decided by the id alone, so a message with NID_EMPTY is empty even if it
    /// carries a payload.
    /// </summary>
    public bool IsEmpty()
    {
        return NotifierId == eNotifierId.NID_EMPTY;
    }

    public bool IsError()
    {
        return NotifierId == eNotifierId.NID_ERROR;
    }

    /// <summary>
    /// False for either sentinel and true for any other id, including ids that Create does not map.
    /// </summary>
    public bool IsValid()
    {
        if (IsEmpty() || IsError())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Combines the sentinel check with an exact id match. A message with NID_SHUT_DOWN passes
    /// IsValid(NID_SHUT_DOWN) but fails IsValid(NID_RUN_LEAK_TEST). Passing NID_EMPTY or NID_ERROR
    /// always yields false.
    /// </summary>
    public bool IsValid(eNotifierId id)
    {
        if (!IsValid() || NotifierId != id)
        {
            return false;
        }
        return true;
    }

    //
    // Notification type factory
    //
    static public object Create(eNotifierId id, string fromString)
    {
        // Maps each notifier id to its concrete payload type and deserializes the whole text into
        // it. The return type is object, so callers must pattern-match on the concrete generic
        // type to reach Data. Several ids share Notification<uint> or Notification<cListTable>,
        // and some map to the bare envelope.
        try
        {
            switch (id)
            {
                case eNotifierId.NID_EMPTY:
                    {
                        // The text is not parsed for the sentinel ids; a fresh sentinel is
                        // returned whatever the text contains.
                        return Notification.Empty;
                    }
                case eNotifierId.NID_ERROR:
                    {
                        return Notification.Error;
                    }

                case eNotifierId.NID_SHUT_DOWN:
                    {
                        // Payload-free messages are still deserialized, so the sender's Dispatch
                        // and Date are kept.
                        return System.Text.Json.JsonSerializer.Deserialize<Notification>(fromString);
                    }
                case eNotifierId.NID_SHUT_DOWN_REQUEST:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sShutDownRequest>>(fromString);
                    }
                case eNotifierId.NID_ERROR_INFORMATION:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<uint>>(fromString);
                    }
                case eNotifierId.NID_SETUP_CHANGED:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<eClassIdentity>>(fromString);
                    }

                case eNotifierId.NID_EVENT_RECORD_REQUEST:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sEventId>>(fromString);
                    }
                case eNotifierId.NID_EVENT_RECORD_STATUS:
                    {
                        // Two-pass parse. The text is first read as the common base record only to
                        // learn the event type, then parsed again into the matching record subtype
                        // so that its extra fields are not dropped.
                        Notification<sEventRecordBase> n = System.Text.Json.JsonSerializer.Deserialize<Notification<sEventRecordBase>>(fromString);
                        if (n.Data != null)
                        {
                            // Event types are compared as uint, hence the casts on the case
                            // labels. For example, a Type equal to (uint)eEventType.Alarm is
                            // re-parsed as Notification<sEventRecordAlarm>.
                            switch (n.Data.Event.Id.Type)
                            {
                                case (uint)eEventType.Delivery:
                                    {
                                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sEventRecordDelivery>>(fromString);
                                    }
                                case (uint)eEventType.TankLeakTest:
                                    {
                                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sEventRecordTlt>>(fromString);
                                    }
                                case (uint)eEventType.Alarm:
                                    {
                                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sEventRecordAlarm>>(fromString);
                                    }
                                case (uint)eEventType.HourlyReconciliation:
                                    {
                                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sEventRecordHourlyReconciliation>>(fromString);
                                    }
                                case (uint)eEventType.PeriodicReconciliation:
                                    {
                                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sEventRecordPeriodicReconciliation>>(fromString);
                                    }
                                case (uint)eEventType.LldTest:
                                    {
                                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sEventRecordLldTest>>(fromString);
                                    }
                                case (uint)eEventType.SldTest:
                                    {
                                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sEventRecordSldTest>>(fromString);
                                    }
                                case (uint)eEventType.SldTestDiagnostic:
                                    {
                                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sEventRecordSldTestDiag>>(fromString);
                                    }
                                // An unknown event type, like a null Data, falls through to Empty
                                // rather than Error. IsValid then reports it as invalid while
                                // IsError stays false.
                                default:
                                    break;
                            }
                        }
                        return Notification.Empty;
                    }
                case eNotifierId.NID_EVENT_RECORD_MODIFY:
                    {
                        // Modify and update share one payload shape, which carries a sort order
                        // along with the event.
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sEventInformationWithSort>>(fromString);
                    }
                case eNotifierId.NID_EVENT_RECORD_UPDATE:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sEventInformationWithSort>>(fromString);
                    }
                case eNotifierId.NID_EVENT_SEQUENCE_ID:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<uint>>(fromString);
                    }
                case eNotifierId.NID_EVENT_LIST_CHANGED:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sEventListChange>>(fromString);
                    }
                case eNotifierId.NID_EVENT_RECORD_DELETE:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sEventId>>(fromString);
                    }


                case eNotifierId.NID_EVENT_LIST_REQUEST:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sEventListRequest>>(fromString);
                    }
                case eNotifierId.NID_EVENT_LIST_STATUS:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sEventList>>(fromString);
                    }

                case eNotifierId.NID_SETUP_TANK_MANAGER:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sManagerData>>(fromString);
                    }
                case eNotifierId.NID_TANK_CORRECTION_TABLE_DATA:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sTankCorrectionTableSetup>>(fromString);
                    }
                case eNotifierId.NID_CREATE_LOGICAL_TANK:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sTankSetupData>>(fromString);
                    }
                case eNotifierId.NID_DESTROY_LOGICAL_TANK:
                    {
                        // These requests carry a single unsigned number as Data.
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<uint>>(fromString);
                    }
                case eNotifierId.NID_LOGICAL_TANK_DATA_REQUEST:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<uint>>(fromString);
                    }
                case eNotifierId.NID_LOGICAL_TANK_DATA:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sTankLogicalData>>(fromString);
                    }
                case eNotifierId.NID_TANK_MANAGER_SETUP_REQUEST:
                    {
                        // Requests without arguments parse into the bare envelope.
                        return System.Text.Json.JsonSerializer.Deserialize<Notification>(fromString);
                    }
                case eNotifierId.NID_TANK_LIST_REQUEST:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification>(fromString);
                    }
                case eNotifierId.NID_TANK_LIST_STATUS:
                    {
                        // Tank list, group list and group contents status all carry a counted
                        // number array in cListTable.
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<cListTable>>(fromString);
                    }

                case eNotifierId.NID_LOGICAL_TANK_SETUP_REQUEST:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<uint>>(fromString);
                    }
                case eNotifierId.NID_LOGICAL_TANK_SETUP_STATUS:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sTankSetupData>>(fromString);
                    }

                case eNotifierId.NID_RUN_LEAK_TEST:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sLeakTestStartRequest>>(fromString);
                    }
                case eNotifierId.NID_STOP_LEAK_TEST:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sDeviceAddress>>(fromString);
                    }

                case eNotifierId.NID_LOGICAL_DEVICE_STATUS_REQUEST:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sDeviceAddress>>(fromString);
                    }
                case eNotifierId.NID_LOGICAL_DEVICE_STATUS:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sLogicalDeviceStatus>>(fromString);
                    }

                case eNotifierId.NID_TANK_GROUP_LIST_REQUEST:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification>(fromString);
                    }
                case eNotifierId.NID_TANK_GROUP_LIST_STATUS:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<cListTable>>(fromString);
                    }
                case eNotifierId.NID_TANK_GROUP_CONTENTS_REQUEST:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<uint>>(fromString);
                    }
                case eNotifierId.NID_TANK_GROUP_CONTENTS_STATUS:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<cListTable>>(fromString);
                    }
                case eNotifierId.NID_LOGICAL_TANK_GROUP_DATA_REQUEST:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<uint>>(fromString);
                    }
                case eNotifierId.NID_LOGICAL_TANK_GROUP_DATA_STATUS:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sGroupLogicalData>>(fromString);
                    }

                case eNotifierId.NID_REMOTE_SUBSCRIBE:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<uint>>(fromString);
                    }
                case eNotifierId.NID_REMOTE_UNSUBSCRIBE:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<uint>>(fromString);
                    }


                case eNotifierId.NID_TANK_PROBE_CMD_REQUEST:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sTankProbeCmdRequest>>(fromString);
                    }
                case eNotifierId.NID_TANK_PROBE_CMD_DATA:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sTankProbeCmdData>>(fromString);
                    }
                case eNotifierId.NID_RTC_NEW_MINUTE:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification>(fromString);
                    }

                case eNotifierId.NID_SALE_PUMP_STATUS:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sSalePumpStatus>>(fromString);
                    }
                case eNotifierId.NID_SALE_PUMP_TRANSACTION:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sSalePumpTransaction>>(fromString);
                    }



                case eNotifierId.NID_TANK_SHIFT_DATA:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sTankShiftReport>>(fromString);
                    }

                case eNotifierId.NID_TANK_STRAPPING_TABLE_DATA_STATUS:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sTankCalibrationStrappingTable>>(fromString);
                    }

                case eNotifierId.NID_LOGICAL_SENSOR_DATA:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sSensorLogicalData>>(fromString);
                    }

                case eNotifierId.NID_AUTODISCOVERY_LIST_DATA:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sAutoDiscoveryList>>(fromString);
                    }

                case eNotifierId.NID_VALDELIO_CONTROLLER_DATA:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sValdelioControllerData>>(fromString);
                    }

                case eNotifierId.NID_LOGICAL_LINE_DATA:
                    {
                        return System.Text.Json
                            .JsonSerializer
                            .Deserialize<Notification<sLineLogicalData>>(fromString);
                    }

                case eNotifierId.NID_LINE_CALIBRATION_STATUS:
                    {
                        return System.Text.Json
                            .JsonSerializer
                            .Deserialize<Notification<sLineCalibrationStatus>>(fromString);
                    }

                case eNotifierId.NID_LINE_LEAK_TEST_STATUS:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sLldTestLeakStatus>>(fromString);
                    }

                case eNotifierId.NID_OFFLINE_PROCESS_DATA:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sOfflineData>>(fromString);
                    }

                case eNotifierId.NID_SLD_LEAK_TEST_DATA:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sSldTestLeakStatus>>(fromString);
                    }


                case eNotifierId.NID_MANIF_BROKEN_DATA:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sManifoldBrokenData>>(fromString);
                    }

                case eNotifierId.NID_EOD_REQUEST:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification>(fromString);
                    }
                case eNotifierId.NID_SHIFT_END_REQUEST:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification>(fromString);
                    }
                case eNotifierId.NID_SENSOR_EOD_DATA:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sSensorEodReport>>(fromString);
                    }
                case eNotifierId.NID_STOCK_EOD_DATA:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sTankStockEodData>>(fromString);
                    }
                case eNotifierId.NID_EVENT_SHIFT_CLOSE:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification>(fromString);
                    }

                case eNotifierId.NID_SLD_TEST_SEGMENTS_DATA:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sSldSegmentList>>(fromString);
                    }
                case eNotifierId.NID_SLD_COUNTERS_DATA:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sSldCounterList>>(fromString);
                    }

                case eNotifierId.NID_TANK_TESTVEND_P_DATA:
                    {

                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sTestVendPos>>(fromString);
                    }
                case eNotifierId.NID_TANK_DELIVERY_SET_BOOKSTOCK_DATA:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sDeliveryTankBookstock>>(fromString);
                    }
                case eNotifierId.NID_DIP_SWITCH_STATE:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<uint>>(fromString);
                    }
                case eNotifierId.NID_POS_COMMAND_REQUEST:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sPosCommand>>(fromString);
                    }

                case eNotifierId.NID_TANK_RECIRCULATION_DATA:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sTankRecirculationData>>(fromString);
                    }

                case eNotifierId.NID_DIAGNOSTIC_DATA:
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<Notification<sDiagnostic>>(fromString);
                    }
                // Any id not listed above is reported as Error, the same result as a parse
                // failure.
                default:
                    {
                        return Notification.Error;
                    }

            }
        }
        catch (System.Text.Json.JsonException e)
        {
            // Only JsonException is caught, and it is logged at Info level with its message. Other
            // exceptions from deserialization propagate to the caller.
            Logger.Log(Logger.MIdNotifMap, Logger.Level.Info, "Parse error:" + e.Message);
        }
        return Notification.Error;
    }

    /// <summary>
    /// Serialize(this) here uses the static type Notification, so only the envelope properties are
    /// written. Notification&lt;T&gt; overrides this method so that Data is included.
    /// </summary>
    public virtual string ToJson()
    {
        // An empty notification is written as "{}", which Create(string) reads back as Empty.
        if (IsEmpty()) { return "{}"; }
        return System.Text.Json.JsonSerializer.Serialize(this);
    }

    /// <summary>
    /// Entry point for raw received text. By default System.Text.Json skips unknown properties such
    /// as Data, so the first pass only needs the envelope.
    /// </summary>
    static public object Create(string fromString)
    {
        if (string.IsNullOrEmpty(fromString)) { return Notification.Empty; }
        // Removes every <EON> marker anywhere in the text, not just a trailing one. Text made only
        // of markers becomes empty and returns Empty below.
        fromString = fromString.Replace("<EON>", "");
        if (string.IsNullOrEmpty(fromString)) { return Notification.Empty; }

        try
        {
            // The first pass reads just the envelope to learn NotifierId. The second pass inside
            // Create(id, fromString) re-parses the same text into the full typed shape.
            Notification n = System.Text.Json.JsonSerializer.Deserialize<Notification>(fromString);
            return Create(n.NotifierId, fromString);
        }
        catch (System.Text.Json.JsonException e)
        {
            // Parse failures here are logged with the whole exception object and returned as
            // Error.
            Logger.Log(Logger.MIdUnknown, Logger.Level.Info, e);
        }

        return Notification.Error;
    }

}
