/*
 * Orders DeltaInfo items by comparing their Value fields with a CompareByAbsoluteValue float
 * comparer.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.PQ
{
	public class CompareByAbsoluteValueDeltaInfo : IComparer<DeltaInfo>
	{
		private readonly IComparer<float> _comparer = new CompareByAbsoluteValue();

		public int Compare(DeltaInfo fx, DeltaInfo fy)
		{
			return _comparer.Compare(fx.Value, fy.Value);
		}
	}
}
