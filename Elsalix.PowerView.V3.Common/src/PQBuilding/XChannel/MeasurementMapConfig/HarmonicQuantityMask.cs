/*
 * Decodes a three-bit field of a support word into the harmonic intervals that are present and how
 * many there are. For every field value, the count from GetNumberOfSupportedIntervals equals how
 * many of HarmMax, HarmAvg and Avg3s IsIntervalSupported accepts.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.Harmonics;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class HarmonicQuantityMask : IHarmonicQuantityMask
    {
        private readonly uint _qSupported;

        public HarmonicQuantityMask(uint qSupported, IHarmonicOffset offset)
        {
            // The word is shifted, then masked to bits 0 to 2, so word 26 with offset 3 gives (26
            // >> 3) & 7 = 3.
            _qSupported = (qSupported >> offset.Offset) & 7u;
        }

        public bool IsIntervalSupported(IntervalType qType)
        {
            // Value 1 is HarmAvg alone, 2 adds HarmMax, 3 adds Avg3s, and 4 is Avg3s alone. Values
            // 0 and 5 to 7 support nothing.
            switch (qType)
            {
                case IntervalType.HarmMax:
                    return _qSupported == 2 || _qSupported == 3;
                case IntervalType.HarmAvg:
                    return _qSupported == 1 || _qSupported == 2 || _qSupported == 3;
                case IntervalType.Avg3s:
                    return _qSupported == 3 || _qSupported == 4;
                default: return false;
            }
        }

        public int GetNumberOfSupportedIntervals()
        {
            switch (_qSupported)
            {
                case 0:
                    return 0;
                case 1:
                    return 1;
                case 2:
                    return 2;
                case 3:
                    return 3;
                case 4:
                    return 1;
                default:
                    return 0;
            }
        }
    }
}
