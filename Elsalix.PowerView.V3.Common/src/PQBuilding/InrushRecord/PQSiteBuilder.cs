/*
 * Returns a fresh default PQSite for each Get call, with no fields set.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.InrushRecord
{
    public class PQSiteBuilder: IPQSiteBuilder
    {
        public PQSite Get()
        {
            return new PQSite();
        }
    }
}
