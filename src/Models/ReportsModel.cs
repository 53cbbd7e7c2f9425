/*
 * Defines report payloads and the filter conversion used to query them. Each report model extends
 * a record model with a SettingsModel and the tank, sensor or leak detector it concerns, and all
 * of these start as new instances rather than null. UnixTimestampFilter turns string day filters
 * into Unix-second bounds. Convert yields whole days, ConvertCompliance yields a range ending now
 * or at day end, and the reconciliation overload reuses Convert. A TimeZoneOffset outside -24 to
 * 24, such as the default 25, makes the converters use server local time.
 */
using System;
using System.Collections.Generic;

namespace Valdelio.Models
{
    public class CommonReportModel
    {
        public SettingsModel Settings { get; set; } = new SettingsModel();
    }

    public class TankAlarmReportModel : TankAlarmModel
    {
        public SettingsModel Settings { get; set; } = new SettingsModel();
        public TankModel Tank { get; set; } = new TankModel();
    }

    public class DeliveryReportModel : DeliveryModel
    {
        public SettingsModel Settings { get; set; } = new SettingsModel();
        public TankModel Tank { get; set; } = new TankModel();
    }

    public class LeakageReportModel : LeakageModel
    {
        public SettingsModel Settings { get; set; } = new SettingsModel();
        public List<TankModel> Tanks { get; set; } = new List<TankModel>();
    }

    public class SldLeakageReportModel : SldLeakageModel
    {
        public SettingsModel Settings { get; set; } = new SettingsModel();
        public List<TankModel> Tanks { get; set; } = new List<TankModel>();
    }

    public class ShiftReportModel : ShiftModel
    {
        public SettingsModel Settings { get; set; } = new SettingsModel();
        public TankModel Tank { get; set; } = new TankModel();
    }

    public class StockReportModel : MeasurementModel
    {
        public SettingsModel Settings { get; set; } = new SettingsModel();
        public TankModel Tank { get; set; } = new TankModel();
    }

    public class GroupStockReportModel : MeasurementModel
    {
        public SettingsModel Settings { get; set; } = new SettingsModel();
        public List<TankModel> Tanks { get; set; } = new List<TankModel>();

        public TankGroupInventoryModel Group { get; set; } = new TankGroupInventoryModel();
    }

    public class SensorAlarmReportModel : SensorAlarmModel
    {
        public SettingsModel Settings { get; set; } = new SettingsModel();
        public SensorModel Sensor { get; set; } = new SensorModel();
    }

    public class LldAlarmReportModel : LldAlarmModel
    {
        public SettingsModel Settings { get; set; } = new SettingsModel();
        public LldModel Lld { get; set; } = new LldModel();
    }

    public class LldLeakageReportModel : LldLeakageModel
    {
        public SettingsModel Settings { get; set; } = new SettingsModel();
        public LldModel Lld { get; set; } = new LldModel();
    }

    public class LldComplianceReportModel : LldComplianceModel
    {
        public SettingsModel Settings { get; set; } = new SettingsModel();
        public LldModel Lld { get; set; } = new LldModel();
    }

    public class SensorComplianceReportModel : SensorComplianceModel
    {
        public SettingsModel Settings { get; set; } = new SettingsModel();
        public SensorModel Sensor { get; set; } = new SensorModel();
    }

    public class TankComplianceReportModel : TankComplianceModel
    {
        public SettingsModel Settings { get; set; } = new SettingsModel();
        public List<TankModel> Tanks { get; set; } = new List<TankModel>();
    }

    public class SensorsStatusReportModel : SensorEodReportModel
    {
        public SettingsModel Settings { get; set; } = new SettingsModel();
    }

    /// <summary>
    /// FromDay and ToDay are parsed with DateTime.Parse, so the formats they accept follow the
    /// current culture.
    /// </summary>
    public class ReportFilters
    {
        public bool All { get; set; }
        public int Number { get; set; } = 0;
        public int Type { get; set; }
        public string FromDay { get; set; }
        public string ToDay { get; set; }
        /// <summary>
        /// 25 lies outside the -24 to 24 range that the converters treat as an offset, so an unset
        /// offset falls back to server local time.
        /// </summary>
        public double TimeZoneOffset { get; set; } = 25;
    }

    public class ReportReconciliationFilters
    {
        public bool All { get; set; }
        public int TankId { get; set; }
        public string InitialDate { get; set; }
        public string FinalDate { get; set; }
        public int ReportType { get; set; }

        public double TimeZoneOffset { get; set; } = 25;
    }

    public class UnixTimestampFilter
    {
        public long FromDay { get; set; }
        public long ToDay { get; set; }

        public double TimeZoneOffset { get; set; }

