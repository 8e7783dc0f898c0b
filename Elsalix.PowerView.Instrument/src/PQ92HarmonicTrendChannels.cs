/*
 * PQ92 harmonic trend channels: BaseHarmonicTrendChannels with nothing overridden or added.
 */
namespace Elsalix.PowerView.Instrument
{
    internal class PQ92HarmonicTrendChannels : BaseHarmonicTrendChannels
    {
    }
}
