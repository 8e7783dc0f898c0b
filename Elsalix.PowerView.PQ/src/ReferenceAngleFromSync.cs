/*
 * Picks one reference vector from quantity-tagged items, preferring phase 1 of a requested type;
 * for symmetrical components it first chooses which positive-sequence type to look for.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.PQ
{
	public class ReferenceAngleFromSync<T> where T : ISupportQuantityInfo
	{
		public T GetReferenceVector(IEnumerable<T> vectors, QuantityType qInfo)
		{
			return GetVector(vectors, qInfo);
		}

		public T GetVector(IEnumerable<T> vectors, QuantityType qType)
		{
			// try to return the v1
			T res =default(T);
			// Scans the whole sequence, so the last phase-1 match wins. If none is found, a second
			// pass takes the last match in any phase, e.g. phases 2 and 3 only gives phase 3.
			foreach (var vector in vectors)
			{
				if (vector.QuantityInfo.QuantityType == qType && vector.QuantityInfo.PhaseNumber == 1)
				{
					res = vector;
				}
			}
			// if nothing is found, get the last one
			if (res == null)
			{
				foreach (var vector in vectors)
				{
					if (vector.QuantityInfo.QuantityType == qType)
					{
						res = vector;
					}
				}
			}
			return res;
		}

		/// <summary>
		/// Current prefers the unbalance positive-phase type, then symmetry positive; any other
		/// sync uses the voltage equivalents.
		/// </summary>
		public T GetSymReferenceVector(IEnumerable<T> vectors, QuantityType sync)
		{
			QuantityType qType = sync;
			if (sync == QuantityType.Current)
			{
				qType = QuantityType.CurrentUnbalancePositivePhase;
				if (!(vectors.Any(x => x.QuantityInfo.QuantityType == qType)))
					qType = QuantityType.CurrentSymmetryPositive;
			}
			else
			{
				qType = QuantityType.VoltageUnbalancePositivePhase;
				if (!(vectors.Any(x => x.QuantityInfo.QuantityType == qType)))
					qType = QuantityType.VoltageSymmetryPositive;
			}
			if (!(vectors.Any(x => x.QuantityInfo.QuantityType == qType)))
				qType = vectors.First().QuantityInfo.QuantityType;
			return GetVector(vectors, qType);
		}
	}
}
