/*
 * Covariant factory returning a group of type T for an instrument Family.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.NodeGrouping.PV
{
	public interface IGroupFactory<out T>
	{
		T GetGroup(Family instrumentFamily);
	}
}
