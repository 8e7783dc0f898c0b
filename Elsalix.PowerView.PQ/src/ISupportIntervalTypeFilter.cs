/*
 * Lets a caller set which interval types an implementer filters.
 */
namespace Elsalix.PowerView.PQ // PQ.QUANTITIES.INTERVALS
{
	public interface ISupportIntervalTypeFilter
	{
		void SetIntervalFilter( IntervalType intervalsToFilter );
	}
}
