/*
 * Returns the negated angle of the reference vector chosen for the given quantity, or zero when no
 * reference vector is found.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.PQ
{
	public class ReferenceVectorProvider
	{
		private readonly ReferenceAngleFromSync<VectorValue> _angleProvider = new ReferenceAngleFromSync<VectorValue>();

		public double GetReferenceValue(IEnumerable<VectorValue> vectors, QuantityType reference)
		{
			var refVec = _angleProvider.GetReferenceVector(vectors, reference);

			double tempOut = 0;
			if (refVec != null)
			{
				// A reference angle of 30 gives -30.
				tempOut = -(refVec.Angle);
			}
			return tempOut;
		}
	}
}
