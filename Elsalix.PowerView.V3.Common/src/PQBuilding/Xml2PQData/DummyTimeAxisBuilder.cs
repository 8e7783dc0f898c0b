/*
 * Time axis builder that supplies no axis: Create always returns null.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.PQBuilding;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    public class DummyTimeAxisBuilder : IPQTimeAxisBuilder
    {
        public PQTimeAxis Create()
        {
            return null;
        }
    }
}
