/*
 * Builds a leakage model from a measurement, updating the supplied leakage object or a fresh one.
 * It sets State from one bit of the ATG tank status and from the leakage's own Valid and Aborted
 * flags. It then chooses the Prev values: the measurement's values while in progress, otherwise
 * the leakage's Initial values.
 */
using Valdelio.Models;
using System;
using AutoMapper;

namespace Valdelio.Profiles
{
	public class MeasurementToLeakageConverter : ITypeConverter<MeasurementModel, LeakageModel>
	{
		public LeakageModel Convert(MeasurementModel measurement, LeakageModel leakage, ResolutionContext context)
		{
			if (leakage == null)
			{
				leakage = new LeakageModel();
			}

			leakage.PrevTime = measurement.MeasuredOn;
			leakage.PrevProductLevel = measurement.ProductLevel;
			leakage.PrevProductVolume = measurement.ProductVolume;
			leakage.PrevProductVolumeComp = measurement.ProductVolumeComp;
			leakage.PrevWaterLevel = measurement.WaterLevel;
			leakage.PrevWaterVolume = measurement.WaterVolume;
			leakage.PrevTemperature = measurement.Temperature;

			leakage.LastCheckedTime = leakage.InitialTime;

			// Bit value 32 set means PROGRESS. When it is clear, a valid, non-aborted leakage is
			// IDLE and anything else is STOP; for example, Valid true with Aborted true gives
			// STOP.
			if ((measurement.AtgTankStatus & 32) == 0)
			{
				if (leakage.Valid && !leakage.Aborted)
				{
					leakage.State = "IDLE";
				}
				else
				{
					leakage.State = "STOP";
				}
			}
			else
			{
				leakage.State = "PROGRESS";
			}

			if (leakage.State == "PROGRESS")
			{
				leakage.PrevTime = measurement.MeasuredOn;
				leakage.PrevProductLevel = measurement.ProductLevel;
				leakage.PrevProductVolume = measurement.ProductVolume;
				leakage.PrevProductVolumeComp = measurement.ProductVolumeComp;
				leakage.PrevWaterLevel = measurement.WaterLevel;
				leakage.PrevWaterVolume = measurement.WaterVolume;
				leakage.PrevTemperature = measurement.Temperature;
			}
			else
			{
				// IDLE and STOP both reset the Prev fields to the stored Initial snapshot.
				leakage.PrevTime = leakage.InitialTime;
				leakage.PrevProductLevel = leakage.InitialProductLevel;
				leakage.PrevProductVolume = leakage.InitialProductVolume;
				leakage.PrevProductVolumeComp = leakage.InitialProductVolumeComp;
				leakage.PrevWaterLevel = leakage.InitialWaterLevel;
				leakage.PrevWaterVolume = leakage.InitialWaterVolume;
				leakage.PrevTemperature = leakage.InitialTemperature;
			}

			leakage.LastCheckedTime = leakage.InitialTime;
			return leakage;
		}

    }
}
