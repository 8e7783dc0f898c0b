/*
 * Fluent step that takes a ready PQInstrument and leads to IWithTimeAxis.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    public interface IWithInstrument
    {
        IWithTimeAxis WithInstrument(PQInstrument instrument);
    }
}
