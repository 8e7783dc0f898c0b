/*
 * Picks, from the given range definitions, the RangeDefinitionInfo for a value with its
 * UnitPrefix.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.NominalVoltageLogic.Helpers;

namespace Elsalix.PowerView.V3.Common.NominalVoltageLogic.Base
{
    public interface IRangeDefinitionByValueProvider
    {
        RangeDefinitionInfo GetRangeDefinitionForValue(
            float value, UnitPrefix valuePrefix,
            IEnumerable<RangeDefinitionInfo> rangeDefinitions);
    }
}
