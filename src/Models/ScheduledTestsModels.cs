using System;

namespace Valdelio.Models
{
    /// <summary>
    /// Generic scheduled test; the meaning of Param1 to Param4 depends on Type.
    /// </summary>
    public class ScheduledTestModel
    {
        public long Id { get; set; }

        public long DeviceType { get; set; }
        public long Number { get; set; }
        public long Type { get; set; }
        public long Time { get; set; }
        public double Param1 { get; set; }
        public double Param2 { get; set; }
        public double Param3 { get; set; }
        public double Param4 { get; set; }
        /// <summary>
        /// State of the entry in the tank manager's send list; not stored.
        /// </summary>
        public ScheduledTestFlags Flags { get; } = new ScheduledTestFlags();
    }

    /// <summary>
    /// Active: the entry is still in the send list, so once its removal (Id 0) has been sent it is
    /// dropped from the list.
    /// </summary>
    public class ScheduledTestFlags
    {
        public bool Active { get; set; } = true;
    }

    public class ScheduledTankLeakTestModel
    {
        public long Id { get; set; }

        public long Number { get; set; }
        public long Time { get; set; }
        public long LeakageType { get; set; }
        /// <summary>
        /// -1 in Duration and VolumePercent means the value was not set.
        /// </summary>
        public long Duration { get; set; } = -1;
        public long VolumePercent { get; set; } = -1;
    }

    /// <summary>
    /// Tank LeakageType (Param1): TIGHT runs the manual test, as type 1 does when a test is
    /// started by hand.
    /// </summary>
    public enum eTankTestMode
    {
        TIGHT = 1,
    }

    /// <summary>
    /// Line LeakageType (Param1), in the order of a line test started by hand: 0 the 0.1 gph test,
    /// 1 the 0.2 gph test, any other the 3 gph test.
    /// </summary>
    public enum eLineTestMode
    {
        TIGHT = 0,
        NORMAL = 1,
    }

    public class ScheduledLldLeakTestModel
    {
        public long Id { get; set; }

        public long LldNumber { get; set; }
        public long Time { get; set; }
        public long LeakageType { get; set; }
    }

}
