/*
 * For one-wire wiring, keeps only voltage and current unsymmetry vectors that are on phase number
 * 1 and are not line values; every other vector value is excluded.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
    public class OneWireVectorFilter : IFilter<VectorValue>
    {
        public bool ShouldBeExcluded(VectorValue type)
        {
            switch (type.QuantityInfo.QuantityType)
            {
                case QuantityType.VoltageUnsymmetry:
                case QuantityType.CurrentUnsymmetry:
                    return (type.QuantityInfo.PhaseType == PhaseType.Line ||
                            type.QuantityInfo.PhaseNumber != 1);
                default:
                    return true;
            }
        }
    }
}
