/*
 * For two-wire wiring, keeps only voltage and current unsymmetry vectors that are not line values
 * and have a phase number other than 0 or 3; every other vector value is excluded.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
    public class TwoWireVectorFilter : IFilter<VectorValue>
    {
        public bool ShouldBeExcluded(VectorValue type)
        {
            switch (type.QuantityInfo.QuantityType)
            {
                case QuantityType.VoltageUnsymmetry:
                case QuantityType.CurrentUnsymmetry:
                    return (type.QuantityInfo.PhaseType == PhaseType.Line ||
                            type.QuantityInfo.PhaseNumber == 0 || type.QuantityInfo.PhaseNumber == 3);

                default:
                    return true;
            }
        }
    }
}
