/*
 * Returns a PQSite.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    public interface IPQSiteBuilder
    {
        PQSite Get();
    }
}
