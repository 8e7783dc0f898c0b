/*
 * Creates one PQDataSingleRecord.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    public interface IPQDataSingleRecordBuilder
    {
        PQDataSingleRecord Create();
    }
}
