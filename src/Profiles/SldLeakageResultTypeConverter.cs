/*
 * Converts an SLD leak result record into an SldLeakageModel, filling the passed destination or a
 * new one. The mapping matches the diagnostic result converter: levels are multiplied by ten,
 * times are divided by 1000, water volumes are 0, and LeakThreshold and AutoLeakTestType are fixed
 * at 1 and 2. Result codes 0, 1 and 2 decide Passed, Aborted, Valid and Reason. EstimatedTime and
 * PercentProgress are not set, so a reused destination keeps its existing values for them.
 */
using Valdelio.AtgNotification;
using AutoMapper;
using System;
using Valdelio.Models;

namespace Valdelio.Profiles
{
  public class SldLeakageResultTypeConverter : ITypeConverter<sSldTestLeakResult, SldLeakageModel>
  {
    public SldLeakageModel Convert(sSldTestLeakResult sldData, SldLeakageModel sldLeakage, ResolutionContext context)
    {
      if (sldLeakage==null) sldLeakage = new SldLeakageModel();
      sldLeakage.TankNumber = sldData.TankId;
      sldLeakage.LeakThreshold = 1;
      // The start and end timestamps are both divided by 1000.
      sldLeakage.InitialTime = sldData.StartTimeDate.User/1000;
      // Every level field is multiplied by ten, for example 120.5 becomes 1205.
      sldLeakage.InitialProductLevel = sldData.StartProductLevel * 10;
      sldLeakage.InitialProductVolume = sldData.StartGrossTankVolume;
      sldLeakage.InitialProductVolumeComp = sldData.StartNetTankVolume;
      sldLeakage.InitialWaterLevel = sldData.StartWaterLevel * 10;
      sldLeakage.InitialWaterVolume = 0;
      sldLeakage.InitialTemperature = sldData.StartAverageTemperature;
      sldLeakage.InitialTankStatus = 0;
      sldLeakage.FinalTime = sldData.EndTimeDate.User/1000;
      sldLeakage.FinalProductLevel = sldData.EndProductLevel * 10;
      sldLeakage.FinalProductVolume = sldData.EndGrossTankVolume;
      sldLeakage.FinalProductVolumeComp = sldData.EndNetTankVolume;
      sldLeakage.FinalWaterLevel = sldData.EndWaterLevel * 10;
      sldLeakage.FinalWaterVolume = 0;
      sldLeakage.FinalTemperature = sldData.EndAverageTemperature;
      sldLeakage.FinalTankStatus = 0;
      sldLeakage.FinalLeakedVolume = 0;
      sldLeakage.HourlyLeakage = sldData.LeakRate;
      // The leaked volume stays 0 unless both times are positive and the end follows the start. A
      // rate of 0.4 over an elapsed 5400 gives 0.4 * 5400 / 3600 = 0.6.
      if (sldLeakage.FinalTime > 0 && sldLeakage.InitialTime > 0 && sldLeakage.FinalTime > sldLeakage.InitialTime)
      {
        sldLeakage.FinalLeakedVolume = sldLeakage.HourlyLeakage * (sldLeakage.FinalTime - sldLeakage.InitialTime) / 3600;
      }
      // code mapping : Maglink/SLD
      // TLTR_TEST_PASSED  0 - PASSED
      // TLTR_LEAK_INDICATED  1 - FAILED
      // TLTR_ACTIVITY_DURING_TEST  2 - INCONCLUSIVE
      // TLTR_IN_PROGRESS  n/a
      // TLTR_NONE n/a
      sldLeakage.Passed = sldData.Result==0;
      // Codes other than 0 and 1, inconclusive included, are treated as aborted.
      sldLeakage.Aborted = sldData.Result!=0 && sldData.Result!=1;
      var reasonCode = sldData.Result;
      // For code 2, Reason holds InconclusiveCode rather than the bare result.
      if (reasonCode==2) reasonCode = (int)sldData.InconclusiveCode;
      sldLeakage.Reason = reasonCode + "";
      // This matches the negation of Aborted for every code.
      sldLeakage.Valid = (sldData.Result==0 || sldData.Result==1);
      sldLeakage.AutoLeakTestType = 2;
      // LeakagesId is always reset to 0, even on a reused destination.
      sldLeakage.LeakagesId = 0;
      sldLeakage.ValidSegments = sldData.NumberOfValidSegments;
      sldLeakage.InvalidSegments = sldData.NumberOfInvalidSegments;
      sldLeakage.MinLength = sldData.ShortestSegmentLength;
      sldLeakage.MaxLength = sldData.LongestSegmentLength;
      sldLeakage.TotalTime = sldData.TotalTime;
      // The height statistics are multiplied by ten to match the start and end levels, while
      // temperatures and segment data are copied as is.
      sldLeakage.MinHeight = sldData.MinProductLevel * 10;
      sldLeakage.MaxHeight = sldData.MaxProductLevel * 10;
      sldLeakage.AvrHeight = sldData.AvgProductLevel * 10;
      sldLeakage.MinTemp = sldData.MinTemperature;
      sldLeakage.MaxTemp = sldData.MaxTemperature;
      sldLeakage.AvrTemp = sldData.AvgTemperature;
      sldLeakage.VarTemp = sldData.TemperatureVariance;
      sldLeakage.DailyThroughput = sldData.DailyThroughput;
      sldLeakage.DeliveryRatio = sldData.DeliveryRatio;
      sldLeakage.Evaporation = sldData.EvaporationVolume;
      sldLeakage.MinTempSeg = sldData.MinStoredProductTemperature;
      sldLeakage.MaxTempSeg = sldData.MaxStoredProductTemperature;
      sldLeakage.AvrTempSeg = sldData.AvgStoredProductTemperature;
      sldLeakage.VarTempSeg = sldData.StoredProductTemperatureVariance;
      sldLeakage.MinHt = sldData.MinHt;
      sldLeakage.MaxHt = sldData.MaxHt;
      sldLeakage.AvrHt = sldData.AvrHt;
      sldLeakage.VarHt = sldData.VarHt;
      sldLeakage.MinMn = sldData.MinMn;
      sldLeakage.MaxMn = sldData.MaxMn;
      sldLeakage.AvrMn = sldData.AvrMn;
      sldLeakage.VarMn = sldData.VarMn;

      return sldLeakage;
    }
  }
}
