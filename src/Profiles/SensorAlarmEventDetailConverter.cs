/*
 * Builds an alarm event detail from one SensorAlarms row. Its six status set and clear fields
 * decide whether the row's MeasuredOn time marks the start, the end or the acknowledgement of the
 * alarm. MeasuredOn is read as Unix seconds and stored both as a UTC DateTime and as the raw
 * timestamp.
 */
using System.Collections.Generic;
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Profiles
{
    public class SensorAlarmEventDetailConverter : ITypeConverter<SensorAlarms, AlarmEventDetailModel>
    {
        public AlarmEventDetailModel Convert(SensorAlarms sensorAlarm, AlarmEventDetailModel detail,
            ResolutionContext context)
        {
            if (detail == null)
            {
                detail = new AlarmEventDetailModel();
            }

            // The sensor number becomes the only id, and a null number yields 0.
            detail.Ids = new List<long> { sensorAlarm.SensorNumber.GetValueOrDefault() };

            // Description takes only the first set field as a number string, so it reads 0 when
            // only the second or third set field is nonzero.
            if (sensorAlarm.SensorStatusSet != 0 ||
                sensorAlarm.SensorStatus2Set != 0 ||
                sensorAlarm.SensorStatus3Set != 0)
            {
                detail.Description = sensorAlarm.SensorStatusSet.ToString();
                detail.StartTime = System.DateTimeOffset.FromUnixTimeSeconds(sensorAlarm.MeasuredOn.GetValueOrDefault()).UtcDateTime;
                detail.StartTimestamp = sensorAlarm.MeasuredOn.GetValueOrDefault();
            }

            // A row with both set and clear fields nonzero gets start and ending times from the
            // same MeasuredOn.
            if (sensorAlarm.SensorStatusClear != 0 ||
                sensorAlarm.SensorStatus2Clear != 0 ||
                sensorAlarm.SensorStatus3Clear != 0)
            {
                detail.EndingTime = System.DateTimeOffset.FromUnixTimeSeconds(sensorAlarm.MeasuredOn.GetValueOrDefault()).UtcDateTime;
                detail.EndingTimestamp = sensorAlarm.MeasuredOn.GetValueOrDefault();
            }

            // Only a row with all six fields zero counts as an acknowledgement, and a null
            // MeasuredOn gives the Unix epoch.
            if (sensorAlarm.SensorStatusSet == 0 &&
                sensorAlarm.SensorStatusClear == 0 &&
                sensorAlarm.SensorStatus2Clear == 0 &&
                sensorAlarm.SensorStatus2Set == 0 &&
                sensorAlarm.SensorStatus3Set == 0 &&
                sensorAlarm.SensorStatus3Clear == 0)
            {
                detail.AcknowledgeTime = System.DateTimeOffset.FromUnixTimeSeconds(sensorAlarm.MeasuredOn.GetValueOrDefault()).UtcDateTime;
                detail.AcknowledgeTimestamp = sensorAlarm.MeasuredOn.GetValueOrDefault();
            }


            return detail;
        }
    }
}
