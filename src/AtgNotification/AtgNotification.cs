namespace Valdelio.AtgNotification
{
    /// <summary>
    /// Single Line Leak Test: latest test result data (notification + continuous update)
    /// </summary>
    public class sSldTestLeakResult
    {
        /// <summary>
        /// 4.  Current test status
        /// </summary>
        public eEventDataStatus Status { get; set; }

        /// <summary>
        /// 5.  Record type
        /// </summary>
        public uint RecordType { get; set; }

        /// <summary>
        /// 6.  Record number
        /// </summary>
        public uint RecordNumber { get; set; }

        /// <summary>
        /// 7.  Tank number
        /// </summary>
        public uint TankId { get; set; }

        /// <summary>
        /// 8.  Tank group
        /// </summary>
        public uint GroupId { get; set; }

        /// <summary>
        /// 9.  Product height at start of test
        /// </summary>
        public double StartProductLevel { get; set; }

        /// <summary>
        /// 10. Water stock at start of test
        /// </summary>
        public double StartWaterLevel { get; set; }

        /// <summary>
        /// 11. Gross tank volume at start of test
        /// </summary>
        public double StartGrossTankVolume { get; set; }

        /// <summary>
        /// 12. Average temperature at start of test
        /// </summary>
        public double StartAverageTemperature { get; set; }

        /// <summary>
        /// 14. Net tank volume at start of test
        /// </summary>
        public double StartNetTankVolume { get; set; }

        /// <summary>
        /// 20. Product height at end of test
        /// </summary>
        public double EndProductLevel { get; set; }

        /// <summary>
        /// 21. Water stock at end of test
        /// </summary>
        public double EndWaterLevel { get; set; }

        /// <summary>
        /// 22. Gross tank volume at end of test
        /// </summary>
        public double EndGrossTankVolume { get; set; }

        /// <summary>
        /// 23. Average temperature at end of test
        /// </summary>
        public double EndAverageTemperature { get; set; }

        /// <summary>
        /// 25. Net tank volume at end of test
        /// </summary>
        public double EndNetTankVolume { get; set; }

        /// <summary>
        /// 29. Calculated leak rate
        /// </summary>
        public double LeakRate { get; set; }

        /// <summary>
        /// 30. result
        /// </summary>
        public int Result { get; set; }

        /// <summary>
        /// 31. inconclusive code
        /// </summary>
        public uint InconclusiveCode { get; set; }

        /// <summary>
        /// 32. number of valid segments
        /// </summary>
        public uint NumberOfValidSegments { get; set; }

        /// <summary>
        /// 33. number of invalid segments
        /// </summary>
        public uint NumberOfInvalidSegments { get; set; }

        /// <summary>
        /// 34. total analysis time
        /// </summary>
        public uint TotalTime { get; set; }

        /// <summary>
        /// 35. shortest segment length
        /// </summary>
        public uint ShortestSegmentLength { get; set; }

        /// <summary>
        /// 36. longest segment length
        /// </summary>
        public uint LongestSegmentLength { get; set; }

        /// <summary>
        /// 37. min height during test
        /// </summary>
        public double MinProductLevel { get; set; }

        /// <summary>
        /// 38. max height during test
        /// </summary>
        public double MaxProductLevel { get; set; }

        /// <summary>
        /// 39. average height during test
        /// </summary>
        public double AvgProductLevel { get; set; }

        /// <summary>
        /// 40. height variance during test
        /// </summary>
        public double ProductLevelVariance { get; set; }

        /// <summary>
        /// 41. min temperature during test
        /// </summary>
        public double MinTemperature { get; set; }

        /// <summary>
        /// 42. max temperature during test
        /// </summary>
        public double MaxTemperature { get; set; }

        /// <summary>
        /// 43. average temperature during test
        /// </summary>
        public double AvgTemperature { get; set; }

        /// <summary>
        /// 44. temperature variance during test
        /// </summary>
        public double TemperatureVariance { get; set; }

        /// <summary>
        /// 45. daily throughput during test
        /// </summary>
        public double DailyThroughput { get; set; }

        /// <summary>
        /// 46. delivery ratio during test
        /// </summary>
        public double DeliveryRatio { get; set; }

        /// <summary>
        /// 47. start fill percentage (0.0% - 100.0%)
        /// </summary>
        public double StartPercent { get; set; }

        /// <summary>
        /// 48. end fill percentage (0.0% - 100.0%)
        /// </summary>
        public double EndPercent { get; set; }

        /// <summary>
        /// 52. min Mn value during test
        /// </summary>
        public double MinMn { get; set; }

        /// <summary>
        /// 53. max Mn value during test
        /// </summary>
        public double MaxMn { get; set; }

        /// <summary>
        /// 54. average Mn value during test
        /// </summary>
        public double AvrMn { get; set; }

        /// <summary>
        /// 55. Mn variance value during test
        /// </summary>
        public double VarMn { get; set; }

        /// <summary>
        /// 56. min Ht value during test
        /// </summary>
        public double MinHt { get; set; }

        /// <summary>
        /// 57. max Ht value during test
        /// </summary>
        public double MaxHt { get; set; }

        /// <summary>
        /// 58. average Ht value during test
        /// </summary>
        public double AvrHt { get; set; }

        /// <summary>
        /// 59. Ht variance value during test
        /// </summary>
        public double VarHt { get; set; }

        /// <summary>
        /// 60. min Mt value during test
        /// </summary>
        public double MinMt { get; set; }

        /// <summary>
        /// 61. max Mt value during test
        /// </summary>
        public double MaxMt { get; set; }

        /// <summary>
        /// 62. average Mt value during test
        /// </summary>
        public double AvrMt { get; set; }

        /// <summary>
        /// 63. Mt variance value during test
        /// </summary>
        public double VarMt { get; set; }

        /// <summary>
        /// 64. max stored product temperature during test
        /// </summary>
        public double MaxStoredProductTemperature { get; set; }

        /// <summary>
        /// 65. min stored product temperature during test
        /// </summary>
        public double MinStoredProductTemperature { get; set; }

        /// <summary>
        /// 66. average stored product temperature during test
        /// </summary>
        public double AvgStoredProductTemperature { get; set; }

        /// <summary>
        /// 67. stored product temperature variance during test
        /// </summary>
        public double StoredProductTemperatureVariance { get; set; }

        /// <summary>
        /// 68. evaporation volume during test
        /// </summary>
        public double EvaporationVolume { get; set; }

        /// <summary>
        /// 69. min Height delta value during test
        /// </summary>
        public double MinHtDif { get; set; }

        /// <summary>
        /// 70. max Height delta value during test
        /// </summary>
        public double MaxHtDif { get; set; }

        /// <summary>
        /// 71. average Height delta value during test
        /// </summary>
        public double AvrHtDif { get; set; }

        /// <summary>
        /// 72. Height delta variance during test
        /// </summary>
        public double VarHtDif { get; set; }

        /// <summary>
        /// 13. Start time/date
        /// </summary>
        public sTimerCounter StartTimeDate { get; set; } = new sTimerCounter();

        /// <summary>
        ///  Time/date of sample at end of test
        /// </summary>
        public sTimerCounter EndTimeDate { get; set; } = new sTimerCounter();
    }

    /// <summary>
    /// Single Line Leak Test: latest test status
    /// </summary>
    public class sSldTestLeakStatus : sSldTestLeakResult
    {
        /// <summary>
        /// 73. tank fill percentage when test reached "FINISHED" state. (0.0% - 100.0%)
        /// </summary>
        public double EstimatedResultPercent { get; set; }

        /// <summary>
        /// 74. time/date measured when test reached "FINISHED" state.
        /// </summary>
        public sTimerCounter EstimatedResultTimeDate { get; set; } = new sTimerCounter();
    }

    /// <summary>
    /// Single Line Leak Test: latest test result for request SLD_TEST_LEAK_RESULT
    /// </summary>
    public class sSldTestLeakResultDiag : sSldTestLeakResult
    {
    }

    /// <summary>
    /// Manifold Broken Detection
    /// </summary>
    public class sManifoldBrokenData
    {
        /// <summary>
        /// 0.  0 if data is from tank
        /// </summary>
        public uint TankId { get; set; }

        /// <summary>
        /// 1.  0 if data is from tank
        /// </summary>
        public uint GroupId { get; set; }

        /// <summary>
        /// 2.  tank water stock (similar to height of water level)
        /// </summary>
        public double Height1 { get; set; }

        /// <summary>
        /// 3.  xxxxxxHHHGGGBBB: G - min number of height deltas on good manifold; B - min on broken; H - the worst height delta code; xxxxxx - 0. (3 digits for 3 states each)
        /// </summary>
        public int HtCode2 { get; set; }

        /// <summary>
        /// 4.  maximal height delta std (all samples, all probes)
        /// </summary>
        public double HtDeltaStd { get; set; }

        /// <summary>
        /// 5.  average height delta on broken manifold
        /// </summary>
        public double HtDeltaAvgB { get; set; }

        /// <summary>
        /// 6.  average height delta on good manifold
        /// </summary>
        public double HtDeltaAvgG { get; set; }

        /// <summary>
        /// 7.  number of water level probes in testing on step down
        /// </summary>
        public int HtNumB { get; set; }

        /// <summary>
        /// 8.  number of water level probes in testing on step up
        /// </summary>
        public int HtNumG { get; set; }

        /// <summary>
        /// 9.  all conditions on valid broken manifold
        /// </summary>
        public bool ValidManifold { get; set; }

        /// <summary>
        /// 10. 0 - no/unknown; 1 - yes; 2 - sensor broken (Ht-unmatched-discrepancy)
        /// </summary>
        public int ManifoldBroken { get; set; }

        /// <summary>
        /// 11. time/date when data was measured
        /// </summary>
        public sTimerCounter MeasuredOn { get; set; } = new sTimerCounter();
    }

    /// <summary>
    /// event data base class
    /// </summary>
    public class sEventRecordBase
    {
        /// <summary>
        /// Every event record derives from this class, so each one has an Event block in addition
        /// to its own Data. The initializer means a new record never has a null Event, but a caller
        /// or deserializer can still assign null later.
        /// </summary>
        public sEventInformation Event { get; set; } = new sEventInformation();
    }

    /// <summary>
    /// event for delivery notification
    /// </summary>
    public class sEventRecordDelivery : sEventRecordBase
    {
        /// <summary>
        /// Carries the delivery payload. The initializer means a new record already has an empty
        /// sTankDelivery rather than null, so its fields hold their defaults until they are filled
        /// in.
        /// </summary>
        public sTankDelivery Data { get; set; } = new sTankDelivery();
    }

    /// <summary>
    /// event for alarm notification
    /// </summary>
    public class sEventRecordAlarm : sEventRecordBase
    {
        /// <summary>
        /// Carries the alarm payload. The initializer means a new record already has an empty
        /// sAlarmData rather than null.
        /// </summary>
        public sAlarmData Data { get; set; } = new sAlarmData();
    }

    /// <summary>
    /// event for timed leak test notification
    /// </summary>
    public class sEventRecordTlt : sEventRecordBase
    {
        /// <summary>
        /// Carries the timed leak test payload. The initializer means a new record already has an
        /// empty sTankTimedLeakTest rather than null.
        /// </summary>
        public sTankTimedLeakTest Data { get; set; } = new sTankTimedLeakTest();
    }

    /// <summary>
    /// event for hourly reconciliation notification
    /// </summary>
    public class sEventRecordHourlyReconciliation : sEventRecordBase
    {
        /// <summary>
        /// Carries the hourly reconciliation payload. Its Time property has no initializer, so it
        /// stays null unless it is set, even though Data itself is created here.
        /// </summary>
        public sHourlyVarianceReconciliation Data { get; set; } = new sHourlyVarianceReconciliation();
    }

    /// <summary>
    /// event for periodic reconciliation notification
    /// </summary>
    public class sEventRecordPeriodicReconciliation : sEventRecordBase
    {
        /// <summary>
        /// Carries the periodic reconciliation payload. OpenTime and CloseTime inside it have no
        /// initializers, so they stay null unless they are set, even though Data itself is created
        /// here.
        /// </summary>
        public sPeriodicVarianceReconciliation Data { get; set; } = new sPeriodicVarianceReconciliation();
    }

    /// <summary>
    /// event for linel leak test notification
    /// </summary>
    public class sEventRecordLldTest : sEventRecordBase
    {
        /// <summary>
        /// Carries the line leak test payload as an sLldTestLeakResult. The initializer means a new
        /// record already has an empty payload rather than null.
        /// </summary>
        public sLldTestLeakResult Data { get; set; } = new sLldTestLeakResult();
    }

    /// <summary>
    /// event for sld leak test notification
    /// </summary>
    public class sEventRecordSldTest : sEventRecordBase
    {
        /// <summary>
        /// Carries the base single-line leak test result. The extra finished-state fields of
        /// sSldTestLeakStatus are not part of this type, so they are not available through this
        /// property.
        /// </summary>
        public sSldTestLeakResult Data { get; set; } = new sSldTestLeakResult();
    }

    /// <summary>
    /// event for sld leak test diagnostics notification
    /// </summary>
    public class sEventRecordSldTestDiag : sEventRecordBase
    {
        /// <summary>
        /// sSldTestLeakResultDiag adds no members, so this payload has exactly the same fields as
        /// sSldTestLeakResult. The separate type is what tells the diagnostics notification apart
        /// from the plain test notification.
        /// </summary>
        public sSldTestLeakResultDiag Data { get; set; } = new sSldTestLeakResultDiag();
    }
}
