/*
 * Gets the IWaveformRecorderStatus object for a given PVInstrument.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public interface IWaveformRecorderStatusFactory
    {
        IWaveformRecorderStatus GetRecorderStatus(PVInstrument instrument);
    }
}
