/*
 * Decides, for one quantity info, whether the matching channel is to be removed.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
    public interface IInstrumentBasedDependencies
    {
        bool ChannelToRemove(IQuantityInfo qInfo);
    }
}
