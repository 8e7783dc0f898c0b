/*
 * Pairs a sample timestamp with its position in the source time axis.
 */
using System;

namespace Elsalix.PowerView.V3.Common.Mean
{
	public struct IndexedTime
	{
		public readonly DateTime Time;
		public readonly int Index;

		public IndexedTime(DateTime time, int index)
		{
			Time = time;
			Index = index;
		}
	}
}
