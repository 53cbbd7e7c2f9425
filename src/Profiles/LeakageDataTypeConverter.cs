/*
 * Converts a timed leak test record into a LeakageModel, filling the passed destination or a new
 * one. Levels are multiplied by ten, timestamps are divided by 1000, and water volumes are fixed
 * at 0. The leaked volume is derived from the hourly rate over the elapsed time. The test result
 * is mapped onto Passed, Aborted, Valid and a numeric Reason string.
 */
using Valdelio.AtgNotification;
using AutoMapper;
using System;
using Valdelio.Models;

namespace Valdelio.Profiles
{
  public class LeakageDataTypeConverter : ITypeConverter<sTankTimedLeakTest, LeakageModel>
  {
    public LeakageModel Convert(sTankTimedLeakTest tltData, LeakageModel leakage, ResolutionContext context)
    {      
      if (leakage==null) leakage = new LeakageModel();
      // The user leak rate is bucketed: below 0.5 gives 0, from 0.5 up to but not including 1
      // gives 1, and 1 or more gives 2. For example, 0.75 maps to 1.
      leakage.LeakThreshold = tltData.UserLeakRateSetup < 0.5 ? 0 : (tltData.UserLeakRateSetup < 1 ? 1 : 2);
      leakage.InitialTime = tltData.StartTimeDate.User/1000;
      leakage.InitialProductLevel = tltData.StartFineProductLevel * 10;
      leakage.InitialProductVolume = tltData.StartGrossFineTankVolume;
      leakage.InitialProductVolumeComp = tltData.StartNetFineTankVolume;
      leakage.InitialWaterLevel = tltData.StartWaterLevel * 10;
      leakage.InitialWaterVolume = 0;
      leakage.InitialTemperature = tltData.StartAverageTemperature;
      leakage.InitialTankStatus = 0;
      leakage.FinalTime = tltData.EndTimeDate.User/1000;
      leakage.FinalProductLevel = tltData.EndFineProductLevel * 10;
      leakage.FinalProductVolume = tltData.EndGrossFineTankVolume;
      leakage.FinalProductVolumeComp = tltData.EndNetFineTankVolume;
      leakage.FinalWaterLevel = tltData.EndWaterLevel * 10;
      leakage.FinalWaterVolume = 0;
      leakage.FinalTemperature = tltData.EndAverageTemperature;
      leakage.FinalTankStatus = 0;
      leakage.FinalLeakedVolume = 0;
      leakage.HourlyLeakage = tltData.LeakRate;      
      // The leaked volume stays 0 unless both times are positive and the end is after the start. A
      // rate of 0.2 over an elapsed 7200 gives 0.2 * 7200 / 3600 = 0.4.
      if (leakage.FinalTime > 0 && leakage.InitialTime > 0 && leakage.FinalTime > leakage.InitialTime)
      {
        leakage.FinalLeakedVolume = leakage.HourlyLeakage * (leakage.FinalTime - leakage.InitialTime) / 3600;
      }
      leakage.Passed = tltData.Result==eTimedLeakResult.TLTR_TEST_PASSED;
      // Any result other than in progress, leak indicated or raw 0 counts as aborted.
      leakage.Aborted = tltData.Result!=eTimedLeakResult.TLTR_IN_PROGRESS && tltData.Result!=eTimedLeakResult.TLTR_LEAK_INDICATED && (int)tltData.Result!=0;
      leakage.Reason = (int)tltData.Result + "";
      leakage.Valid = !leakage.Aborted;
      // This overrides the two lines above: in-progress and activity-during-test results are
      // neither aborted nor valid.
      if (tltData.Result==eTimedLeakResult.TLTR_IN_PROGRESS || tltData.Result==eTimedLeakResult.TLTR_ACTIVITY_DURING_TEST)
      {
        leakage.Aborted = false;
        leakage.Valid = false;
      }
      // The bit with value 8 in RecordType selects type 1; otherwise the type is 0.
      leakage.AutoLeakTestType = ((tltData.RecordType & 8u) == 8u) ? 1 : 0;
      return leakage;
    }
  }
}
