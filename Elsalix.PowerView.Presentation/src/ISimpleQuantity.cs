/*
 * A settable quantity type, phase type and phase number that identify a simple quantity.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public interface ISimpleQuantity
    {
        QuantityType QuantityType { get; set; }

        PhaseType PhaseType { get; set; }

        int PhaseNo { get; set; }
    }
}
