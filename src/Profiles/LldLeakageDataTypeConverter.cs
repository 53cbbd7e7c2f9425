/*
 * Copies a finished leak test result into an LldLeakageModel, scaling both timestamps down by 1000
 * and storing the result enum as its int value.
 */
using AutoMapper;
using Valdelio.Models;
using Valdelio.AtgNotification;

namespace Valdelio.Profiles
{
    public class LldLeakageDataTypeConverter: ITypeConverter<sLldTestLeakResult, LldLeakageModel>
    {
        public LldLeakageModel Convert(sLldTestLeakResult lldLeakData, LldLeakageModel lldLeakage, ResolutionContext context)
        {
            // destination
             if (lldLeakage == null)
            {
                lldLeakage = new LldLeakageModel();
            }
    
            lldLeakage.LldNumber = lldLeakData.Id;
            // Integer division truncates, so a User value of 5999 becomes 5; the end time is
            // handled the same way.
            lldLeakage.InitialTime = lldLeakData.StartTimeDate.User / 1000;
            lldLeakage.FinalTime = lldLeakData.EndTimeDate.User / 1000;
            lldLeakage.UserLeakRateThreshold = lldLeakData.UserLeakRateThreshold;
            lldLeakage.LeakRate = lldLeakData.LeakRate;
            lldLeakage.LeakRateThreshold = lldLeakData.LeakRateThreshold;
            lldLeakage.RunningPressure = lldLeakData.RunningPressure;
            lldLeakage.ReferencePressure = lldLeakData.ReferencePressure;
            lldLeakage.Result = (int)lldLeakData.Result;
            return lldLeakage;
        }
    }
}
