/*
 * Internal contract mapping integer indices (phase, harmonic or bit position) to QuantityInfo
 * descriptions, so only this assembly can implement or call it.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    internal interface IChannelDefinitionParser
    {
        QuantityInfo GetCurrentHarmonicQuantityInfo(int phaseNo, int harmonicNo);

        QuantityInfo GetPhaseQuantityInfo(int bitIndex, int phaseNo);

        QuantityInfo GetTotalsQuantityInfo(int bitIndex);

        QuantityInfo GetVoltageHarmonicQuantityInfo(int phaseNo, int harmonicNo);
    }
}
