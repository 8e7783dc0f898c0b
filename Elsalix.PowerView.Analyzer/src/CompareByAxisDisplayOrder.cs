/*
 * Orders channel axes for display: first by the priority PQConversion gives each quantity type,
 * then by phase, then by harmonic number, and last with non-min/max axes ahead of min/max ones.
 * Both overloads apply the same sequence. The object overload returns 0 when either argument is
 * not a ChannelAxis, and the typed overload returns 0 when either is null.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer {
internal class CompareByAxisDisplayOrder : IComparer<ChannelAxis> {
	public int Compare(object x, object y) {
		if (!(x is ChannelAxis a) || !(y is ChannelAxis b)) {
			return 0;
		}

		// Each axis's Intervals must be a MultipleIntervals, or this cast throws
		// InvalidCastException.
		var quantityA = ((MultipleIntervals)a.Intervals).QuantityInfo;
		var quantityB = ((MultipleIntervals)b.Intervals).QuantityInfo;

		var priorityA = PQ.PQConversion.GetPriority(quantityA.QuantityType);
		var priorityB = PQ.PQConversion.GetPriority(quantityB.QuantityType);
		if (priorityA != priorityB) {
			return priorityA - priorityB;
		}

		if (quantityA.PhaseNumber != quantityB.PhaseNumber) {
			// Phase 0 is mapped to 4 so it sorts after phases 1 to 3; for example, phase 0 against
			// phase 2 gives 4 - 2 = 2, which puts phase 0 later.
			var phaseNumberA = quantityA.PhaseNumber == 0 ? 4 : quantityA.PhaseNumber;
			var phaseNumberB = quantityB.PhaseNumber == 0 ? 4 : quantityB.PhaseNumber;
			return phaseNumberA - phaseNumberB;
		}

		if (quantityA.HarmonicNumber != quantityB.HarmonicNumber) {
			return quantityA.HarmonicNumber - quantityB.HarmonicNumber;
		}

		// XOR is true only when exactly one axis is a min/max range, and that axis sorts after the
		// other.
		if (a.IsMinMaxRange ^ b.IsMinMaxRange) {
			return a.IsMinMaxRange ? 1 : -1;
		}

		return 0;
	}

	public int Compare(ChannelAxis eX, ChannelAxis eY) {
		if (eX == null || eY == null) {
			return 0;
		}

		var quantityX = ((MultipleIntervals)eX.Intervals).QuantityInfo;
		var quantityY = ((MultipleIntervals)eY.Intervals).QuantityInfo;

		var priorityX = PQ.PQConversion.GetPriority(quantityX.QuantityType);
		var priorityY = PQ.PQConversion.GetPriority(quantityY.QuantityType);
		if (priorityX != priorityY) {
			return priorityX - priorityY;
		}

		if (quantityX.PhaseNumber != quantityY.PhaseNumber) {
			var phaseNumberX = quantityX.PhaseNumber == 0 ? 4 : quantityX.PhaseNumber;
			var phaseNumberY = quantityY.PhaseNumber == 0 ? 4 : quantityY.PhaseNumber;
			return phaseNumberX - phaseNumberY;
		}

		if (quantityX.HarmonicNumber != quantityY.HarmonicNumber) {
			return quantityX.HarmonicNumber - quantityY.HarmonicNumber;
		}

		if (eX.IsMinMaxRange ^ eY.IsMinMaxRange) {
			return eX.IsMinMaxRange ? 1 : -1;
		}

		return 0;
	}
}
}
