/*
 * Normalizes a float value with its UnitPrefix against a RangeDefinitionInfo and returns a float.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.NominalVoltageLogic.Helpers;

namespace Elsalix.PowerView.V3.Common.NominalVoltageLogic.Base
{
    public interface INominalVoltageNormalizer
    {
        float GetNormalisedValue(
            float value,
            UnitPrefix prefix,
            RangeDefinitionInfo rangeDef);
    }
}
