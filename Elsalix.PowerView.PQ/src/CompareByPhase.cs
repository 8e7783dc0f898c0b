/*
 * Orders QuantityInfo objects by phase number for non-generic sorting, treating phase 0 as if it
 * were 4 so it sorts after phases 1 to 3; null or non-QuantityInfo arguments compare as equal.
 */
namespace Elsalix.PowerView.PQ
{
	using System;
	using System.Collections;

	public class CompareByPhase : IComparer
	{
		#region public Int32 Compare(Object x, Object y)
		public Int32 Compare(Object x, Object y)
		{
			if(x == null || y == null)
				return 0;

			if((!(x is QuantityInfo)) || (!(y is QuantityInfo)))
				return 0;

			return Comparer((QuantityInfo)x, (QuantityInfo)y);
		}
		#endregion

		#region public static Int32 Comparer(QuantityInfo a, QuantityInfo b)
		public static Int32 Comparer(QuantityInfo a, QuantityInfo b)
		{
			return ComparePhase(a.PhaseNumber, b.PhaseNumber);
		}
		#endregion

		#region private static Int32 ComparePhase(Int32 a, Int32 b)
		/// <summary>
		/// Example: a=0, b=2 gives 4-2=2, so phase 0 follows phase 2.
		/// </summary>
		private static Int32 ComparePhase(Int32 a, Int32 b)
		{
			if(a == 0)
				a = 4;

			if(b == 0)
				b = 4;

			return a - b;
		}
		#endregion
	}
}
