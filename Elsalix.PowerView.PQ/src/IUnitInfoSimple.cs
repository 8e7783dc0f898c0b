/*
 * Contract for a settable pair of unit and unit prefix.
 */
namespace Elsalix.PowerView.PQ // PQ.QUANTITIES.UNITINFOSIMPLE
{
	public interface IUnitInfoSimple
	{
		Unit Unit { get; set; }

		UnitPrefix UnitPrefix { get; set; }
	}
}
