/*
 * Orders measurements by the numeric value of their interval type, in ascending order.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.PQ // PV3 .CALCULATIONS.QUANTITIES
{
	public class CompareIpMeasurementByIntervalType : IComparer< PQMeasurement >
	{
		public int Compare( PQMeasurement x, PQMeasurement y )
		{ return ( int ) x.IntervalType - ( int ) y.IntervalType; }
	}
}
