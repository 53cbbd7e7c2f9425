/*
 * Builds compliance summaries from stored records for three kinds of item: a unit identified by
 * LldNumber, a sensor and a tank, each for a window ending at filter.ToDay. Each method starts the
 * same way. It converts ToDay into the start of the caller's current day and current month, using
 * filter.TimeZoneOffset as whole hours when it lies in -24..24 and the server's local zone
 * otherwise. It then lays out twelve monthly entries, newest first. Next it fills 24-hour,
 * since-midnight and latest-pass figures with queries on the DataContext passed in. Finally it
 * walks the twelve months from newest to oldest, using each month's start as the end of the next
 * older window.
 */
using Valdelio.Dbsch;
using Valdelio.Models;
using System.Net.Mail;
using Quartz;
using FluentFTP;
using Renci.SshNet;
using Microsoft.EntityFrameworkCore;
using System.IO.Compression;

namespace Valdelio.Helpers
{
    public class ComplianceReports {
        /// <summary>
        /// Fills the model with counts of Result 2 and Result 3 records in the last 86400 seconds
        /// and since the caller's midnight, and with the latest Result 2 time in each of three
        /// UserLeakRateThreshold bands within FromDay..ToDay. It also records one best Result 2
        /// record per month for twelve months. Every figure starts at 0, and 0 means no matching
        /// record was found.
        /// </summary>
        public async Task<LldComplianceModel> LldComplianceReport(DataContext _context, long LldNumber, UnixTimestampFilter filter)
        {
            //создаем модель отчета соответствия
            LldComplianceModel lldCompliance = new LldComplianceModel();
            lldCompliance.LldNumber = LldNumber;
            lldCompliance.Last24h3gphPassCount = 0;
            lldCompliance.Last24h3gphFailCount = 0;
            lldCompliance.Today3gphPassCount = 0;
            lldCompliance.Today3gphFailCount = 0;
            lldCompliance.Last3gphPassDate = 0;
            lldCompliance.Last02gphPassDate = 0;
            lldCompliance.Last01gphPassDate = 0;
                        
            //определяем 24 hours date
            long last24Date = filter.ToDay - 86400;

            //определяем last midnight date
            DateTimeOffset OffsetTimeToDay = DateTimeOffset.FromUnixTimeSeconds(filter.ToDay);
            // Both branches below set lastMidnightDate to the Unix second at which the caller's
            // current day began. They also leave OffsetTimeToDay holding that day's wall-clock
            // midnight stored as a UTC value, which the month-start line after the branch reads.
            long lastMidnightDate;
            // With an explicit offset, ToDay is shifted into wall-clock time, truncated to
            // midnight and shifted back. Example: ToDay at 23:30 UTC with offset +3 becomes 02:30
            // on the next day. That day's midnight minus 3 hours is 21:00 UTC, so lastMidnightDate
            // is 2.5 hours before ToDay.
            if (filter.TimeZoneOffset >= -24 && filter.TimeZoneOffset <= 24) {
                OffsetTimeToDay = OffsetTimeToDay.AddHours(filter.TimeZoneOffset);
                DateTime MidnightOffsetDateTime = new DateTime(OffsetTimeToDay.Year, OffsetTimeToDay.Month, OffsetTimeToDay.Day, 0, 0, 0, DateTimeKind.Utc);
                OffsetTimeToDay = new DateTimeOffset(MidnightOffsetDateTime, TimeSpan.Zero);
                DateTimeOffset OffsetDateTimeMidnight = OffsetTimeToDay.AddHours(-filter.TimeZoneOffset);
                lastMidnightDate = OffsetDateTimeMidnight.ToUnixTimeSeconds();
            }
            else {
                // Outside -24..24 the offset is ignored and the server's local zone decides
                // midnight. Casting the Local-kind DateTime to DateTimeOffset applies the local
                // offset in force on that date. SpecifyKind then relabels the same wall-clock
                // value as UTC, so that later Year and Month reads follow the local calendar.
                OffsetTimeToDay = TimeZoneInfo.ConvertTime(OffsetTimeToDay, TimeZoneInfo.Local);
                DateTime MidnightOffsetDateTime = new DateTime(OffsetTimeToDay.Year, OffsetTimeToDay.Month, OffsetTimeToDay.Day, 0, 0, 0, DateTimeKind.Local);
                lastMidnightDate = ((DateTimeOffset)MidnightOffsetDateTime).ToUnixTimeSeconds();
                MidnightOffsetDateTime = DateTime.SpecifyKind(MidnightOffsetDateTime, DateTimeKind.Utc);
                OffsetTimeToDay = new DateTimeOffset(MidnightOffsetDateTime, TimeSpan.Zero);
            }

            // Truncates to the first of the caller's month. From here on, OffsetTimeToDay is a
            // wall-clock month start that the loop steps back one month per pass.
            DateTime OffsetDateTimeStartMounth = new DateTime(OffsetTimeToDay.Year, OffsetTimeToDay.Month, 1, 0, 0, 0, DateTimeKind.Utc);
            OffsetTimeToDay = new DateTimeOffset(OffsetDateTimeStartMounth, TimeSpan.Zero);

            // Entry i gets the start of the month i months before the current one, so entry 0 is
            // the current, partial month and entry 11 the oldest. The best-pass loop later depends
            // on this newest-first order.
            for (long i = 0; i < 12; i++) {
                //заполняем last 12 Months Best Pass из filter.FromMonth
                LldComplianceTestModel lldComplianceTest = new LldComplianceTestModel();
                lldComplianceTest.Id = i;
                if (filter.TimeZoneOffset >= -24 && filter.TimeZoneOffset <= 24) {
                    // Subtracting the offset turns the wall-clock month start back into a real
                    // instant. For example, 00:00 on the first of the month with offset +3 gives
                    // 21:00 UTC on the previous day.
                    DateTimeOffset OffsetDateTimeMidnight = OffsetTimeToDay.AddHours(-filter.TimeZoneOffset);
                    lldComplianceTest.PeriodStartDate = OffsetDateTimeMidnight.ToUnixTimeSeconds();
                }
                else {
                    // In the local-zone branch each month start is converted with the offset valid
                    // on that date. Months on either side of a daylight-saving change can
                    // therefore get different offsets.
                    DateTime OffsetDateTimeStartMounth1 = new DateTime(OffsetTimeToDay.Year, OffsetTimeToDay.Month, 1, 0, 0, 0, DateTimeKind.Local);
                    lldComplianceTest.PeriodStartDate = ((DateTimeOffset)OffsetDateTimeStartMounth1).ToUnixTimeSeconds();
                    OffsetDateTimeStartMounth1 = DateTime.SpecifyKind(OffsetDateTimeStartMounth1, DateTimeKind.Utc);
                    OffsetTimeToDay = new DateTimeOffset(OffsetDateTimeStartMounth1, TimeSpan.Zero);
                }
                //переходим на предыдущий месяц
                OffsetTimeToDay = OffsetTimeToDay.AddMonths(-1);
                //по умолчанию нет отчетов
                lldComplianceTest.Date = 0;
                // Date 0 marks the month as having no qualifying record; the best-pass loop
                // overwrites it only when a record is found.
                lldComplianceTest.UserLeakRateThreshold = 0;
                //добавляем
                lldCompliance.Last12MonthsBestPass.Add(lldComplianceTest);
            }

            //threshold 0.2 Gph: 0.037854118*150.0
            double leakRateThreshold02_30 = 0.037854118 * 150.0;
            //threshold 0.1 Gph
            double leakRateThreshold01_02 = 0.5678117676;

            //      Last 24 Hours
            //last 24 hours 2Gph pass
            lldCompliance.Last24h3gphPassCount = await _context.LldLeakages.AsNoTracking().Where(r => r.LldNumber == LldNumber && r.FinalTime >= last24Date && r.FinalTime <= filter.ToDay && r.Result == 2 && r.UserLeakRateThreshold >= leakRateThreshold02_30).OrderByDescending(r => r.FinalTime).CountAsync();
            //today 2Gph pass
            lldCompliance.Today3gphPassCount = await _context.LldLeakages.AsNoTracking().Where(r => r.LldNumber == LldNumber && r.FinalTime >= lastMidnightDate && r.FinalTime <= filter.ToDay && r.Result == 2 && r.UserLeakRateThreshold >= leakRateThreshold02_30).OrderByDescending(r => r.FinalTime).CountAsync();
            //last 24 hours 2Gph fail
            lldCompliance.Last24h3gphFailCount = await _context.LldLeakages.AsNoTracking().Where(r => r.LldNumber == LldNumber && r.FinalTime >= last24Date && r.FinalTime <= filter.ToDay && r.Result == 3 && r.UserLeakRateThreshold >= leakRateThreshold02_30).OrderByDescending(r => r.FinalTime).CountAsync();
            //today 2Gph fail
            lldCompliance.Today3gphFailCount = await _context.LldLeakages.AsNoTracking().Where(r => r.LldNumber == LldNumber && r.FinalTime >= lastMidnightDate && r.FinalTime <= filter.ToDay && r.Result == 3 && r.UserLeakRateThreshold >= leakRateThreshold02_30).OrderByDescending(r => r.FinalTime).CountAsync();
            //      Last 24 Hours

            //      Best Leak Test
            //get the lldReport's 2gph Pass Date.
            LldLeakages? bestLeakTest = await _context.LldLeakages.AsNoTracking().Where(r => r.LldNumber == LldNumber && r.FinalTime >= filter.FromDay && r.FinalTime <= filter.ToDay && r.Result == 2 && r.UserLeakRateThreshold >= leakRateThreshold02_30).OrderByDescending(r => r.FinalTime).FirstOrDefaultAsync();
            // The bands are disjoint. leakRateThreshold02_30 evaluates to 0.037854118 × 150 =
            // 5.6781177, and leakRateThreshold01_02 (0.5678117676) is one tenth of that. A Result
            // 2 record therefore meets exactly one of these conditions: at least 5.678, from 0.568
            // up to 5.678, or below 0.568. The four counts above use only the top band. Each of
            // these lookups sorts by FinalTime descending, so it returns the latest record in
            // FromDay..ToDay.
            if (bestLeakTest != null) {
                // FinalTime is nullable, and a null time is stored as 0, the same value as not
                // found.
                lldCompliance.Last3gphPassDate = bestLeakTest.FinalTime ?? 0;
            }
            //get the lldReport's 0.2gph Pass Date.
            LldLeakages? bestLeakTest2 = await _context.LldLeakages.AsNoTracking().Where(r => r.LldNumber == LldNumber && r.FinalTime >= filter.FromDay && r.FinalTime <= filter.ToDay && r.Result == 2 && r.UserLeakRateThreshold >= leakRateThreshold01_02 && r.UserLeakRateThreshold < leakRateThreshold02_30).OrderByDescending(r => r.FinalTime).FirstOrDefaultAsync();
            if (bestLeakTest2 != null) {
                lldCompliance.Last02gphPassDate = bestLeakTest2.FinalTime ?? 0;
            }
            //get the lldReport's 0.1gph Pass Date.
            LldLeakages? bestLeakTest3 = await _context.LldLeakages.AsNoTracking().Where(r => r.LldNumber == LldNumber && r.FinalTime >= filter.FromDay && r.FinalTime <= filter.ToDay && r.Result == 2 && r.UserLeakRateThreshold < leakRateThreshold01_02).OrderByDescending(r => r.FinalTime).FirstOrDefaultAsync();
            if (bestLeakTest3 != null) {
                lldCompliance.Last01gphPassDate = bestLeakTest3.FinalTime ?? 0;
            }

            //      Best Leak Test 
            //      Last 12 Months Best Pass
            //начинаем расчет пройденных тестов за последние 12 месяцев

            //ограничение отчета
            long firstReportEverDate = filter.FromDay;
            // lastReportDate is an exclusive upper bound, and adding 1 keeps a record stamped
            // exactly at ToDay inside the newest month's window.
            long lastReportDate = filter.ToDay + 1;
            // Takes the earliest Result 2 record of any band in FromDay..ToDay. If none exists,
            // firstReportEverDate stays at FromDay.
            LldLeakages? firstReportEver = await _context.LldLeakages.AsNoTracking().Where(r => r.LldNumber == LldNumber && r.FinalTime >= filter.FromDay && r.FinalTime <= filter.ToDay && r.Result == 2).OrderBy(r => r.FinalTime).FirstOrDefaultAsync();
            if (firstReportEver != null) {
                firstReportEverDate = firstReportEver.FinalTime ?? 0;
            }

            for (int i = 0; i < 12; i++) {
                // Stops once the earliest pass is at or after the current window's end; this entry
                // and all older ones keep Date 0. Example: if the earliest pass lies in the month
                // of entry 2, the window for i = 2 ends at entry 1's start, which is after the
                // pass, so the loop continues. At i = 3 the end is entry 2's start, which is at or
                // before the pass, so entries 3..11 stay empty.
                if (firstReportEverDate >= lastReportDate) {
                    break;
                }

                // The lowest band is preferred. This takes the earliest Result 2 record in the
                // window with a threshold below 0.568; only if there is none does it try the
                // middle band, and only then the top band. The month thus shows the smallest band
                // met, dated at its first occurrence, not its latest.
                LldLeakages? actBestLeakTest = await _context.LldLeakages.AsNoTracking().Where(r => r.LldNumber == LldNumber && r.FinalTime >= lldCompliance.Last12MonthsBestPass[i].PeriodStartDate && r.FinalTime < lastReportDate && r.Result == 2 && r.UserLeakRateThreshold < leakRateThreshold01_02).OrderBy(r => r.FinalTime).FirstOrDefaultAsync();
                if (actBestLeakTest != null) {
                    lldCompliance.Last12MonthsBestPass[i].Date = actBestLeakTest.FinalTime ?? 0;
                    lldCompliance.Last12MonthsBestPass[i].UserLeakRateThreshold = actBestLeakTest.UserLeakRateThreshold ?? 0;
                }
                //если получили отчет то устанавливаем дату предыдущего случая в конец интервала (act)
                if (lldCompliance.Last12MonthsBestPass[i].Date != 0) {
                    // Every path through this if/else moves lastReportDate to this entry's start,
                    // so the next entry's window is exactly the preceding calendar month and
                    // windows never overlap.
                    lastReportDate = lldCompliance.Last12MonthsBestPass[i].PeriodStartDate;
                }
                else {
                    //предыдущего отчета не существует
                    LldLeakages? actBestLeakTest2 = await _context.LldLeakages.AsNoTracking().Where(r => r.LldNumber == LldNumber && r.FinalTime >= lldCompliance.Last12MonthsBestPass[i].PeriodStartDate && r.FinalTime < lastReportDate && r.Result == 2 && r.UserLeakRateThreshold >= leakRateThreshold01_02 && r.UserLeakRateThreshold < leakRateThreshold02_30).OrderBy(r => r.FinalTime).FirstOrDefaultAsync();
                    if (actBestLeakTest2 != null) {
                        lldCompliance.Last12MonthsBestPass[i].Date = actBestLeakTest2.FinalTime ?? 0;
                        lldCompliance.Last12MonthsBestPass[i].UserLeakRateThreshold = actBestLeakTest2.UserLeakRateThreshold ?? 0;
                    }
                    //если получили отчет то устанавливаем дату предыдущего случая в конец интервала (act)
                    if (lldCompliance.Last12MonthsBestPass[i].Date != 0) {
                        lastReportDate = lldCompliance.Last12MonthsBestPass[i].PeriodStartDate;
                    }
                    else {
                        //предыдущего отчета не существует
                        LldLeakages? actBestLeakTest3 = await _context.LldLeakages.AsNoTracking().Where(r => r.LldNumber == LldNumber && r.FinalTime >= lldCompliance.Last12MonthsBestPass[i].PeriodStartDate && r.FinalTime < lastReportDate && r.Result == 2 && r.UserLeakRateThreshold >= leakRateThreshold02_30).OrderBy(r => r.FinalTime).FirstOrDefaultAsync();
                        if (actBestLeakTest3 != null) {
                            lldCompliance.Last12MonthsBestPass[i].Date = actBestLeakTest3.FinalTime ?? 0;
                            lldCompliance.Last12MonthsBestPass[i].UserLeakRateThreshold = actBestLeakTest3.UserLeakRateThreshold ?? 0;
                        }
                        // This is set even when no band matched, so an empty month still moves the
                        // window back by one month.
                        lastReportDate = lldCompliance.Last12MonthsBestPass[i].PeriodStartDate;
                    }
                }
            }
            //      Last 12 Months Best Pass

            return lldCompliance;
        }

