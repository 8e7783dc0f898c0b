/*
 * Adds nothing to BaseHarmonics, so PQ100 harmonics behave exactly like the base.
 */
using Elsalix.PowerView.Common.Fourier;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    class PQ100Harmonics : BaseHarmonics
    {
    }
}
