/*
 * Selects vector values for three-wire/Aron wiring. Voltage unsymmetry is excluded for phase
 * values. Current unsymmetry is kept only for phase values with a non-zero number. Transient
 * current components are always excluded, and every other vector is kept.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
    public class ThreeWireAronVectorFilter : IFilter<VectorValue>
    {
        public bool ShouldBeExcluded(VectorValue type)
        {
            switch (type.QuantityInfo.QuantityType)
            {
                case QuantityType.VoltageUnsymmetry:
                    return type.QuantityInfo.PhaseType == PhaseType.Phase;
                case QuantityType.CurrentUnsymmetry:
                    return type.QuantityInfo.PhaseType == PhaseType.Line ||
                           type.QuantityInfo.PhaseNumber == 0;
                case QuantityType.ITransient_Component:
                    return true;
                default:
                    return false;
            }
        }
    }
}
