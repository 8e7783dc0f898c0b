/*
 * Creates a PQTimeAxis.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    public interface IPQTimeAxisBuilder
    {
        PQTimeAxis Create();
    }
}
