/*
 * Contract for types carrying a readable and writable UnitInfo.
 */
namespace Elsalix.PowerView.PQ
{
	public interface ISupportUnitInfo
	{
		UnitInfo UnitInfo { get; set; }
	}
}
