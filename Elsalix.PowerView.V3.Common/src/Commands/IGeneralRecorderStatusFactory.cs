/*
 * Gets the IGeneralRecorderStatus object for a given PVInstrument.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public interface IGeneralRecorderStatusFactory
    {
        IGeneralRecorderStatus GetRecorderStatus(PVInstrument instrument);
    }
}
