/*
 * Averages a list of floats, either whole or over a start-to-end slice.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.PQ.Calculator // PQ.QUANTITIES
{
	public interface IAvgCalculator
	{
		double Calculate( IList< float > values );

		double Calculate( IList< float > values, int start, int end );
	}
}
