/*
 * AutoMapper converter that turns one tank alarm row into an alarm detail, reusing the supplied
 * detail or creating one. The row's single MeasuredOn value is stamped as start, end or
 * acknowledge time depending on which of the six probe status set and clear fields are non-zero.
 */
using AutoMapper;
using Valdelio.Models;
using System.Collections.Generic;

namespace Valdelio.Profiles
{
    public class AlarmEventDetailConverter : ITypeConverter<Valdelio.Dbsch.TankAlarms, AlarmEventDetailModel>
    {
        public AlarmEventDetailModel Convert(Valdelio.Dbsch.TankAlarms tankAlarm, AlarmEventDetailModel detail, ResolutionContext context)
        {
            if (detail == null)
            {
                detail = new AlarmEventDetailModel();
            }
         
            // A missing tank number becomes id 0.
            detail.Ids = new List<long> { tankAlarm.TankNumber.GetValueOrDefault() };

            // Handle alarm set (active alarm)
            if (tankAlarm.ProbeStatusSet != 0 || tankAlarm.ProbeStatus2Set != 0 || tankAlarm.ProbeStatus3Set != 0)
            {
                // Description carries only the first set status, so it reads "0" when only the
                // second or third set field is non-zero.
                detail.Description = tankAlarm.ProbeStatusSet.ToString();
                // MeasuredOn is read as Unix seconds, and null becomes 0, which is 1970-01-01 UTC.
                detail.StartTime = System.DateTimeOffset.FromUnixTimeSeconds(tankAlarm.MeasuredOn.GetValueOrDefault()).UtcDateTime;
                detail.StartTimestamp = tankAlarm.MeasuredOn.GetValueOrDefault();
            }

            // Handle alarm clear (cleared alarm)
            if (tankAlarm.ProbeStatusClear != 0 || tankAlarm.ProbeStatus2Clear != 0 || tankAlarm.ProbeStatus3Clear != 0)
            {
                // This block is independent of the set block, so a row with both set and clear
                // bits gets the same time as start and end.
                detail.EndingTime = System.DateTimeOffset.FromUnixTimeSeconds(tankAlarm.MeasuredOn.GetValueOrDefault()).UtcDateTime;
                detail.EndingTimestamp = tankAlarm.MeasuredOn.GetValueOrDefault();
            }

            // Handle acknowledgment (if no set/clear, it's just an acknowledgment)
            if (tankAlarm.ProbeStatusSet == 0 && tankAlarm.ProbeStatusClear == 0 &&
                tankAlarm.ProbeStatus2Set == 0 && tankAlarm.ProbeStatus2Clear == 0 &&
                tankAlarm.ProbeStatus3Set == 0 && tankAlarm.ProbeStatus3Clear == 0)
            {
                // Acknowledge is chosen only when all six fields are zero, so it never overlaps
                // the set or clear cases.
                detail.AcknowledgeTime = System.DateTimeOffset.FromUnixTimeSeconds(tankAlarm.MeasuredOn.GetValueOrDefault()).UtcDateTime;
                detail.AcknowledgeTimestamp = tankAlarm.MeasuredOn.GetValueOrDefault();
            }

            return detail;
        }
    }
}
