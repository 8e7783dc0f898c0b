/*
 * Identifies a quantity by its QuantityType, its PhaseType and an integer phase number.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.NodeGrouping
{
	public interface ISimpleQuantity
	{
		QuantityType QuantityType { get; }
		PhaseType PhaseType { get; }
		int PhaseNo { get; }
	}
}
