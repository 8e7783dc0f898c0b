/*
 * Creates one PQInstrument.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    public interface IPQInstrumentBuilder
    {
        PQInstrument Create();
    }
}
