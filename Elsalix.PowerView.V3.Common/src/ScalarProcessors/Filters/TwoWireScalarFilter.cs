/*
 * For two-wire wiring, scalar values are excluded only when the instrument-based rules remove
 * their channel; no wiring-specific rule is applied on top.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
    public class TwoWireScalarFilter : IFilter<ScalarValue>
    {
        private readonly IInstrumentBasedDependencies _instrumentBasedDependencies;

        public TwoWireScalarFilter(
            IInstrumentBasedDependencies instrumentBasedDependencies)
        {
            _instrumentBasedDependencies = instrumentBasedDependencies;
        }

        public bool ShouldBeExcluded(ScalarValue type)
        {
            if (_instrumentBasedDependencies.ChannelToRemove(type.QuantityInfo))
            {
                return true;
            }

            return false;
        }
    }
}
