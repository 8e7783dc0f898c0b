/*
 * Builds and returns a PQData object.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding
{
	public interface IPQBuilder
	{
        PQData GetPQData();
	}
}
