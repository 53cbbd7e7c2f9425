/*
 * Converts scheduled leak tests between the stored ScheduledTests rows, the generic
 * ScheduledTestModel, the tank leak test model and the sScheduledLeakTestStart request. The
 * generic model carries test settings in Param1 to Param3, which the tank model names leakage
 * type, duration and volume percent. ScheduledLeakTestConverter builds the start request for both
 * tank and line tests and picks the branch from the test Type.
 */
using AutoMapper;
using Valdelio.AtgNotification;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Profiles;

public class ScheduledTankTestProfile : Profile
{
    public ScheduledTankTestProfile()
    {
        // On the way back to the entity, Id is ignored so a mapped row keeps its own key.
        CreateMap<ScheduledTests, ScheduledTestModel>()
            .ReverseMap()
            .ForMember(m => m.Id, opt => opt.Ignore());
        
        // The reverse map stamps the tank device type and the static leak test type, so every tank
        // leak test model saved through it becomes a static tank test.
        CreateMap<ScheduledTestModel, ScheduledTankLeakTestModel>()
            .ForMember(m => m.LeakageType, opt => opt.MapFrom(s => (long)s.Param1))
            .ForMember(m => m.Duration, opt => opt.MapFrom(s => (long)s.Param2))
            .ForMember(m => m.VolumePercent, opt => opt.MapFrom(s => (long)s.Param3))
            .ReverseMap()
            .ForMember(m => m.DeviceType, opt => opt.MapFrom(s => DeviceConstants.DeviceTank))
            .ForMember(m => m.Type, opt => opt.MapFrom(s => TankConstants.LeakTestStatic))
            .ForMember(m => m.Param1, opt => opt.MapFrom(s => s.LeakageType))
            .ForMember(m => m.Param2, opt => opt.MapFrom(s => s.Duration))
            .ForMember(m => m.Param3, opt => opt.MapFrom(s => s.VolumePercent));
        
        // Both test kinds go through this one converter.
        CreateMap<ScheduledTestModel, sScheduledLeakTestStart>().ConvertUsing(new ScheduledLeakTestConverter());
    }
}

public class ScheduledLeakTestConverter : ITypeConverter<ScheduledTestModel, sScheduledLeakTestStart>
{
    /// <summary>
    /// Reuses a start structure that is passed in, but always replaces its LeakTestParameters with
    /// a new request.
    /// </summary>
    public sScheduledLeakTestStart Convert(ScheduledTestModel test, sScheduledLeakTestStart testStart,
        ResolutionContext context)
    {
        if (testStart == null)
        {
            testStart = new sScheduledLeakTestStart();
        }

        // Any Type other than LeakTestStatic is handled as a line test.
        if (test.Type == TankConstants.LeakTestStatic)
        {
            testStart.LeakTestParameters = new sLeakTestStartRequest();
            testStart.LeakTestParameters.Device = new sDeviceAddress();
            testStart.LeakTestParameters.Device.Type = eClassIdentity.CLASS_TANK;
            testStart.LeakTestParameters.Device.Address = (uint)test.Number;
            // A Param1 equal to the TIGHT tank mode selects the manual timed test; every other
            // value selects the automatic timed test. Param1 is truncated to long before the
            // comparison.
            testStart.LeakTestParameters.TestType =
                (uint)((long)test.Param1 == (long)eTankTestMode.TIGHT ? eLeakTestType.LT_TEST_TANK_TIMED_MANUAL : eLeakTestType.LT_TEST_TANK_TIMED_AUTO);
            testStart.LeakTestParameters.TestDuration = (int)test.Param2;
            testStart.LeakTestParameters.TestVolumePercent = (int)test.Param3;
            testStart.Time = test.Time;
        }
        else 
        {
            testStart.LeakTestParameters = new sLeakTestStartRequest();
            testStart.LeakTestParameters.Device = new sDeviceAddress();
            testStart.LeakTestParameters.Device.Type = eClassIdentity.CLASS_LINE;
            testStart.LeakTestParameters.Device.Address = (uint)test.Number;
            // NORMAL selects LT_TEST_LINE_02GPH, TIGHT selects LT_TEST_LINE_01GPH, and any other
            // Param1 falls through to LT_TEST_LINE_30GPH.
            if ((long)test.Param1 == (long)eLineTestMode.NORMAL)
            {
                testStart.LeakTestParameters.TestType = (uint)eLeakTestType.LT_TEST_LINE_02GPH;
            }
            else if ((long)test.Param1 == (long)eLineTestMode.TIGHT)
            {
                testStart.LeakTestParameters.TestType = (uint)eLeakTestType.LT_TEST_LINE_01GPH;
            }
            else
            {
                testStart.LeakTestParameters.TestType = (uint)eLeakTestType.LT_TEST_LINE_30GPH;
            }
            // Line tests take no duration or volume from the model, so both are sent as -1.
            testStart.LeakTestParameters.TestDuration = -1;
            testStart.LeakTestParameters.TestVolumePercent = -1;
            testStart.Time = test.Time;
        }

        return testStart;
    }
}
