/*
 * Declares a lookup that returns UnitInfo for an int argument named measNo.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
	public interface ISupportTotalsRow
	{
		UnitInfo GetUnitInfo(int measNo);
	}
}
