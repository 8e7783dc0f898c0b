/*
 * Hands out a new, unmodified PQSite each time Get is called.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.TransientRecord
{
    public class PQSiteBuilder: IPQSiteBuilder
    {
        public PQSite Get()
        {
            return new PQSite();
        }
    }
}
