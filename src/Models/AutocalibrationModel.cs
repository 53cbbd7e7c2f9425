/*
 * Describes automatic tank calibration in three layers, each inheriting the one before. The base
 * record holds one run's tank, time span, progress and strap table id. The status model adds
 * segment and cycle settings plus the current and reference strap tables. The evaluation model
 * adds per-day and per-segment variance rows and two factors. The status model can also test
 * whether a given strap table holds the same level-to-volume rows as its own.
 */
using Valdelio.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Valdelio.Models
{
    public class AutocalibrationModel
    {
        public long TankNumber { get; set; }
        public long InitialTime { get; set; }
        public long FinalTime { get; set; }
        public long CalculatedOn { get; set; }
        public long CalibrationStatus { get; set; }
        public string State { get; set; } = "";
        public long NumberOfCompletedSegments { get; set; }
        public double CompletedPercent { get; set; }
        public long StraptableId { get; set; }
    }

    public class AutocalibrationStatusModel : AutocalibrationModel
    {
        public long NumberOfCalibrationSegments { get; set; }
        public long LowCalibrationSegment { get; set; }
        public long HighCalibrationSegment { get; set; }
        public long MaxCalibrationCycles { get; set; }
        public long RequiredCalibrationCycles { get; set; }
        public bool UseCalibratedStraptable { get; set; }
        public StraptableModel? Straptable { get; set; }
        public StraptableModel? ReferenceStraptable { get; set; }

        /// <summary>
        /// Returns true only when both tables and their Details exist, the row counts are equal,
        /// and every non-zero-level row of Straptable finds a row in table whose level and volume
        /// each differ by less than 0.001. The search runs one way and does not pair rows off.
        /// Example: own {(0,0),(100,50)} against {(5,5),(100,50.0005)} gives true: counts are 2 and
        /// 2, (0,0) is skipped, and 50 vs 50.0005 is within tolerance.
        /// </summary>
        public bool CompareStraptable(StraptableModel table)
        {
            if (table == null || table.Details == null || Straptable == null || Straptable.Details == null)
                return false;

            if (Straptable.Details.Count != table.Details.Count)
                return false;
            bool match = true;
            const double EPSILON = 0.001;

            foreach (var thisRow in Straptable.Details)
            {
                // A row within 0.001 of level zero is never compared, so its volume may differ
                // freely.
                if (Math.Abs(thisRow.LevelMm - 0.0) < EPSILON)
                    continue;
                bool rowFound = false;
                // Search for the matching row in the other straptable
                foreach (var tableDetail in table.Details)
                {
                    // Use a small epsilon for floating point comparison
                    if (Math.Abs(thisRow.LevelMm - tableDetail.LevelMm) < EPSILON &&
                        Math.Abs(thisRow.VolumeLt - tableDetail.VolumeLt) < EPSILON)
                    {
                        rowFound = true;
                        break;
                    }
                }
                if (!rowFound)
                {
                    match = false;
                    break;
                }
            }

            return match;
        }
    }

    public class AutocalibrationVariance
    {
        public long StartTime { get; set; }
        public double StartLevel { get; set; }
        public long EndTime { get; set; }
        public double EndLevel { get; set; }
        public long NumberOfVariances { get; set; }
        public double Sale { get; set; }
        public double Depletion { get; set; }
        public double Variance { get; set; }
        public double ReferenceDepletion { get; set; }
        public double ReferenceVariance { get; set; }
    }

    public class AutocalibrationEvaluationModel : AutocalibrationStatusModel
    {
        public List<AutocalibrationVariance> DayEvaluations { get; set; } = new List<AutocalibrationVariance>();
        public List<AutocalibrationVariance> SegmentEvaluations { get; set; } = new List<AutocalibrationVariance>();
        public double EvaluationFactor { get; set; }
        public double EvaluationReferenceFactor { get; set; }
    }
}
