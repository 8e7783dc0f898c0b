/*
 * Initializes properties on an existing PQData that is passed in.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    public interface IPQDataPropertiesBuilder
	{
        void Initialize(PQData pqData);
	}
}
