/*
 * Converts a manifold-broken record into the tank manifold model, reusing a supplied destination
 * or creating one. Times are divided by 1000, heights and height deltas are multiplied by 10, and
 * counts and flags are copied unchanged.
 */
using Valdelio.AtgNotification;
using Valdelio.Models;
using System;
using AutoMapper;

namespace Valdelio.Profiles
{
	public class ManifoldBrokenDataTypeConverter : ITypeConverter<sManifoldBrokenData, TankManifoldBrokenModel>
	{
		public TankManifoldBrokenModel Convert(sManifoldBrokenData manifoldData, TankManifoldBrokenModel manifold, ResolutionContext context)
		{
			if (manifold == null)
			{
				manifold = new TankManifoldBrokenModel();
			}

			manifold.TankNumber = manifoldData.TankId;
			manifold.GroupNumber = manifoldData.GroupId;
			// Example: a MeasuredOn.User of 5000 gives 5, and a Height1 of 152 gives 1520.
			manifold.MeasuredOn = manifoldData.MeasuredOn.User / 1000;
			manifold.Height1 = manifoldData.Height1 * 10;
			manifold.HtCode2 = manifoldData.HtCode2;
			manifold.HtDeltaStd = manifoldData.HtDeltaStd * 10;
			manifold.HtDeltaAvgB = manifoldData.HtDeltaAvgB * 10;
			manifold.HtDeltaAvgG = manifoldData.HtDeltaAvgG * 10;
			manifold.HtNumB = manifoldData.HtNumB;
			manifold.HtNumG = manifoldData.HtNumG;
			manifold.ValidManifold = manifoldData.ValidManifold;
			manifold.ManifoldBroken = manifoldData.ManifoldBroken;

			return manifold;
		}
    }
}
