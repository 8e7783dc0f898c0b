/*
 * Adapts the one-wire quantity filter to scalar values by passing each value's quantity info to a
 * OneWireFilter built with the given instrument rules.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
    public class OneWireScalarFilter : IFilter<ScalarValue>
    {
        private readonly IFilter<QuantityInfo> _filter;

        public OneWireScalarFilter(IInstrumentBasedDependencies instrument)
        {
            _filter = new OneWireFilter(instrument);
        }

        public bool ShouldBeExcluded(ScalarValue type)
        {
            return _filter.ShouldBeExcluded(type.QuantityInfo);
        }
    }
}
