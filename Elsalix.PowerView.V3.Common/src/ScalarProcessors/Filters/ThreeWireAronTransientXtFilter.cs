/*
 * Applies the three-wire/Aron rules to transient data. Voltage unsymmetry is excluded only at
 * phase number 0, and current unsymmetry on lines or at number 0. Every other quantity is kept,
 * and there is no instrument-based check.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
    public class ThreeWireAronTransientXtFilter : IFilter<QuantityInfo>
    {
        public ThreeWireAronTransientXtFilter()
        {
        }

        public bool ShouldBeExcluded(QuantityInfo qInfo)
        {
            switch (qInfo.QuantityType)
            {
                case QuantityType.VoltageUnsymmetry:
                    return qInfo.PhaseNumber == 0;
                case QuantityType.CurrentUnsymmetry:
                    return qInfo.PhaseType == PhaseType.Line || qInfo.PhaseNumber == 0;
                default:
                    return false;
            }
        }
    }
}
