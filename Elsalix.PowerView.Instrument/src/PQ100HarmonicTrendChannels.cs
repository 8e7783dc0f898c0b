/*
 * Adds nothing to BaseHarmonicTrendChannels, so its trend channel behaviour is inherited
 * unchanged.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Common.Fourier;

namespace Elsalix.PowerView.Instrument
{
    class PQ100HarmonicTrendChannels: BaseHarmonicTrendChannels
    {
    }
}
