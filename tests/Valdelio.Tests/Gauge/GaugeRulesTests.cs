/*
 * Tests the gauge notification parser, the device alarm state machine and the socket reader's
 * frame splitting. Frame builds the JSON text of a notification, which Notification.Create parses
 * once "<EON>" ends it. The alarm tests call cDeviceAlarm in one ordered run, so each step relies
 * on the state the previous step left. GaugeFrameTests binds the fixed port 3901, so it sits in a
 * collection that runs without parallel tests. A background accept loop feeds frames to every
 * connection while AtgSocketClient reads them.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Extensions.Configuration;
using Valdelio.AtgNotification;
using Valdelio.Models;
using Valdelio.Profiles;
using Xunit;

namespace Valdelio.Tests.Gauge;

/// <summary>
/// Rules the gauge link rests on: how frames are typed and how a device alarm changes.
/// </summary>
public class GaugeRulesTests
{
    public GaugeRulesTests()
    {
        // xUnit builds a new instance for each test case, so the logger is set up again before
        // every test.
        InitLogger();
    }

    internal static void InitLogger()
    {
        // The only key given is the app minimum level, set to Warning.
        Logger.Initialize(new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
        {
            ["Logging:LogLevel:AppMinimumLevel"] = "Warning"
        }).Build());
    }

    internal static string Frame(int id, string data = null)
    {
        // The doubled braces print literal braces, and data is pasted in as raw JSON text.
        // Frame(25) gives {"Dispatch":1,"NotifierId":25,"Date":"..."}, while Frame(251, "129")
        // ends in ,"Data":129}.
        return $"{{\"Dispatch\":1,\"NotifierId\":{id},\"Date\":\"2026-01-01T00:00:00\"" + (data == null ? "}" : $",\"Data\":{data}}}");
    }

    /// <summary>
    /// Id 71 appears eight times because its type is chosen by Event.Id.Type (1 delivery, 2 alarm,
    /// 3 TLT, and so on). Id 25 has no Data and gives the plain Notification.
    /// </summary>
    [Theory]
    [InlineData(35, "{\"Id\":1,\"Status\":0,\"ProductLevel\":12.5}", typeof(Notification<sTankLogicalData>))]
    [InlineData(155, "{\"Id\":1}", typeof(Notification<sSensorLogicalData>))]
    [InlineData(289, "{\"Id\":1}", typeof(Notification<sLineLogicalData>))]
    [InlineData(75, "{\"Type\":1,\"ListTable\":{\"NumberOfItems\":1,\"List\":[4]}}", typeof(Notification<sEventList>))]
    [InlineData(77, "{\"BufferType\":1,\"RecordType\":1}", typeof(Notification<sEventListChange>))]
    [InlineData(25, null, typeof(Notification))]
    [InlineData(215, "{\"TankId\":1}", typeof(Notification<sTankShiftReport>))]
    [InlineData(258, "{\"NumberOfItems\":0,\"Status\":0,\"DeviceServer\":0,\"List\":[]}", typeof(Notification<sAutoDiscoveryList>))]
    [InlineData(251, "129", typeof(Notification<uint>))]
    [InlineData(56, "{\"TankId\":1,\"Table\":[]}", typeof(Notification<sTankCalibrationStrappingTable>))]
    [InlineData(249, "{\"Address\":1,\"Token\":\"t\"}", typeof(Notification<sTankProbeCmdData>))]
    [InlineData(278, "{\"Feature\":1}", typeof(Notification<sValdelioControllerData>))]
    [InlineData(333, "{\"PosId\":1,\"CommandLen\":6,\"Command\":\"IA6100\"}", typeof(Notification<sPosCommand>))]
    [InlineData(321, "{\"TankData\":[]}", typeof(Notification<sTankStockEodData>))]
    [InlineData(71, "{\"Event\":{\"Id\":{\"Type\":1,\"SequenceId\":3}},\"Data\":{}}", typeof(Notification<sEventRecordDelivery>))]
    [InlineData(71, "{\"Event\":{\"Id\":{\"Type\":2,\"SequenceId\":3}},\"Data\":{}}", typeof(Notification<sEventRecordAlarm>))]
    [InlineData(71, "{\"Event\":{\"Id\":{\"Type\":3,\"SequenceId\":3}},\"Data\":{}}", typeof(Notification<sEventRecordTlt>))]
    [InlineData(71, "{\"Event\":{\"Id\":{\"Type\":5,\"SequenceId\":3}},\"Data\":{}}", typeof(Notification<sEventRecordPeriodicReconciliation>))]
    [InlineData(71, "{\"Event\":{\"Id\":{\"Type\":6,\"SequenceId\":3}},\"Data\":{}}", typeof(Notification<sEventRecordHourlyReconciliation>))]
    [InlineData(71, "{\"Event\":{\"Id\":{\"Type\":8,\"SequenceId\":3}},\"Data\":{}}", typeof(Notification<sEventRecordLldTest>))]
    [InlineData(71, "{\"Event\":{\"Id\":{\"Type\":9,\"SequenceId\":3}},\"Data\":{}}", typeof(Notification<sEventRecordSldTest>))]
    [InlineData(71, "{\"Event\":{\"Id\":{\"Type\":10,\"SequenceId\":3}},\"Data\":{}}", typeof(Notification<sEventRecordSldTestDiag>))]
    public void Create_types_each_frame_the_program_reads_by_its_id(int id, string data, Type expected)
    {
        // "<EON>" is the frame terminator that the socket reader also splits on.
        var notification = (Notification)Notification.Create(Frame(id, data) + "<EON>");

        Assert.IsType(expected, notification);
        // IsValid is given the id the frame was built from, so the test checks the id as well as
        // the type.
        Assert.True(notification.IsValid((eNotifierId)id));
    }

    /// <summary>
    /// The first two cases and the unread record type 7 count as empty frames. The unknown id 334
    /// and the string Id where a number is expected count as errors.
    /// </summary>
    [Theory]
    [InlineData("{}", false)]                                                   // heartbeat
    [InlineData("", false)]
    [InlineData("{\"NotifierId\":334,\"Data\":{}}", true)]                      // an id the program never reads
    [InlineData("{\"NotifierId\":35,\"Data\":{\"Id\":\"x\"}}", true)]           // bad payload
    [InlineData("{\"NotifierId\":71,\"Data\":{\"Event\":{\"Id\":{\"Type\":7}}}}", false)]  // record type it does not read
    public void Create_gives_empty_or_error_for_frames_it_cannot_use(string json, bool error)
    {
        var notification = (Notification)Notification.Create(json);

        // Every case is invalid, and IsError tells the errors apart from the frames taken as
        // empty.
        Assert.False(notification.IsValid());
        Assert.Equal(error, notification.IsError());
    }

    /// <summary>
    /// These two identities differ only in their first value and act as two separate alarm bits.
    /// </summary>
    private static readonly EventIdentity HighProduct = new EventIdentity(1, 0, 0);
    private static readonly EventIdentity LowProduct = new EventIdentity(2, 0, 0);

    [Fact]
    public void Alarm_set_asks_for_an_ack_a_repeat_changes_nothing_and_the_clear_ends_it()
    {
        var alarm = new cDeviceAlarm();
        // The alarm starts from OK; a NotValid start refuses updates, as the next test shows.
        alarm.SetAlarmStatus(DeviceConstants.DeviceStatusOK, 0, 0);

        // The second argument names the bit being changed. Setting it returns true, asks for an
        // ack (AckStatus 1) and records the set and its time.
        Assert.True(alarm.UpdateAlarmStatus(HighProduct, HighProduct, 100));
        Assert.Equal(1, alarm.AckStatus);
        Assert.Equal(HighProduct, alarm.LastSetEx);
        Assert.Equal(100, alarm.MeasuredOn);

        // A repeat of the same bit returns false. LastSetEx falls back to OK and MeasuredOn keeps
        // 100, so a set is reported only once.
        Assert.False(alarm.UpdateAlarmStatus(HighProduct, HighProduct, 200));
        Assert.Equal(DeviceConstants.DeviceStatusOK, alarm.LastSetEx);
        Assert.Equal(100, alarm.MeasuredOn);

        // The ack moves AckStatus from 1 to 2 only once; a second ack returns false.
        Assert.True(alarm.SetAckStatus(300));
        Assert.Equal(2, alarm.AckStatus);
        Assert.False(alarm.SetAckStatus(400));

        // a second alarm bit makes it unacknowledged again; clearing only the first keeps it
        Assert.True(alarm.UpdateAlarmStatus(LowProduct, LowProduct, 500));
        Assert.Equal(1, alarm.AckStatus);
        // Clearing HighProduct leaves LowProduct in AlarmStatusEx and records HighProduct as
        // LastClearEx.
        Assert.True(alarm.UpdateAlarmStatus(DeviceConstants.DeviceStatusOK, HighProduct, 600));
        Assert.Equal(LowProduct, alarm.AlarmStatusEx);
        Assert.Equal(HighProduct, alarm.LastClearEx);

        // Once the last bit is cleared, the status returns to OK and the ack state resets to 0.
        Assert.True(alarm.UpdateAlarmStatus(DeviceConstants.DeviceStatusOK, LowProduct, 700));
        Assert.Equal(DeviceConstants.DeviceStatusOK, alarm.AlarmStatusEx);
        Assert.Equal(0, alarm.AckStatus);
    }

    [Fact]
    public void Alarm_not_yet_restored_takes_no_change_and_disabled_overrides_every_bit()
    {
        var alarm = new cDeviceAlarm();
        alarm.SetAlarmStatus(DeviceConstants.DeviceStatusNotValid, 0, 0);
        Assert.False(alarm.UpdateAlarmStatus(HighProduct, HighProduct, 100));

        // SetAlarmStatus writes the status, ack state and time directly: here HighProduct, 1 and
        // 100.
        alarm.SetAlarmStatus(HighProduct, 1, 100);
        // Disabled replaces every bit at once rather than being added to HighProduct, and the ack
        // state drops to 0.
        Assert.True(alarm.UpdateAlarmStatus(DeviceConstants.DeviceStatusDisabled, DeviceConstants.DeviceStatusDisabled, 200));
        Assert.Equal(DeviceConstants.DeviceStatusDisabled, alarm.AlarmStatusEx);
        Assert.Equal(0, alarm.AckStatus);
    }
}

/// <summary>
/// The frame test listens on the engine's fixed port 3901, so it runs alone, after the parallel
/// collections (the program host's link may still connect to it).
/// </summary>
[CollectionDefinition(Name, DisableParallelization = true)]
public class EnginePortCollection
{
    /// <summary>
    /// The Collection attribute on GaugeFrameTests uses this name to join the non-parallel
    /// collection.
    /// </summary>
    public const string Name = "Gauge engine port";
}

[Collection(EnginePortCollection.Name)]
public class GaugeFrameTests
{
    private static string Frame(int id) => GaugeRulesTests.Frame(id);

    public GaugeFrameTests()
    {
        GaugeRulesTests.InitLogger();
    }

    [Fact]
    public void Receive_splits_frames_on_EON_and_keeps_a_partial_frame_for_the_next_read()
    {
        // The port is fixed because AtgSocketClient connects to it.
        var listener = new TcpListener(IPAddress.Loopback, 3901);
        listener.Start();
        var accepted = new List<Socket>();
        // The accept loop ends when listener.Stop in the finally block makes AcceptSocket throw,
        // and the catch clauses swallow that.
        var acceptLoop = Task.Run(() =>
        {
            try
            {
                // The program's own link may connect here too: every connection gets the frames.
                while (true)
                {
                    var s = listener.AcceptSocket();
                    // The lock is needed because the finally block reads this list from the test
                    // thread.
                    lock (accepted) accepted.Add(s);
                    // One send holds a whole frame 25 and frame 322 without its last two
                    // characters. The rest follows 300 ms later, so the second Receive must join
                    // the two reads.
                    s.Send(Encoding.ASCII.GetBytes(Frame(25) + "<EON>" + Frame(322) + "<EO"));
                    Thread.Sleep(300);
                    s.Send(Encoding.ASCII.GetBytes("N>"));
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        });
        var client = new AtgSocketClient();
        try
        {
            client.StartClient();
            Assert.True(client.Connected);

            Notification first = client.Receive(3000);
            Notification second = client.Receive(3000);
            // No more frames are sent, so this read waits briefly and comes back empty.
            Notification third = client.Receive(500);

            Assert.True(first.IsValid(eNotifierId.NID_RTC_NEW_MINUTE));
            Assert.True(second.IsValid(eNotifierId.NID_EVENT_SHIFT_CLOSE));
            Assert.True(third.IsEmpty());
        }
        finally
        {
            // The client stops first and the listener second, which ends the accept loop. The
            // served sockets are closed last.
            client.StopClient();
            listener.Stop();
            lock (accepted) accepted.ForEach(s => s.Close());
        }
    }
}
