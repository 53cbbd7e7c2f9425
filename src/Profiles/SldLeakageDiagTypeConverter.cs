/*
 * Turns a stored SLD leakage result into its diagnostic record, copying values field by field.
 * Some fields are renamed, such as FinalTime to EndTime and Avr to Avg. Some counts and lengths
 * are narrowed to int or uint, and a duration and a numeric result code are derived.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Profiles
{
	public class SldLeakageDiagTypeConverter : ITypeConverter<SldLeakageModel, SldLeakagesDiag>
	{
		public SldLeakagesDiag Convert(SldLeakageModel sldLeakage, SldLeakagesDiag sldDiag, ResolutionContext context)
		{
			if (sldDiag == null)
			{
				sldDiag = new SldLeakagesDiag();
			}

			sldDiag.Id = sldLeakage.Id;
			sldDiag.TankNumber = sldLeakage.TankNumber;
			sldDiag.InitialTime = sldLeakage.InitialTime;
			sldDiag.EndTime = sldLeakage.FinalTime;
			// Uses the two fields just assigned, so an InitialTime of 1000 and a FinalTime of 4600
			// give a Duration of 3600.
			sldDiag.Duration = (sldDiag.EndTime - sldDiag.InitialTime);
			// Result is 0 when Passed, whatever Aborted holds; 1 when the test failed without an
			// abort; and 2 when it failed and was aborted.
			sldDiag.Result = (sldLeakage.Passed ? 0 : ((!sldLeakage.Passed && !sldLeakage.Aborted) ? 1 : 2));
			// CalculatedLeakRate is filled from FinalLeakedVolume as is.
			sldDiag.CalculatedLeakRate = sldLeakage.FinalLeakedVolume;
			sldDiag.ValidSegments = (uint)sldLeakage.ValidSegments;
			sldDiag.InvalidSegments = (int)sldLeakage.InvalidSegments;
			sldDiag.AccSegmentTime = (int)sldLeakage.TotalTime;
			sldDiag.Throughput = sldLeakage.DailyThroughput;
			sldDiag.DeliveryFrequency = sldLeakage.DeliveryRatio;
			sldDiag.MinSegmentLen = (int)sldLeakage.MinLength;
			sldDiag.MaxSegmentLen = (int)sldLeakage.MaxLength;
			sldDiag.MinProductHeight = sldLeakage.MinHeight;
			sldDiag.MaxProductHeight = sldLeakage.MaxHeight;
			sldDiag.AvgProductHeight = sldLeakage.AvrHeight;
			sldDiag.MinSegmentTemp = sldLeakage.MinTempSeg;
			sldDiag.MaxSegmentTemp = sldLeakage.MaxTempSeg;
			sldDiag.AvgSegmentTemp = sldLeakage.AvrTempSeg;
			sldDiag.VarSegmentTemp = sldLeakage.VarTempSeg;
			sldDiag.MinProductTemp = sldLeakage.MinTemp;
			sldDiag.MaxProductTemp = sldLeakage.MaxTemp;
			sldDiag.AvgProductTemp = sldLeakage.AvrTemp;
			sldDiag.VarProductTemp = sldLeakage.VarTemp;
			sldDiag.MinHt = sldLeakage.MinHt;
			sldDiag.MaxHt = sldLeakage.MaxHt;
			sldDiag.AvgHt = sldLeakage.AvrHt;
			sldDiag.VarHt = sldLeakage.VarHt;
			sldDiag.MinMn = sldLeakage.MinMn;
			sldDiag.MaxMn = sldLeakage.MaxMn;
			sldDiag.AvgMn = sldLeakage.AvrMn;
			sldDiag.VarMn = sldLeakage.VarMn;

			return sldDiag;
		}
	}
}
