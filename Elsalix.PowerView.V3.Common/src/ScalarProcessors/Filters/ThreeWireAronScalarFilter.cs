/*
 * Applies the three-wire/Aron quantity rules to scalar values by passing each value's quantity
 * info to a ThreeWireAronFilter built with the given instrument rules.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
    public class ThreeWireAronScalarFilter : IFilter<ScalarValue>
    {
        private readonly IFilter<QuantityInfo> _filter;

        public ThreeWireAronScalarFilter(IInstrumentBasedDependencies instrument)
        {
            _filter = new ThreeWireAronFilter(instrument);
        }

        public bool ShouldBeExcluded(ScalarValue type)
        {
            return _filter.ShouldBeExcluded(type.QuantityInfo);
        }
    }
}