        /// <summary>
        /// Returns with no changes when FromDay is empty, leaving all three fields at their earlier
        /// values. An empty ToDay falls back to FromDay, giving a one-day range.
        /// </summary>
        public void Convert(ReportFilters filters)
        {
            if (filters.FromDay == null || filters.FromDay == "")
                return;

            TimeZoneOffset = filters.TimeZoneOffset;

            DateTime from = DateTime.Parse(filters.FromDay);
            DateTime to = DateTime.Parse((filters.ToDay == null || filters.ToDay == "") ? filters.FromDay : filters.ToDay);

            // With an offset in range, the parsed times are taken as UTC and shifted back by the
            // offset. Example: a midnight day start with offset 2 becomes 22:00 UTC of the
            // previous day.
            if (TimeZoneOffset >= -24 && TimeZoneOffset <= 24)
            {
                from = DateTime.SpecifyKind(from, DateTimeKind.Utc);
                to = DateTime.SpecifyKind(to, DateTimeKind.Utc);
                from = from.AddHours(-TimeZoneOffset);
                to = to.AddHours(-TimeZoneOffset);
            }
            else
            {
                from = DateTime.SpecifyKind(from, DateTimeKind.Local);
                to = DateTime.SpecifyKind(to, DateTimeKind.Local);
            }

            FromDay = new DateTimeOffset(from).ToUnixTimeSeconds();
            // Adds 86399 seconds (24*60*60-1) so ToDay ends on the last second of its day. A ToDay
            // string that includes a time of day carries that time forward.
            ToDay = new DateTimeOffset(to).ToUnixTimeSeconds() + (24 * 60 * 60) - 1;
        }

        /// <summary>
        /// Needs a ToDay. When FromDay is empty, the start is ToDay minus one year plus one month,
        /// snapped to the 1st at midnight. With ToDay in June, for example, the range starts on
        /// July 1 of the previous year, covering twelve months.
        /// </summary>
        public void ConvertCompliance(ReportFilters filters)
        {
            if (filters.ToDay == null || filters.ToDay == "")
                return;

            TimeZoneOffset = filters.TimeZoneOffset;

            DateTime from;
            if (filters.FromDay == null || filters.FromDay == "")
            {
                from = DateTime.Parse(filters.ToDay);
                from = from.AddYears(-1).AddMonths(1);
                from = new DateTime(from.Year, from.Month, 1, 0, 0, 0);
            }
            else
                from = DateTime.Parse(filters.FromDay);

            DateTime to = DateTime.Parse(filters.ToDay);

            if (TimeZoneOffset >= -24 && TimeZoneOffset <= 24)
            {
                from = DateTime.SpecifyKind(from, DateTimeKind.Utc);
                from = from.AddHours(-TimeZoneOffset);

                // now is the current wall time at the requested offset. A ToDay equal to today
                // therefore ends at the present second instead of 23:59:59.
                DateTime now = DateTime.UtcNow;
                now = now.AddHours(TimeZoneOffset);


                if (to.Year == now.Year && to.Month == now.Month && to.Day == now.Day)
                    to = new DateTime(to.Year, to.Month, to.Day, now.Hour, now.Minute, now.Second);
                else
                    to = new DateTime(to.Year, to.Month, to.Day, 23, 59, 59);
                // The end is built as wall time in the caller's zone, then shifted to UTC the same
                // way as from.
                to = DateTime.SpecifyKind(to, DateTimeKind.Utc);
                to = to.AddHours(-TimeZoneOffset);
            }
            else
            {
                // Without a usable offset, both bounds are read as server local time, and today is
                // judged against DateTime.Now.
                from = DateTime.SpecifyKind(from, DateTimeKind.Local);

                DateTime now = DateTime.Now;

                if (to.Year == now.Year && to.Month == now.Month && to.Day == now.Day)
                    to = new DateTime(to.Year, to.Month, to.Day, now.Hour, now.Minute, now.Second);
                else
                    to = new DateTime(to.Year, to.Month, to.Day, 23, 59, 59);
                to = DateTime.SpecifyKind(to, DateTimeKind.Local);
            }

            FromDay = new DateTimeOffset(from).ToUnixTimeSeconds();
            // Unlike Convert, this adds no day length, because to already holds its end-of-day or
            // current time.
            ToDay = new DateTimeOffset(to).ToUnixTimeSeconds();
        }

        /// <summary>
        /// Copies InitialDate, FinalDate and TimeZoneOffset into a ReportFilters and reuses
        /// Convert, so its empty-date and whole-day rules apply. TankId, All and ReportType are not
        /// carried over.
        /// </summary>
        public void Convert(ReportReconciliationFilters filters)
        {
            ReportFilters rept = new ReportFilters();
            rept.FromDay = filters.InitialDate;
            rept.ToDay = filters.FinalDate;
            rept.TimeZoneOffset = filters.TimeZoneOffset;
            Convert(rept);
        }
    }
}
