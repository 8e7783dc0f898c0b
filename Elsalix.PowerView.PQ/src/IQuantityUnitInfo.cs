/*
 * Exposes a quantity type together with its unit and unit prefix, read-only.
 */
namespace Elsalix.PowerView.PQ // PQ.QUANTITIES.INTERVALS
{
	public interface IQuantityUnitInfo
	{
		QuantityType QuantityType { get; }

		Unit Unit { get; }

		UnitPrefix UnitPrefix { get; }
	}
}
