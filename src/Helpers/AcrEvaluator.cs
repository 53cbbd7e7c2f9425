/*
 * Measures how far a tank's calibrated volume drifts from what was actually sold. It does this by
 * comparing the tank's level-based volume drops with the sales volumes of the same periods.
 * EvaluateCalibration loads the tank's level measurements, the completed sales and the hose layout
 * from the database. It cuts the stable measurements into hourly intervals and into strap table
 * segment intervals, and totals the sales of each interval through GetSaleInTanks. EvaluatePeriod
 * then turns each interval into a variance against both the calibrated and the reference strap
 * tables. Hourly results are grouped into day evaluations and segment results are grouped per
 * strap table segment. Everything is written to the shared TankEvaluation.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace Valdelio.Helpers {
    public class AcrEvaluator {
        private readonly DataContext _context;
        private readonly IMapper _mapper;

        /// <summary>
        /// Replaced by the mapping at the start of every EvaluateCalibration call.
        /// StraptableSegment and EvaluatePeriod read its strap tables, so they only give meaningful
        /// results after that mapping has run.
        /// </summary>
        public AutocalibrationEvaluationModel TankEvaluation = new AutocalibrationEvaluationModel();

        public AcrEvaluator(DataContext context, IMapper mapper) {
            _context = context;
            _mapper = mapper;
        }

        public async Task EvaluateCalibration(AutocalibrationStatusModel tankStatus, int numberOfDays, bool diagnosticEnabled) {

            // Get and map template data
            TankEvaluation = _mapper.Map<AutocalibrationEvaluationModel>(tankStatus);

            // Get a list of measurements of the last numberOfDays
            DateTimeOffset afterDate = new DateTimeOffset(DateTime.Now);
            // Start is midnight local time, numberOfDays days back: with numberOfDays 3 and now on
            // the 10th at 14:00, it becomes the 7th at 00:00 local, then converted to Unix
            // seconds.
            afterDate = afterDate.AddDays(-numberOfDays);
            afterDate = new DateTimeOffset(afterDate.Date);
            afterDate = afterDate.ToUniversalTime();
            long startTimestamp = afterDate.ToUnixTimeSeconds();
            // Both lists must be sorted by time, because the loop below walks the sales with
            // forward-only enumerators. At most the first 45000 measurements from the start date
            // are evaluated.
            var dbMeasurements = await _context.Measurements.AsNoTracking().
                OrderBy(r => r.MeasuredOn).
                Where(r => r.MeasuredOn >= startTimestamp && r.TankNumber == tankStatus.TankNumber).
                Take(45000).
                ToListAsync();
            List<MeasurementModel> measurements = _mapper.Map<List<MeasurementModel>>(dbMeasurements);

            // Sales are not filtered by tank here. GetSaleInTanks later attributes each sale to
            // this tank through the hose map, or returns 0.
            var dbSales = await _context.Sales.AsNoTracking().
                OrderBy(r => r.TimeC).
                Where(r => r.TimeC >= startTimestamp && r.Complete == true).
                ToListAsync();

            List<HoseMaps> dbHoses = await _context.HoseMaps.ToListAsync();
            List<HoseMapModel> hoses = _mapper.Map<List<HoseMapModel>> (dbHoses);
            SiteMapModel siteMap = _mapper.Map<SiteMapModel>(hoses);

            // Evaluation is made only when there are measurement data
            if (measurements.Count > 0 && dbSales.Count > 0) {
                // Intervals holds the hour-bounded periods and statics holds the periods bounded
                // by strap table segments.
                List<AutocalibrationVariance> intervals = [];
                List<AutocalibrationVariance> statics = [];
                MeasurementModel? measurement = null;
                MeasurementModel? measurementStatic = null;
                // EndMeasurement is the previous measurement of any kind. Endstatic is the
                // previous stable one and serves as the end point of both kinds of interval.
                MeasurementModel? endMeasurement = null;
                MeasurementModel? endstatic = null;
                StraptableDetailsModel? seg = null;
                // Starts true, so the first stable measurement after initialization closes an
                // interval that starts and ends at the same reading and restarts both anchors.
                bool resetMeasurement = true;
                // Two independent enumerators, because hourly and segment intervals start at
                // different times. Each only moves forward. The first MoveNext is valid because
                // dbSales is known to be non-empty.
                var saleIterator = dbSales.GetEnumerator();
                saleIterator.MoveNext();
                var saleStatic = dbSales.GetEnumerator();
                saleStatic.MoveNext();

                // Evaluate intervals relative to sales
                foreach(var m in measurements) {
                    // The first measurement only seeds the comparison with the previous reading.
                    if(endMeasurement == null) {
                        endMeasurement = m;
                        continue;
                    }
                    // A volume rise of more than 100 since the previous reading forces both kinds
                    // of interval to close. The flag survives skipped readings until a stable one
                    // handles it.
                    if(m.ProductVolume - endMeasurement.ProductVolume > 100) {
                        resetMeasurement = true;
                    }
                    // A reading whose level moved more than 0.05 from the previous one never
                    // becomes an interval boundary; it only becomes the new comparison point.
                    if(Math.Abs(m.ProductLevel - endMeasurement.ProductLevel) > 0.05) { // only dynamic measurements
                        endMeasurement = m;
                        continue;
                    }
                    if(measurement == null) {
                        measurement = m;
                        measurementStatic = m;
                        endMeasurement = m;
                        endstatic = m;
                        seg = StraptableSegment(m.ProductLevel); // initializing static if it's the first loop
                        continue;
                    }
                    // when time/day changes or reset is true (more than 100 decaliter left)
                    if(HourOfTimestamp(m.MeasuredOn) != HourOfTimestamp(measurement.MeasuredOn) || 
                        DayOfTimestamp(m.MeasuredOn) != DayOfTimestamp(measurement.MeasuredOn) || resetMeasurement) {
                        // for the hour intervals
                        double sale = 0;
                        bool hasSale = true;
                        // Sales stamped before the interval start are skipped. This also drops any
                        // sales that fall between the end of the previous interval and this start.
                        while(hasSale && saleIterator.Current.TimeC < measurement.MeasuredOn) {
                            hasSale = saleIterator.MoveNext();
                        }
                        // Sales up to and including the last stable reading belong to this
                        // interval; the iterator stays on the first later sale.
                        while(hasSale && saleIterator.Current.TimeC <= endstatic.MeasuredOn) {
                            var s = GetSaleInTanks(saleIterator.Current, siteMap, tankStatus.TankNumber, 0);
                            if(s > 0)
                                sale += s;
                            hasSale = saleIterator.MoveNext();
                        }
                        // Once the sales run out, the whole measurement loop stops, so no interval
                        // is recorded past the last sale.
                        if(!hasSale)
                            break;
                        if(sale > 0) { // Exclude discontinuous measurements
                            var variance = EvaluatePeriod(measurement, endstatic, sale);
                            intervals.Add(variance);
                        }
                        // The current reading starts the next hourly interval.
                        measurement = m;
                    }
                    // when the measurement is outside the current segment
                    if(!IsInSegment(m.ProductLevel, seg) || resetMeasurement) {
                        // For the static intervals
                        double sale = 0;
                        bool hasSale = true;
                        // Same totalling as for the hourly intervals, but with the segment
                        // interval's own start and enumerator.
                        while(hasSale && saleStatic.Current.TimeC < measurementStatic.MeasuredOn) {
                            hasSale = saleStatic.MoveNext();
                        }
                        while(hasSale && saleStatic.Current.TimeC <= endstatic.MeasuredOn) {
                            var s = GetSaleInTanks(saleStatic.Current, siteMap, tankStatus.TankNumber, 0);
                            if(s > 0)
                                sale += s;
                            hasSale = saleStatic.MoveNext();
                        }
                        if(!hasSale)
                            break;
                        if(sale > 0) { // Exclude discontinuous measurements
                            var variance = EvaluatePeriod(measurementStatic, endstatic, sale);
                            statics.Add(variance);
                        }
                        // The new segment is the one containing the current level, or the first
                        // segment when no segment contains it.
                        measurementStatic = m;
                        seg = StraptableSegment(m.ProductLevel);
                    }
                    // Both end points advance only on stable readings.
                    resetMeasurement = false;
                    endMeasurement = m;
                    endstatic = m;
                }

                // Group hourly variances by day

                AutocalibrationVariance? dayVariance = null;
                // Consecutive hourly intervals whose start falls on the same local day of month
                // are merged into one day result.
                AutocalibrationVariance groupedVariance = new AutocalibrationVariance();
                var list = new List<double>();
                var list2 = new List<double>();
                foreach (var v in intervals) {
                    // The first interval seeds the group by copying its totals; later intervals
                    // add to them.
                    if(dayVariance == null) {
                        dayVariance = v;
                        groupedVariance.StartTime = v.StartTime;
                        groupedVariance.StartLevel = v.StartLevel;
                        groupedVariance.EndTime = v.EndTime;
                        groupedVariance.EndLevel = v.EndLevel;
                        groupedVariance.Sale = v.Sale;
                        groupedVariance.ReferenceDepletion = v.ReferenceDepletion;
                        groupedVariance.Depletion = v.Depletion;
                        list.Add(v.ReferenceVariance);
                        list2.Add(v.Variance);
                    } else {
                        // A group is added to DayEvaluations only when an interval from another
                        // day arrives. The new group then gets that interval through the additions
                        // below.
                        if (DayOfTimestamp(v.StartTime) != DayOfTimestamp(dayVariance.StartTime)) {
                            // The day's ratios are EstimatedAverage over its hourly ratios, not
                            // the ratio of the day's totals.
                            groupedVariance.ReferenceVariance = EstimatedAverage(list);
                            groupedVariance.Variance = EstimatedAverage(list2);
                            groupedVariance.NumberOfVariances = list2.Count;
                            if(diagnosticEnabled)
                                Logger.Log(Logger.MIdHelpers, Logger.Level.Info, [string.Format("  Day:{0}/{1} sale {2:F2} dref {3:F3} dcal {4:F3} var {5:P1} {6:P1}",
                                        DateTimeOffset.FromUnixTimeSeconds(groupedVariance.StartTime).LocalDateTime.ToString("MM-dd HH:mm"),
                                        DateTimeOffset.FromUnixTimeSeconds(groupedVariance.EndTime).LocalDateTime.ToString("MM-dd HH:mm"),
                                        groupedVariance.Sale, groupedVariance.ReferenceDepletion, groupedVariance.Depletion, 
                                        groupedVariance.ReferenceVariance, groupedVariance.Variance)]);
                            TankEvaluation.DayEvaluations.Add(groupedVariance);
                            dayVariance = v;
                            groupedVariance = new AutocalibrationVariance();
                            list = new List<double>();
                            list2 = new List<double>();
                            groupedVariance.StartTime = v.StartTime;
                            groupedVariance.StartLevel = v.StartLevel;
                        }
                        groupedVariance.EndTime = v.EndTime;
                        groupedVariance.EndLevel = v.EndLevel;
                        // Totals are summed, while the per-hour ratios are only collected for
                        // EstimatedAverage.
                        groupedVariance.Sale += v.Sale;
                        groupedVariance.ReferenceDepletion += v.ReferenceDepletion;
                        groupedVariance.Depletion += v.Depletion;
                        list.Add(v.ReferenceVariance);
                        list2.Add(v.Variance);

                        if(diagnosticEnabled)
                            Logger.Log(Logger.MIdHelpers, Logger.Level.Info, [string.Format("Hour:{0}/{1} at {2:F2} sale {3:F2} dref {4:F3} dcal {5:F3} var {6:P1} {7:P1}",
                                        DateTimeOffset.FromUnixTimeSeconds(v.StartTime).LocalDateTime.ToString("MM-dd HH:mm"),
                                        DateTimeOffset.FromUnixTimeSeconds(v.EndTime).LocalDateTime.ToString("HH:mm"),
                                        v.StartLevel, v.Sale, v.ReferenceDepletion, v.Depletion, v.ReferenceVariance, v.Variance)]);
                    }
                }
                
                // Compute segment evaluations from Straptable and intervals
                foreach(var seg2 in TankEvaluation.Straptable.Details) {
                    var segVar = new AutocalibrationVariance();
                    // Each segment covers (LevelMm − SegmentHeight, LevelMm]; a segment with
                    // LevelMm of 0 or less starts at 0.
                    segVar.StartLevel = seg2.LevelMm > 0 ? seg2.LevelMm - seg2.SegmentHeight : 0;
                    segVar.EndLevel = seg2.LevelMm;
                    TankEvaluation.SegmentEvaluations.Add(segVar);
                }
                foreach(var v in statics) {
                    if(diagnosticEnabled)
                        Logger.Log(Logger.MIdHelpers, Logger.Level.Info, [string.Format("SegVar:{0}/{1} at {2:F2} sale {3:F2} dref {4:F3} dcal {5:F3} var {6:P1} {7:P1}",
                                DateTimeOffset.FromUnixTimeSeconds(v.StartTime).LocalDateTime.ToString("MM-dd HH:mm"),
                                DateTimeOffset.FromUnixTimeSeconds(v.EndTime).LocalDateTime.ToString("HH:mm"),
                                v.StartLevel, v.Sale, v.ReferenceDepletion, v.Depletion, v.ReferenceVariance, v.Variance)]);
                    // Each segment interval is credited to the segment that contains its start
                    // level.
                    ApplySegmentVariance(v, TankEvaluation.SegmentEvaluations);
                }
                foreach(var sVar in TankEvaluation.SegmentEvaluations) {
                    if(diagnosticEnabled)
                        Logger.Log(Logger.MIdHelpers, Logger.Level.Info,
                            [string.Format("   Segment: at {0:F2}-{1:F2} n={2} sale {3:F2} dref {4:F3} dcal {5:F3} var {6:P1} {7:P1}",
                                sVar.StartLevel, sVar.EndLevel, sVar.NumberOfVariances, sVar.Sale, sVar.ReferenceDepletion, 
                                sVar.Depletion, sVar.ReferenceVariance, sVar.Variance)]);
                }
                // Plain mean of the daily variances, or 0 when no day was completed.
                TankEvaluation.EvaluationFactor = TankEvaluation.DayEvaluations.Count > 0 ? 
                    TankEvaluation.DayEvaluations.Sum(x => x.Variance) / TankEvaluation.DayEvaluations.Count : 0;
            
                TankEvaluation.EvaluationReferenceFactor = TankEvaluation.DayEvaluations.Count > 0 ?
                    TankEvaluation.DayEvaluations.Sum(x => x.ReferenceVariance) / TankEvaluation.DayEvaluations.Count : 0;
            }
        }

        /// <summary>
        /// Returns the sale volume attributed to tank1, or to tank2 when tank2 is non-zero. The
        /// volume is corrected by the matching nozzle offset. Returns 0 when no nozzle matches the
        /// sale's fueling position and meter, or when the sale has no volume.
        /// </summary>
        public double GetSaleInTanks(Sales dbSale, SiteMapModel siteMap, long tank1, long tank2) {
            foreach(var p in siteMap.Dispensers) {
                foreach (var h in p.Nozzles) {
                    if (h.PumpNumber == dbSale.FuelingPosition && h.HoseNumber == dbSale.MeterId) { // find exact nozzle
                        if (h.TankNumber1 == tank1 || h.TankNumber2 == tank1) {                         // for tank1 side
                            // An offset with magnitude above 0.5 is used directly as the divisor;
                            // otherwise it is a relative correction. Offset1 0.02 turns 1000 into
                            // 1000 / 1.02 ≈ 980.39, while Offset1 0.98 gives 1000 / 0.98 ≈
                            // 1020.41.
                            return dbSale.TransactionVolume.GetValueOrDefault() / (Math.Abs(h.Offset1) > 0.5 ? h.Offset1 : (1.0 + h.Offset1));
                        }
                    }
                    // With tank2 0, as EvaluateCalibration passes, only the tank1 side is checked.
                    if (tank2 == 0) continue;
                    if (h.PumpNumber == dbSale.FuelingPosition && h.HoseNumber == dbSale.MeterId) {     // same as above for tank
                        if (h.TankNumber1 == tank2 || h.TankNumber2 == tank2) {                         // on the other side
                            return dbSale.TransactionVolume.GetValueOrDefault() / (Math.Abs(h.Offset2) > 0.5 ? h.Offset2 : (1.0 + h.Offset2));
                        }
                    }
                }
            }
            // Sales from nozzles not feeding this tank count as 0 and so are excluded by the
            // caller's s > 0 test.
            return 0;
        }

        /// <summary>
        /// Uses the server's local time zone, so interval boundaries follow local hours.
        /// </summary>
        private int HourOfTimestamp(long timestamp) {
            return DateTimeOffset.FromUnixTimeSeconds(timestamp).LocalDateTime.Hour;
        }

        /// <summary>
        /// Day of month only: the same day number in different months compares equal.
        /// </summary>
        private int DayOfTimestamp(long timestamp) {
            return DateTimeOffset.FromUnixTimeSeconds(timestamp).LocalDateTime.Day;
        }

        // Determine segment of the straptable where the current measurement is located
        private StraptableDetailsModel StraptableSegment(double productLevel) {
            // Lower bound is exclusive and upper bound inclusive, matching IsInSegment and the
            // segment ranges built in EvaluateCalibration.
            foreach (var seg in TankEvaluation.Straptable.Details) {
                if (productLevel > seg.LevelMm - seg.SegmentHeight && productLevel <= seg.LevelMm) {
                    return seg;
                }
            }
            // A level outside every segment falls back to the first segment. IsInSegment then
            // fails for it, so each following stable reading closes a segment interval until the
            // level enters a segment.
            return TankEvaluation.Straptable.Details[0];
        }

        private bool IsInSegment(double productLevel, StraptableDetailsModel segment) {
            if (productLevel <= segment.LevelMm - segment.SegmentHeight || productLevel > segment.LevelMm) {
                return false;
            }
            return true;
        }

        // Ignore sides but calculate average in between middle values also excludes outlayers
        private double EstimatedAverage(List<double> data) {
            if (data.Count < 1) {
                return 0;
            }
            // With one or two values, the plain mean is used.
            if(data.Count < 3) {
                return data.Average();
            }
            var values = data.OrderBy(x => x).ToList();
            double middle = (double)(values.Count - 1) / 2;
            // Median of the sorted values. For [0.01, 0.03, 0.5], middle is 1 and the result is
            // 0.03. For [1, 2, 3, 10], middle is 1.5, so indices 1 and 2 give 2.5.
            return (values[(int)middle] + values[(int)(middle + 0.5)]) / 2;
        }

        // Loss depletion calculation, the main calculaton formula, the essential variable is variance as percentage
        // Loss evaluation variance evalatuion, the main evaluation formula, the essential variable is variance as percentage
        private AutocalibrationVariance EvaluatePeriod(MeasurementModel startMeasurement, MeasurementModel endMeasurement, double sale) {
            AutocalibrationVariance variance = new AutocalibrationVariance();
            // Guards the division by sale below; such a variance keeps all default values.
            if(sale <= 0) {
                return variance;
            }
            variance.StartTime = startMeasurement.MeasuredOn;
            variance.StartLevel = startMeasurement.ProductLevel;
            variance.EndTime = endMeasurement.MeasuredOn;
            variance.EndLevel = endMeasurement.ProductLevel;
            variance.Sale = sale;
            // Only the start reading's density chooses the coefficient.
            double tempCoef = (startMeasurement.Density < 50 || startMeasurement.Density > 780) ? 0.0085 : 0.0110; // Gasoline content assumed
            // The product level drop is converted to volume through the reference table, then the
            // volume change of the water level is taken out.
            variance.ReferenceDepletion = TankEvaluation.ReferenceStraptable.GetVolume(startMeasurement.ProductLevel) -
                    TankEvaluation.ReferenceStraptable.GetVolume(endMeasurement.ProductLevel);
            variance.ReferenceDepletion -= (TankEvaluation.ReferenceStraptable.GetVolume(startMeasurement.WaterLevel) -
                    TankEvaluation.ReferenceStraptable.GetVolume(endMeasurement.WaterLevel));
            // Thermal correction: with a depletion of 1000, coefficient 0.0110 and a drop from 15
            // to 13 degrees, 22 is subtracted, giving 978.
            variance.ReferenceDepletion -= variance.ReferenceDepletion * tempCoef * (startMeasurement.Temperature - endMeasurement.Temperature);
            // Positive when more was sold than left the tank. A sale of 1000 with a depletion of
            // 978 gives 0.022.
            variance.ReferenceVariance = (sale - variance.ReferenceDepletion) / sale;
            // Same calculation with the calibrated strap table, so Variance and ReferenceVariance
            // can be compared directly.
            variance.Depletion = TankEvaluation.Straptable.GetVolume(startMeasurement.ProductLevel) -
                    TankEvaluation.Straptable.GetVolume(endMeasurement.ProductLevel);
            variance.Depletion -= (TankEvaluation.Straptable.GetVolume(startMeasurement.WaterLevel) -
                    TankEvaluation.Straptable.GetVolume(endMeasurement.WaterLevel));
            variance.Depletion -= variance.Depletion * tempCoef * (startMeasurement.Temperature - endMeasurement.Temperature);
            variance.Variance = (sale - variance.Depletion) / sale;
            return variance;
        }

        private void ApplySegmentVariance(AutocalibrationVariance segmentVariance, List<AutocalibrationVariance> segments) {
            foreach(var segEval in segments) {
                // First segment whose range (StartLevel, EndLevel] contains the interval's start
                // level. An interval matching no segment is dropped.
                if (segmentVariance.StartLevel > segEval.StartLevel && segmentVariance.StartLevel <= segEval.EndLevel) {
                    segEval.Sale += segmentVariance.Sale;
                    segEval.ReferenceDepletion += segmentVariance.ReferenceDepletion;
                    // Ratios are recomputed from running totals, so they are sale-weighted. Sale
                    // 100 with depletion 98 plus sale 300 with depletion 297 gives (400 − 395) /
                    // 400 = 1.25%.
                    segEval.ReferenceVariance = (segEval.Sale - segEval.ReferenceDepletion) / segEval.Sale;
                    segEval.Depletion += segmentVariance.Depletion;
                    segEval.Variance = (segEval.Sale - segEval.Depletion) / segEval.Sale;
                    ++segEval.NumberOfVariances;
                    return;
                }
            }
        }
    }
}
