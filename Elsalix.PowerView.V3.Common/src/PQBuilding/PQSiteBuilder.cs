/*
 * Supplies a new, empty PQSite on every Get call.
 */
namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    using PQ;

    public class PQSiteBuilder : IPQSiteBuilder
    {
        public PQSite Get()
        {
            return new PQSite();
        }
    }
}
