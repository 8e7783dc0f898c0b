/*
 * Declares selecting a sequence of DeltaInfo items from one criteria result.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Logic
{
    public interface IInLimitDeltas
    {
        IEnumerable<DeltaInfo> GetInLimitDeltas(PQCriteriaResult results);
    }
}
