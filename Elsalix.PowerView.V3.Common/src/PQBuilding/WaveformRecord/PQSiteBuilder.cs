/*
 * Each Get call creates and returns a default PQSite.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.WaveformRecord
{
    public class PQSiteBuilder: IPQSiteBuilder
    {
        public PQSite Get()
        {
            return new PQSite();
        }
    }
}
