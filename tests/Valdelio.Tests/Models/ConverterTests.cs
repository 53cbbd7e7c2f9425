using AutoMapper;
using Valdelio.AtgNotification;
using Valdelio.Dbsch;
using Valdelio.Models;
using Valdelio.Profiles;
using Xunit;

namespace Valdelio.Tests.Models;

/// <summary>
/// The converters that carry rules, through the program's own mapper (profiles as Startup loads
/// them): tank setup to the gauge's setup frame and back, scheduled tests, alarms, sensor and
/// line status, the tank manager settings.
/// </summary>
public class ConverterTests
{
    private static readonly IMapper Mapper = MapperConfigurationTests.ProgramMapper();

    private static Tanks Tank(long? outputType, long? outputAddress) => new Tanks
    {
        TankNumber = 3, TankGroup = 1, ProductFamily = 2, TankDescription = "T3", Serial = "1234",
        OffsetProduct = 125, OffsetWater = 0, DensityCompManual = 0, DensityManual = 0,
        MaxLevel = 2000, MaxVolume = 10000, WaterMinFloatLevel = 0, ProbeVelocity = 28000, Enabled = true,
        RecirculationSensors = new List<RecirculationSensors>(),
        RecirculationOutputType = outputType, RecirculationOutputAddress = outputAddress,
    };

    /// <summary>
    /// The recirculation relay (location, number) goes to the gauge as one flat output number and
    /// comes back to the same relay row, whose polarity and timers then fill the frame.
    /// </summary>
    [Theory]
    [InlineData(1, 3, 39)]
    [InlineData(2, 4, 60)]
    [InlineData(3, 1, 77)]
    [InlineData(5, 2, 6)]
    [InlineData(11, 2, 54)]
    [InlineData(12, 4, 76)]
    public void TankSetupToFrameAndBack(int location, long relay, uint flat)
    {
        sTankSetupData setup = Mapper.Map<sTankSetupData>(Tank(location, relay));

        Assert.Equal(3u, setup.Id);
        Assert.Equal(1234u, setup.Address);
        Assert.Equal(12.5, setup.ProductOffset);
        Assert.Equal(760, setup.ProductDensity);
        Assert.Equal(eClassIdentity.CLASS_LOGICAL_OUTPUT, setup.RecirculationOutput.Type);
        Assert.Equal(flat, setup.RecirculationOutput.Address);

        var relays = new List<RelaysSettings>
        {
            new RelaysSettings { Location = location, RelayNumber = relay + 1, InvertPolarity = false, AutoResetTime = 1 },
            new RelaysSettings { Location = location, RelayNumber = relay, InvertPolarity = true, OffAtEventEnd = false, AutoResetTime = 7 },
        };
        Mapper.Map(relays, setup);

        Assert.Equal(eOutputPolarity.POLARITY_NEGATIVE, setup.RecirculationOutputPolarityChange);
        Assert.True(setup.RecirculationOutputSilenceEnable);
        Assert.Equal(7u, setup.RecirculationOutputAutoResetTime);
    }

    /// <summary>An unknown output type or a zero address sends no output; no relay row matches it.</summary>
    [Theory]
    [InlineData(7L, 3L)]
    [InlineData(1L, 0L)]
    [InlineData(null, 3L)]
    public void TankSetupWithoutRecirculationOutput(long? outputType, long? outputAddress)
    {
        sTankSetupData setup = Mapper.Map<sTankSetupData>(Tank(outputType, outputAddress));
        Assert.Equal(eClassIdentity.NO_OWNER, setup.RecirculationOutput.Type);
        Assert.Equal(0u, setup.RecirculationOutput.Address);

        Mapper.Map(new List<RelaysSettings> { new RelaysSettings { Location = 1, RelayNumber = 3, InvertPolarity = true } }, setup);
        Assert.Equal(eOutputPolarity.POLARITY_NO_CHANGE, setup.RecirculationOutputPolarityChange);
    }

    /// <summary>Unset calibration settings take the same defaults in the gauge frame and in the calibration view.</summary>
    [Fact]
    public void CalibrationDefaultsAgree()
    {
        Tanks tank = Tank(null, null);
        sTankSetupData setup = Mapper.Map<sTankSetupData>(tank);
        AutocalibrationStatusModel status = Mapper.Map<AutocalibrationStatusModel>(tank);

        Assert.Equal(setup.NumOfCalibrationSegments, status.NumberOfCalibrationSegments);
        Assert.Equal(setup.LowCalibrationSegment, status.LowCalibrationSegment);
        Assert.Equal(setup.HighCalibrationSegment, status.HighCalibrationSegment);
        Assert.Equal(setup.MaxCalibrationCycles, status.MaxCalibrationCycles);
        Assert.Equal(setup.NumOfCalibrationCycles, status.RequiredCalibrationCycles);

        tank.NumberOfCalibrationSegments = 30;
        Assert.Equal(30, Mapper.Map<AutocalibrationStatusModel>(tank).NumberOfCalibrationSegments);
    }