        /// <summary>
        /// Returns alarm counts for the last 86400 seconds, since the caller's midnight, and for
        /// each of twelve months. A count is the number of records with a nonzero SensorStatusSet
        /// in the window, plus one when the newest set-or-clear record before the window has a
        /// nonzero SensorStatus, meaning the state was already active as the window began. 99999 is
        /// a sentinel for a period that does not start after the sensor's creation time.
        /// </summary>
        public async Task<SensorComplianceModel> SensorComplianceReport(DataContext _context, long SensorNumber, UnixTimestampFilter filter) {
            //Sensor Created At
            Sensors? sens = await _context.Sensors.AsNoTracking().Where(r => r.SensorNumber == SensorNumber).FirstOrDefaultAsync();
            long SensorCreatedAt = 0;
            if (sens != null) {
                // When no sensor row is found, SensorCreatedAt stays 0, so every period counts as
                // after creation. new DateTimeOffset(DateTime) uses a zero offset for Utc-kind
                // values and the server's local offset otherwise, so the Kind read from the
                // database affects the result.
                DateTime SensorCreated = sens.CreatedAt.Value;
                SensorCreatedAt = new DateTimeOffset(SensorCreated).ToUnixTimeSeconds();
            }

            //создаем модель отчета соответствия
            SensorComplianceModel sensorCompliance = new SensorComplianceModel();
            sensorCompliance.SensorNumber = SensorNumber;
            sensorCompliance.Last24hAlarmCount = 0;
            sensorCompliance.TodayAlarmCount = 0;

            //определяем 24 hours date
            long last24Date = filter.ToDay - 86400;

            //определяем last midnight date
            DateTimeOffset OffsetTimeToDay = DateTimeOffset.FromUnixTimeSeconds(filter.ToDay);
            long lastMidnightDate;
            // Same midnight and month-start calculation as in LldComplianceReport; a change to one
            // should be made to all three methods.
            if (filter.TimeZoneOffset >= -24 && filter.TimeZoneOffset <= 24) {
                OffsetTimeToDay = OffsetTimeToDay.AddHours(filter.TimeZoneOffset);
                DateTime MidnightOffsetDateTime = new DateTime(OffsetTimeToDay.Year, OffsetTimeToDay.Month, OffsetTimeToDay.Day, 0, 0, 0, DateTimeKind.Utc);
                OffsetTimeToDay = new DateTimeOffset(MidnightOffsetDateTime, TimeSpan.Zero);
                DateTimeOffset OffsetDateTimeMidnight = OffsetTimeToDay.AddHours(-filter.TimeZoneOffset);
                lastMidnightDate = OffsetDateTimeMidnight.ToUnixTimeSeconds();
            }
            else {
                OffsetTimeToDay = TimeZoneInfo.ConvertTime(OffsetTimeToDay, TimeZoneInfo.Local);
                DateTime MidnightOffsetDateTime = new DateTime(OffsetTimeToDay.Year, OffsetTimeToDay.Month, OffsetTimeToDay.Day, 0, 0, 0, DateTimeKind.Local);
                lastMidnightDate = ((DateTimeOffset)MidnightOffsetDateTime).ToUnixTimeSeconds();
                MidnightOffsetDateTime = DateTime.SpecifyKind(MidnightOffsetDateTime, DateTimeKind.Utc);
                OffsetTimeToDay = new DateTimeOffset(MidnightOffsetDateTime, TimeSpan.Zero);
            }

            DateTime OffsetDateTimeStartMounth = new DateTime(OffsetTimeToDay.Year, OffsetTimeToDay.Month, 1, 0, 0, 0, DateTimeKind.Utc);
            OffsetTimeToDay = new DateTimeOffset(OffsetDateTimeStartMounth, TimeSpan.Zero);

            for (long i = 0; i < 12; i++) {
                //заполняем last 12 Months Best Pass из filter.FromMonth
                SensorCompliancePeriodModel sensorCompliancePeriod = new SensorCompliancePeriodModel();
                sensorCompliancePeriod.Id = i;
                if (filter.TimeZoneOffset >= -24 && filter.TimeZoneOffset <= 24) {
                    DateTimeOffset OffsetDateTimeMidnight = OffsetTimeToDay.AddHours(-filter.TimeZoneOffset);
                    sensorCompliancePeriod.PeriodStartDate = OffsetDateTimeMidnight.ToUnixTimeSeconds();
                }
                else {
                    DateTime OffsetDateTimeStartMounth1 = new DateTime(OffsetTimeToDay.Year, OffsetTimeToDay.Month, 1, 0, 0, 0, DateTimeKind.Local);
                    sensorCompliancePeriod.PeriodStartDate = ((DateTimeOffset)OffsetDateTimeStartMounth1).ToUnixTimeSeconds();
                    OffsetDateTimeStartMounth1 = DateTime.SpecifyKind(OffsetDateTimeStartMounth1, DateTimeKind.Utc);
                    OffsetTimeToDay = new DateTimeOffset(OffsetDateTimeStartMounth1, TimeSpan.Zero);
                }
                //переходим на предыдущий месяц
                OffsetTimeToDay = OffsetTimeToDay.AddMonths(-1);
                //устанавливаем соответствие
                if (SensorCreatedAt < sensorCompliancePeriod.PeriodStartDate) {
                    sensorCompliancePeriod.AlarmCount = 0;
                }
                else {
                    sensorCompliancePeriod.AlarmCount = 99999;
                }
                //добавляем
                sensorCompliance.Last12Months.Add(sensorCompliancePeriod);
            }

            //      Last 24 Hours
            if (SensorCreatedAt < last24Date) {
                //last 24 hours set count
                sensorCompliance.Last24hAlarmCount = await _context.SensorAlarms.AsNoTracking().Where(r => r.SensorNumber == SensorNumber && r.MeasuredOn >= last24Date && r.MeasuredOn <= filter.ToDay && r.SensorStatusSet != 0 && (r.SensorStatusSet != 0 || r.SensorStatusClear != 0)).CountAsync();
                //last 24 hours last alarm
                SensorAlarms? LastalarmReport = await _context.SensorAlarms.AsNoTracking().Where(r => r.SensorNumber == SensorNumber && r.MeasuredOn < last24Date && (r.SensorStatusSet != 0 || r.SensorStatusClear != 0)).OrderByDescending(r => r.MeasuredOn).FirstOrDefaultAsync();
                // The count above covers last24Date through ToDay inclusive. This lookup takes the
                // newest set-or-clear record strictly before last24Date, and a nonzero
                // SensorStatus on it adds one for the carried-in state. Example: two set records
                // in the window plus a prior record with a nonzero status give 3.
                if (LastalarmReport != null) {
                    if (LastalarmReport.SensorStatus != 0) {
                        sensorCompliance.Last24hAlarmCount++;
                    }
                }
            }
            else {
                // The sensor did not exist for the whole 24 hours, so the sentinel replaces a
                // count.
                sensorCompliance.Last24hAlarmCount = 99999;
            }
            //      Last 24 Hours

            //      Today Leak test
            if (SensorCreatedAt < lastMidnightDate) {
                //today set count
                sensorCompliance.TodayAlarmCount = await _context.SensorAlarms.AsNoTracking().Where(r => r.SensorNumber == SensorNumber && r.MeasuredOn >= lastMidnightDate && r.MeasuredOn <= filter.ToDay && r.SensorStatusSet != 0 && (r.SensorStatusSet != 0 || r.SensorStatusClear != 0)).CountAsync();
                //today last alarm
                SensorAlarms? LastalarmReport = await _context.SensorAlarms.AsNoTracking().Where(r => r.SensorNumber == SensorNumber && r.MeasuredOn < lastMidnightDate && (r.SensorStatusSet != 0 || r.SensorStatusClear != 0)).OrderByDescending(r => r.MeasuredOn).FirstOrDefaultAsync();
                // Same carry-in rule as the 24-hour figure, with the window starting at
                // lastMidnightDate.
                if (LastalarmReport != null) {
                    if (LastalarmReport.SensorStatus != 0) {
                        sensorCompliance.TodayAlarmCount++;
                    }
                }
            }
            else {
                // Created at or after the caller's midnight, so today's figure gets the sentinel.
                sensorCompliance.TodayAlarmCount = 99999;
            }
            //      Today Leak test

            //      Last 12 Months Pass/Fail
            //начинаем расчет сработавших датчиков за последние 12 месяцев

            long periodEndDate = filter.ToDay + 1;
            // periodEndDate is exclusive. Entry 0 runs to ToDay + 1, and each older entry ends
            // where the newer entry before it starts.
            for (int i = 0; i < 12; i++) {
                if (i > 0) {
                    periodEndDate = sensorCompliance.Last12Months[i - 1].PeriodStartDate;
                }
                // Entries marked 99999 in the setup loop are skipped and keep the sentinel; all
                // others are replaced by a real count.
                if (sensorCompliance.Last12Months[i].AlarmCount != 99999) {
                    sensorCompliance.Last12Months[i].AlarmCount = await _context.SensorAlarms.AsNoTracking().Where(r => r.SensorNumber == SensorNumber && r.MeasuredOn >= sensorCompliance.Last12Months[i].PeriodStartDate && r.MeasuredOn < periodEndDate && r.SensorStatusSet != 0 && (r.SensorStatusSet != 0 || r.SensorStatusClear != 0)).CountAsync();
                    //месяц last
                    SensorAlarms? LastalarmReport = await _context.SensorAlarms.AsNoTracking().Where(r => r.SensorNumber == SensorNumber && r.MeasuredOn < sensorCompliance.Last12Months[i].PeriodStartDate && (r.SensorStatusSet != 0 || r.SensorStatusClear != 0)).OrderByDescending(r => r.MeasuredOn).FirstOrDefaultAsync();
                    
                    // The carry-in check looks before the month's start with no lower bound, so a
                    // state set long ago still adds one to every later month.
                    if (LastalarmReport != null) {
                        if(LastalarmReport.SensorStatus != 0) {
                            sensorCompliance.Last12Months[i].AlarmCount++;
                        }
                    }
                }
            }
            //      Last 12 Months Pass/Fail

            return sensorCompliance;
        }

