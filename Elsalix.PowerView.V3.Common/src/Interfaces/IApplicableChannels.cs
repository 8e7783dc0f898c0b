/*
 * Returns the PQChannel items that apply to one PQDataSingleRecord.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Interfaces
{
    public interface IApplicableChannels
    {
        IEnumerable<PQChannel> GetApplicableChannels(
            PQDataSingleRecord record);
    }
}
