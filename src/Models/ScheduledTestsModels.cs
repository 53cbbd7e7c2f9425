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

    public class ScheduledLldLeakTestModel
    {
        public long Id { get; set; }

        public long LldNumber { get; set; }
        public long Time { get; set; }
        public long LeakageType { get; set; }
    }

}