        /// <summary>
        /// Returns these pass dates: the latest pass with AutoLeakTestType 2 and LeakThreshold 1
        /// since FromDay; the latest threshold-0 and threshold-1 passes with type at most 1; the
        /// first threshold-0 pass of the year; and a best pass for each of twelve months. Unlike
        /// the other two methods, it reads the Passed records once and filters them in memory.
        /// </summary>
        public async Task<TankComplianceModel> TankComplianceReport(DataContext _context, long TankNumber, UnixTimestampFilter filter)
        {
            //создаем модель отчета соответствия
            TankComplianceModel tankCompliance = new TankComplianceModel();
            tankCompliance.TankNumber = TankNumber;
            tankCompliance.LastCsldPassDate = 0;
            tankCompliance.Last02gphPassDate = 0;
            tankCompliance.Last01gphPassDate = 0;
            tankCompliance.Annual01gphPassDate = 0;
            
            //определяем 24 hours date
            long last24Date = filter.ToDay - 86400;

            //определяем last midnight date
            DateTimeOffset OffsetTimeToDay = DateTimeOffset.FromUnixTimeSeconds(filter.ToDay);
            long lastMidnightDate;
            if (filter.TimeZoneOffset >= -24 && filter.TimeZoneOffset <= 24)
            {
                OffsetTimeToDay = OffsetTimeToDay.AddHours(filter.TimeZoneOffset);
                DateTime MidnightOffsetDateTime = new DateTime(OffsetTimeToDay.Year, OffsetTimeToDay.Month, OffsetTimeToDay.Day, 0, 0, 0, DateTimeKind.Utc);
                OffsetTimeToDay = new DateTimeOffset(MidnightOffsetDateTime, TimeSpan.Zero);
                DateTimeOffset OffsetDateTimeMidnight = OffsetTimeToDay.AddHours(-filter.TimeZoneOffset);
                lastMidnightDate = OffsetDateTimeMidnight.ToUnixTimeSeconds();
            }
            else
            {
                OffsetTimeToDay = TimeZoneInfo.ConvertTime(OffsetTimeToDay, TimeZoneInfo.Local);
                DateTime MidnightOffsetDateTime = new DateTime(OffsetTimeToDay.Year, OffsetTimeToDay.Month, OffsetTimeToDay.Day, 0, 0, 0, DateTimeKind.Local);
                lastMidnightDate = ((DateTimeOffset)MidnightOffsetDateTime).ToUnixTimeSeconds();
                MidnightOffsetDateTime = DateTime.SpecifyKind(MidnightOffsetDateTime, DateTimeKind.Utc);
                OffsetTimeToDay = new DateTimeOffset(MidnightOffsetDateTime, TimeSpan.Zero);
            }

            DateTime OffsetDateTimeStartMounth = new DateTime(OffsetTimeToDay.Year, OffsetTimeToDay.Month, 1, 0, 0, 0, DateTimeKind.Utc);
            OffsetTimeToDay = new DateTimeOffset(OffsetDateTimeStartMounth, TimeSpan.Zero);

            // olderDate becomes the earliest of FromDay, the oldest month start (entry 11) and the
            // year start, so that the single query below covers every window used later.
            long olderDate = filter.FromDay;
            for (long i = 0; i < 12; i++)
            {
                //заполняем last 12 Months Best Pass из filter.FromMonth
                TankComplianceTestModel tankComplianceTest = new TankComplianceTestModel();
                tankComplianceTest.Id = i;
                if (filter.TimeZoneOffset >= -24 && filter.TimeZoneOffset <= 24)
                {
                    DateTimeOffset OffsetDateTimeMidnight = OffsetTimeToDay.AddHours(-filter.TimeZoneOffset);
                    tankComplianceTest.PeriodStartDate = OffsetDateTimeMidnight.ToUnixTimeSeconds();
                }
                else
                {
                    DateTime OffsetDateTimeStartMounth1 = new DateTime(OffsetTimeToDay.Year, OffsetTimeToDay.Month, 1, 0, 0, 0, DateTimeKind.Local);
                    tankComplianceTest.PeriodStartDate = ((DateTimeOffset)OffsetDateTimeStartMounth1).ToUnixTimeSeconds();
                    OffsetDateTimeStartMounth1 = DateTime.SpecifyKind(OffsetDateTimeStartMounth1, DateTimeKind.Utc);
                    OffsetTimeToDay = new DateTimeOffset(OffsetDateTimeStartMounth1, TimeSpan.Zero);
                }

                if (i == 11) {
                    olderDate = tankComplianceTest.PeriodStartDate > olderDate ? olderDate : tankComplianceTest.PeriodStartDate;
                }
                
                //переходим на предыдущий месяц
                OffsetTimeToDay = OffsetTimeToDay.AddMonths(-1);
                //по умолчанию нет отчетов
                tankComplianceTest.Date = 0;
                tankComplianceTest.UserLeakRateThreshold = 0;
                //добавляем
                tankCompliance.Last12MonthsBestPass.Add(tankComplianceTest);
            }

            //год
            DateTimeOffset startYearOffset = DateTimeOffset.FromUnixTimeSeconds(filter.ToDay);
            // The year is taken from ToDay in UTC, not in the caller's zone. new DateTimeOffset on
            // this Unspecified-kind DateTime applies the server's local offset, so startYear is
            // local-clock midnight on January 1.
            int actualYear = startYearOffset.Year;
            DateTime startYearDateTime = new DateTime(actualYear, 1, 1);
            startYearOffset = new DateTimeOffset(startYearDateTime);
            long startYear = startYearOffset.ToUnixTimeSeconds();

            olderDate = startYear > olderDate ? olderDate : startYear;

            //      Last 12 Months Best Pass
            //begin calculate tests for last 12 Months Best Pass
            //
            int lastLeakTestType = 0;
            // One query returns Passed == true rows from olderDate to ToDay, newest first. Every
            // later lookup filters this list, so a new lookup reaching before olderDate would
            // silently find nothing.
            List<Leakages> leaks = await _context.Leakages.AsNoTracking().Where(r => r.TankNumber == TankNumber && r.FinalTime >= olderDate && r.FinalTime <= filter.ToDay && r.Passed == true).OrderByDescending(r => r.FinalTime).ToListAsync();

            //      Last Csld Leak Test
            //получаем последний CSLD
            Leakages? lastLeakTest = leaks.Where(r => r.FinalTime >= filter.FromDay && r.AutoLeakTestType == 2 && r.LeakThreshold == 1).OrderByDescending(r => r.FinalTime).FirstOrDefault();
            // The lookups below are already newest first, so FirstOrDefault returns the latest
            // match since FromDay.
            if (lastLeakTest != null)
            {
                tankCompliance.LastCsldPassDate = lastLeakTest.FinalTime ?? 0;
            }
            //      Last Csld Leak Test

            //      Last 0.1gph Leak Test
            //получаем последний 0.1gph
            lastLeakTest = leaks.Where(r => r.FinalTime >= filter.FromDay && r.LeakThreshold == 0 && r.AutoLeakTestType <= 1).OrderByDescending(r => r.FinalTime).FirstOrDefault();
            if (lastLeakTest != null)
            {
                tankCompliance.Last01gphPassDate = lastLeakTest.FinalTime ?? 0;
            }
            //      Last 0.1gph Leak Test

            //      Last 0.2gph Leak Test
            //получаем последний 0.2gph
            lastLeakTest = leaks.Where(r => r.FinalTime >= filter.FromDay && r.LeakThreshold == 1 && r.AutoLeakTestType <= 1).OrderByDescending(r => r.FinalTime).FirstOrDefault();
            if (lastLeakTest != null)
            {
                tankCompliance.Last02gphPassDate = lastLeakTest.FinalTime ?? 0;
            }
            //      Last 0.2gph Leak Test

            //      Year 0.1gph Leak Test
            //получаем первый 0.1gph для данного года
            lastLeakTest = leaks.Where(r => r.FinalTime >= startYear && r.LeakThreshold == 0 && r.AutoLeakTestType <= 1).OrderBy(r => r.FinalTime).FirstOrDefault();
            // Ascending order picks the first threshold-0 pass since startYear. startYear can fall
            // before FromDay, so this date may lie outside the filter range.
            if (lastLeakTest != null)
            {
                tankCompliance.Annual01gphPassDate = lastLeakTest.FinalTime ?? 0;
            }
            //      Year 0.1gph Leak Test

            //ограничение отчета
            long firstReportEverDate = filter.FromDay;
            // Takes the earliest Passed record of any type since FromDay, which drives the same
            // early stop as in LldComplianceReport.
            lastLeakTest = leaks.Where(r => r.FinalTime >= filter.FromDay).OrderBy(r => r.FinalTime).FirstOrDefault();
            if (lastLeakTest != null)
            {
                firstReportEverDate = lastLeakTest.FinalTime ?? 0;
            }
            long lastReportDate = filter.ToDay + 1;

            for (int i = 0; i < 12; i++)
            {
                // Months that end at or before the earliest pass keep Date 0. See the trace in
                // LldComplianceReport.
                if (firstReportEverDate >= lastReportDate) {
                    break;
                }

                // The sort on LeakThreshold then FinalTime makes threshold 0 win over 1 whatever
                // the dates, and then picks the earliest. Only AutoLeakTestType 0 or 1 qualifies
                // here. Threshold 0 is reported as 0.37854118 and threshold 1 as 0.75708236.
                lastLeakTest = leaks.Where(r => r.FinalTime >= tankCompliance.Last12MonthsBestPass[i].PeriodStartDate && r.FinalTime < lastReportDate && r.LeakThreshold <= 1 && r.AutoLeakTestType <= 1).OrderBy(r => r.LeakThreshold).ThenBy(r => r.FinalTime).FirstOrDefault();
                if (lastLeakTest != null)
                {
                    tankCompliance.Last12MonthsBestPass[i].Date = lastLeakTest.FinalTime ?? 0;
                    tankCompliance.Last12MonthsBestPass[i].LeakTestType = lastLeakTest.AutoLeakTestType ?? 0;
                    tankCompliance.Last12MonthsBestPass[i].UserLeakRateThreshold = lastLeakTest.LeakThreshold == null ? 0 : lastLeakTest.LeakThreshold == 0 ? 0.37854118 : 0.75708236;
                }

                //если получили отчет то устанавливаем дату предыдущего случая в конец интервала (act)
                if (tankCompliance.Last12MonthsBestPass[i].Date != 0)
                {
                    lastReportDate = tankCompliance.Last12MonthsBestPass[i].PeriodStartDate;
                }
                else
                {
                    //предыдущего отчета не существует
                    lastLeakTest = leaks.Where(r => r.FinalTime >= tankCompliance.Last12MonthsBestPass[i].PeriodStartDate && r.FinalTime < lastReportDate && r.LeakThreshold == 1 && r.AutoLeakTestType == 2).OrderBy(r => r.FinalTime).FirstOrDefault();
                    // As a fallback, a type-2 test at threshold 1 is reported with the threshold-1
                    // value and LeakTestType 2.
                    if (lastLeakTest != null)
                    {
                        tankCompliance.Last12MonthsBestPass[i].Date = lastLeakTest.FinalTime ?? 0;
                        tankCompliance.Last12MonthsBestPass[i].UserLeakRateThreshold = lastLeakTest.LeakThreshold == null ? 0 : 0.75708236;
                    }

                    if (tankCompliance.Last12MonthsBestPass[i].Date != 0) {
                        tankCompliance.Last12MonthsBestPass[i].LeakTestType = 2;
                    }

                    // This is set whether or not the fallback matched, so each next window is
                    // exactly the preceding month.
                    lastReportDate = tankCompliance.Last12MonthsBestPass[i].PeriodStartDate;
                }
            }
            //      Last 12 Months Best Pass
            
            return tankCompliance;
        }
    }
}
