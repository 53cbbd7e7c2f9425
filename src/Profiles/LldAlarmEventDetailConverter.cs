/*
 * Converts one LldAlarms row into an AlarmEventDetailModel, using the row's MeasuredOn seconds as
 * start, ending or acknowledge time depending on which status set and clear fields are nonzero.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;
using System.Collections.Generic;
using System;

namespace Valdelio.Profiles
{
    public class LldAlarmEventDetailConverter : ITypeConverter<LldAlarms, AlarmEventDetailModel>
    {
        public AlarmEventDetailModel Convert(LldAlarms lldAlarm, AlarmEventDetailModel detail, ResolutionContext context)
        {
            // Fills the destination AutoMapper passes in, or a new model when none is given.
            if (detail == null)
            {
                detail = new AlarmEventDetailModel();
            }

            // Set Ids
            detail.Ids = new List<long>() { lldAlarm.LldNumber };

            // Set StartTime (Annots Times in UTC timezone)
            if ((lldAlarm.LldStatusSet != 0) || (lldAlarm.LldStatus2Set != 0) || (lldAlarm.LldStatus3Set != 0))
            {
                // Only LldStatusSet becomes the description, even when the branch was entered
                // because of LldStatus2Set or LldStatus3Set alone.
                detail.Description = lldAlarm.LldStatusSet.ToString();

                // A null MeasuredOn becomes 0, the Unix epoch in UTC; the raw seconds go into
                // StartTimestamp alongside the converted time.
                var startTime = DateTimeOffset.FromUnixTimeSeconds((long)(lldAlarm.MeasuredOn ?? 0)).UtcDateTime;
                detail.StartTime = startTime;
                detail.StartTimestamp = lldAlarm.MeasuredOn ?? 0;
            }

            // Set EndingTime (Annots Times in UTC timezone)
            if ((lldAlarm.LldStatusClear != 0) || (lldAlarm.LldStatus2Clear != 0) || (lldAlarm.LldStatus3Clear != 0))
            {
                // The two blocks are independent, so a row with both set and clear flags gets the
                // same MeasuredOn instant as start and ending time.
                var endingTime = DateTimeOffset.FromUnixTimeSeconds((long)(lldAlarm.MeasuredOn ?? 0)).UtcDateTime;
                detail.EndingTime = endingTime;
                detail.EndingTimestamp = lldAlarm.MeasuredOn ?? 0;
            }

            // Set AcknowledgeTime (Annots Times in UTC timezone)
            if (
                    (lldAlarm.LldStatusSet == 0) && (lldAlarm.LldStatusClear == 0) &&
                    (lldAlarm.LldStatus2Set == 0) && (lldAlarm.LldStatus2Clear == 0) &&
                    (lldAlarm.LldStatus3Set == 0) && (lldAlarm.LldStatus3Clear == 0)
                )
            {
                // A row counts as an acknowledgement only when all six status fields are zero, so
                // it gets no start or ending time from this call.
                var ackTime = DateTimeOffset.FromUnixTimeSeconds((long)(lldAlarm.MeasuredOn ?? 0)).UtcDateTime;
                detail.AcknowledgeTime = ackTime;
                detail.AcknowledgeTimestamp = lldAlarm.MeasuredOn ?? 0;
            }

            return detail;
        }
    }
}
