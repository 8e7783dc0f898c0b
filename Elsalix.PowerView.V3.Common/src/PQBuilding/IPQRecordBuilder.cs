/*
 * Initializes an existing PQRecord that is passed in.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    public interface IPQRecordBuilder
    {
        void Initialize(PQRecord pqRecord);      
    }
}
