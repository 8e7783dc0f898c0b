/*
 * Exposes an interval type together with a unit and unit prefix, read-only.
 */
namespace Elsalix.PowerView.PQ // PQ.QUANTITIES.INTERVALS
{
	public interface IIntervalInfo
	{
		IntervalType IntervalType { get; }

		Unit Unit { get; }

		UnitPrefix UnitPrefix { get; }
	}
}
