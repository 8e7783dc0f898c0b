/*
 * Lets callers ask whether an IntervalType is supported and how many supported intervals there
 * are.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public interface IHarmonicQuantityMask
    {
        bool IsIntervalSupported(IntervalType qType);
        int GetNumberOfSupportedIntervals();
    }
}
