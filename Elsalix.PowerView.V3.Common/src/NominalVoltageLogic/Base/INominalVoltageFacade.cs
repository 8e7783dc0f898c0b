/*
 * Single entry point for nominal voltage logic. It gives normalized defaults and boundaries from a
 * voltage ratio and deltaStar, and for a value with a UnitPrefix, its range definition or
 * normalized ScalarValue.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.NominalVoltageLogic.Helpers;

namespace Elsalix.PowerView.V3.Common.NominalVoltageLogic.Base
{
    public interface INominalVoltageFacade
    {
        ScalarValue GetNormalizedDefaultVolts(
            int voltageRatio,
            float deltaStar);

        NominalVoltageBoundryInfo GetNormalizedBoundary(
            int voltageRatio,
            float deltaStar);

        RangeDefinitionInfo GetRangeDefinitionForValue(
            float value,
            UnitPrefix prefix);

        ScalarValue GetNormalizedValue(
            float value,
            UnitPrefix prefix);
    }
}