    /// <summary>
    /// A scheduled test goes to the gauge as a tank test (manual when tight) or a line test, in
    /// the line's order of a test started by hand (0: 0.1 gph, 1: 0.2 gph, other: 3 gph).
    /// </summary>
    [Theory]
    [InlineData(0L, 1L, 1.0, eClassIdentity.CLASS_TANK, eLeakTestType.LT_TEST_TANK_TIMED_MANUAL, 120)]
    [InlineData(0L, 1L, 0.0, eClassIdentity.CLASS_TANK, eLeakTestType.LT_TEST_TANK_TIMED_AUTO, 120)]
    [InlineData(4L, 3L, 0.0, eClassIdentity.CLASS_LINE, eLeakTestType.LT_TEST_LINE_01GPH, -1)]
    [InlineData(4L, 3L, 1.0, eClassIdentity.CLASS_LINE, eLeakTestType.LT_TEST_LINE_02GPH, -1)]
    [InlineData(4L, 3L, 2.0, eClassIdentity.CLASS_LINE, eLeakTestType.LT_TEST_LINE_30GPH, -1)]
    public void ScheduledTestToGauge(long deviceType, long type, double leakageType, eClassIdentity device, eLeakTestType testType, int duration)
    {
        var test = new ScheduledTestModel { Id = 9, DeviceType = deviceType, Type = type, Number = 2, Time = 1700000000, Param1 = leakageType, Param2 = 120, Param3 = 50 };
        sScheduledLeakTestStart start = Mapper.Map<sScheduledLeakTestStart>(test);

        Assert.Equal(device, start.LeakTestParameters.Device.Type);
        Assert.Equal(2u, start.LeakTestParameters.Device.Address);
        Assert.Equal((uint)testType, start.LeakTestParameters.TestType);
        Assert.Equal(duration, start.LeakTestParameters.TestDuration);
        Assert.Equal(1700000000, start.Time);
    }

    /// <summary>The GUI's tank and line tests are stored as the (DeviceType, Type) pairs the controllers and the tank manager read: (0, 1) and (4, 3).</summary>
    [Fact]
    public void ScheduledTestsStoredUnderTheirKeys()
    {
        ScheduledTestModel tank = Mapper.Map<ScheduledTestModel>(new ScheduledTankLeakTestModel { Number = 2, LeakageType = 1, Duration = 90, VolumePercent = 40 });
        Assert.Equal((0L, 1L, 1.0, 90.0, 40.0), (tank.DeviceType, tank.Type, tank.Param1, tank.Param2, tank.Param3));

        ScheduledTestModel line = Mapper.Map<ScheduledTestModel>(new ScheduledLldLeakTestModel { LldNumber = 5, LeakageType = 2 });
        Assert.Equal((4L, 3L, 5L, 2.0), (line.DeviceType, line.Type, line.Number, line.Param1));

        ScheduledTests row = Mapper.Map<ScheduledTests>(line);
        Assert.Equal((4L, 3L), (row.DeviceType, row.Type));
    }

    /// <summary>
    /// A gauge alarm: the class picks the status table; the end time is kept only once the alarm
    /// is inactive, since the managers read a final time as "ended".
    /// </summary>
    [Theory]
    [InlineData(eClassIdentity.CLASS_TANK, eEventId.EID_HIGH_WATER, eEventState.EVENT_ACTIVE, 0L, "tank", 0L)]
    [InlineData(eClassIdentity.CLASS_TANK, eEventId.EID_HIGH_WATER, eEventState.EVENT_INACTIVE, 0L, "tank", 1700000100L)]
    [InlineData(eClassIdentity.CLASS_SENSOR, eEventId.EID_SENSOR_OPEN, eEventState.EVENT_INDUCED, 1L, "sensor", 0L)]
    [InlineData(eClassIdentity.CLASS_LINE, eEventId.EID_LOW_PRESSURE, eEventState.EVENT_INACTIVE, 4L, "line", 1700000100L)]
    public void GaugeAlarmToEvent(eClassIdentity device, eEventId eventId, eEventState state, long deviceType, string status, long finalTime)
    {
        var alarm = new sAlarmData
        {
            Event = new cDeviceEvent { m_Event = new sDeviceEvent { Id = (uint)eventId, Device = new sDeviceAddress { Type = device, Address = 6 } } },
            State = state,
            Overstep = 1.5,
            BeginTime = new sTimerCounter { User = 1700000000123 },
            EndTime = new sTimerCounter { User = 1700000100456 },
        };
        DeviceAlarmEventModel model = Mapper.Map<DeviceAlarmEventModel>(alarm);

        Assert.Equal(deviceType, model.DeviceType);
        Assert.Equal(6, model.DeviceNumber);
        Assert.Equal(1700000000, model.InitialTime);
        Assert.Equal(finalTime, model.FinalTime);
        Assert.Equal(1.5, model.Overstep);
        EventIdentity expected = status == "tank" ? TankConstants.ProbeStatusWater
            : status == "sensor" ? SensorConstants.SensorStatusWireOpen : LldConstants.LineStatusLowPressure;
        Assert.True(model.DeviceStatusEx == expected);
    }

