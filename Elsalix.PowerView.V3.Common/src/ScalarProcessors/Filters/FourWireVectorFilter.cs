/*
 * For four-wire wiring, excludes voltage and current unsymmetry vectors that are on lines or have
 * phase number 0; every other vector value is kept.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
    public class FourWireVectorFilter : IFilter<VectorValue>
    {
        public bool ShouldBeExcluded(VectorValue type)
        {
            switch (type.QuantityInfo.QuantityType)
            {
                case QuantityType.VoltageUnsymmetry:
                case QuantityType.CurrentUnsymmetry:
                    return (type.QuantityInfo.PhaseType == PhaseType.Line || type.QuantityInfo.PhaseNumber == 0);
                default:
                    return false;
            }
        }
    }
}
