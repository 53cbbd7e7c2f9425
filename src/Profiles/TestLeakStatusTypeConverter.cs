/*
 * Copies a running leak test status into an LldTestLeakStatusModel. Times taken from date values
 * (the start and the two sample timestamps) are scaled down by 1000, while ElapsedTime,
 * RemainingTime and TimeToNextSequence are copied unchanged. The first and last pressure samples
 * become nested reading models.
 */
using AutoMapper;
using Valdelio.AtgNotification;
using Valdelio.Models;

namespace Valdelio.Profiles {
    public class TestLeakStatusTypeConverter : ITypeConverter<sLldTestLeakStatus, LldTestLeakStatusModel> {
        public LldTestLeakStatusModel Convert(sLldTestLeakStatus status, LldTestLeakStatusModel lld, ResolutionContext context) {
            if (lld == null) {
                lld = new LldTestLeakStatusModel();
            }

            lld.LldNumber = status.Id;
            lld.UserLeakRateThreshold = status.UserLeakRateThreshold;
            lld.LeakRateThreshold = status.LeakRateThreshold;
            // Integer division by 1000 drops the remainder, so 2500 becomes 2.
            lld.InitialTime = status.StartTimeDate.User/1000;
            lld.CurrentCycle = status.CurrentCycle;
            lld.Cycles = status.Cycles;
            lld.State = status.State;
            lld.LeakRate = status.LeakRate;
            lld.RunningPressure = status.RunningPressure;
            lld.ReferencePressure = status.ReferencePressure;
            lld.ElapsedTime = status.ElapsedTime;
            lld.RemainingTime = status.RemainingTime;
            // Sample models are created only when missing, so a passed-in destination keeps its
            // own instances and has their fields overwritten.
            if (lld.FirstSample == null) {
                lld.FirstSample = new LldPressureReadingModel();
            }
            lld.FirstSample.MeasuredOn = status.FirstSample.Measured.User/1000;
            lld.FirstSample.Pressure = status.FirstSample.Value;
            if (lld.LastSample == null) {
                lld.LastSample = new LldPressureReadingModel();
            }
            lld.LastSample.MeasuredOn = status.LastSample.Measured.User/1000;
            lld.LastSample.Pressure = status.LastSample.Value;
            lld.FactorKa = status.FactorKa;
            lld.FactorKb = status.FactorKb;
            lld.FactorKc = status.FactorKc;
            lld.FactorTauHat = status.FactorTauHat;
            lld.FactorLrHat = status.FactorLrHat;
            lld.PressureRising = status.PressureRising;
            lld.PressurizeRetries = status.PressurizeRetries;
            lld.LeakRateDt = status.LeakRateDt;
            lld.TimeToNextSequence = status.TimeToNextSequence;
            // The result enum is stored as its underlying int value.
            lld.Result = (int)status.Result;
            return lld;
        }
    }
}