    /// <summary>The gauge's "down" status bit sets the no-link alarm bit of a sensor and a line, and its absence clears it, keeping the other bits.</summary>
    [Theory]
    [InlineData(1u, true)]
    [InlineData(0u, false)]
    [InlineData(2u, false)]
    public void DownBitFollowsNoLink(uint status, bool noLink)
    {
        var keep = DeviceConstants.DeviceStatusWaterHigh;
        var sensor = new SensorMeasurementModel { SensorStatusEx = keep | DeviceConstants.DeviceStatusNoLink };
        Mapper.Map(new sSensorLogicalData { Id = 4, SensorStatus = status }, sensor);
        Assert.Equal(noLink, (sensor.SensorStatusEx & DeviceConstants.DeviceStatusNoLink) == DeviceConstants.DeviceStatusNoLink);
        Assert.True((sensor.SensorStatusEx & keep) == keep);

        var line = new LldMeasurementModel { LineStatusEx = keep | DeviceConstants.DeviceStatusNoLink };
        Mapper.Map(new sLineLogicalData { Id = 2, Status = status, Pressure = new sLineSample() }, line);
        Assert.Equal(noLink, (line.LineStatusEx & DeviceConstants.DeviceStatusNoLink) == DeviceConstants.DeviceStatusNoLink);
        Assert.True((line.LineStatusEx & keep) == keep);
    }

    /// <summary>
    /// The tank manager frame: 15 °C below 15.1, otherwise the 60 °F setting, which the gauge
    /// (15 °C or 20 °C only) takes as its nearest, 15 °C; never 20 °C. Fast delivery detection is 1.
    /// </summary>
    [Theory]
    [InlineData(15.0, false, eReferenceTemperature.T_15_CENTIGRADE, 0)]
    [InlineData(60.0, true, eReferenceTemperature.T_15_CENTIGRADE, 1)]
    public void SettingsToTankManagerFrame(double reference, bool fast, eReferenceTemperature expected, byte algorithm)
    {
        var settings = new SettingsModel
        {
            System = new SystemSettingsModel { ReferenceTemperature = reference },
            Site = new SiteSettingsModel { FastDeliveryAlgorithm = fast },
            Shift = new ShiftSettingsModel { EndOfDay = 360 },
        };
        sManagerData frame = Mapper.Map<sManagerData>(settings);
        Assert.Equal(expected, frame.TankReferenceTemperature);
        Assert.Equal(algorithm, frame.TankDeliveryAlgorithm);
        Assert.Equal(360, frame.EndOfDayTime);
    }

    /// <summary>
    /// A line shutdown's trigger is read with the alarm table of its device type (0 tank,
    /// 1 sensor, 4 line); a trigger that names no event of that device is stored as 0.
    /// </summary>
    [Theory]
    [InlineData(4L, "line", 0x00800000L)]
    [InlineData(0L, "tank", 1L)]
    [InlineData(1L, "sensor", -1L)]
    [InlineData(0L, "line", 0L)]
    [InlineData(3L, "tank", 0L)]
    public void ShutdownTriggerStoredPerDeviceType(long deviceType, string trigger, long stored)
    {
        EventIdentity status = trigger == "tank" ? TankConstants.ProbeStatusWater
            : trigger == "sensor" ? SensorConstants.SensorStatusWireOpen : LldConstants.LineStatusLowPressure;
        var model = new LldShutdownModel { DeviceType = deviceType, DeviceNumber = 2, TriggerStatusEx = status, ActionType = 1, ActionDelay = 30 };

        LldShutdowns row = Mapper.Map<LldShutdowns>(model);

        Assert.Equal(stored == -1 ? status.EventMask1 : stored, row.TriggerStatus);
        Assert.Equal((deviceType, 2L, 1L, 30L), (row.DeviceType ?? -1, row.DeviceNumber ?? -1, row.ActionType ?? -1, row.ActionDelay ?? -1));
    }

    /// <summary>
    /// A timed leak test's leaked volume is its hourly rate times its hours; a stored test with no
    /// result yet is an event like a passed one, a failed one shows as active.
    /// </summary>
    [Fact]
    public void LeakTestVolumeAndEventState()
    {
        var test = new sTankTimedLeakTest { LeakRate = 0.5, Result = eTimedLeakResult.TLTR_TEST_PASSED,
            StartTimeDate = new sTimerCounter { User = 1_700_000_000_000 }, EndTimeDate = new sTimerCounter { User = 1_700_007_200_000 } };
        Assert.Equal(1.0, Mapper.Map<LeakageModel>(test).FinalLeakedVolume);

        Assert.Equal('n', Mapper.Map<AlarmEventModel>(new Leakages { TankNumber = 1, Passed = null }).State);
        Assert.Equal('b', Mapper.Map<AlarmEventModel>(new Leakages { TankNumber = 1, Passed = false }).State);
    }
}
