/*
 * Computes the arithmetic mean of float values over a whole list, a leading length, or a
 * start-to-end range.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ.Calculator;

namespace Elsalix.PowerView.V3.Common.Calculator // PV3 .CALCULATIONS.QUANTITIES
{

	public class MeanCalc : IAvgCalculator, ICalculator
	{
		public double Calculate( IList< float > values )
		{
			return Calculate( values, 0, values.Count );
		}
		public double Calculate( IList< float > values, int start, int end )
		{
			// Sums the elements from start up to but not including end, then divides by their
			// count; e.g. values 2, 4, 6 with start 0 and end 2 give (2+4)/2 = 3.
			return values.Skip( start ).Take( end - start ).Sum() / ( end - start );
		}

		public double Calculate( IList< float > values, int length )
		{
			return Calculate( values, 0, length );
		}
	}
}
