/*
 * Orders events by ascending Number, using the difference cast to int.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.PQ // PV3 .CALCULATIONS.QUANTITIES
{
	internal class SingleEventNumberComparer : IComparer< PQEvent >
	{
		public int Compare( PQEvent x, PQEvent y )
		{ return ( int ) ( x.Number - y.Number ); }
	}
}
