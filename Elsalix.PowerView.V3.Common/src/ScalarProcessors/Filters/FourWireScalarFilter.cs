/*
 * Decides which scalar values to hide for four-wire wiring: anything the instrument rules remove,
 * plus the Us, Um and Un quantities on lines. Every other value is kept.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
    public class FourWireScalarFilter : IFilter<ScalarValue>
    {
        private readonly IInstrumentBasedDependencies _instrumentBasedDependencies;

        public FourWireScalarFilter(
            IInstrumentBasedDependencies instrumentBasedDependencies)
        {
            _instrumentBasedDependencies = instrumentBasedDependencies;
        }

        public bool ShouldBeExcluded(ScalarValue type)
        {
            // Instrument-specific removals take precedence over the quantity-type switch below.
            if (_instrumentBasedDependencies.ChannelToRemove(type.QuantityInfo))
            {
                return true;
            }

            switch (type.QuantityInfo.QuantityType)
            {
                case QuantityType.Us:
                case QuantityType.Um:
                case QuantityType.Un:
                    // For example, Um on a phase is kept and Um on a line is excluded.
                    return type.QuantityInfo.PhaseType == PhaseType.Line;
                default:
                    return false;
            }
        }
    }
}
