/*
 * IFrequencyLogic extends IFrequencySyncLogic by adding a frequency string to the QuantityInfo
 * lookup.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Logic
{
    public interface IFrequencyLogic : IFrequencySyncLogic
    {
        string GetFrequency();
    }

    public interface IFrequencySyncLogic
    {
        QuantityInfo GetQuantityInfo();
    }
}
