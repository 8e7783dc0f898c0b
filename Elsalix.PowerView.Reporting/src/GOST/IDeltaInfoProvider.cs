/*
 * Declares selecting delta infos for one quantity type and phase number from criteria results
 * keyed by quantity definition.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.GOST
{
    internal interface IDeltaInfoProvider
    {
        IEnumerable<DeltaInfo> GetDeltaInfos(IDictionary<QuantityDef, PQCriteriaResult> results,
            QuantityType qType, int phaseNumber);
    }
}
