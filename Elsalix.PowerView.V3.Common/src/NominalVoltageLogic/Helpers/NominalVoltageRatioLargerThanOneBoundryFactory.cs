/*
 * Scales both ends by ratio and deltaStar: start is ratio × 50 × deltaStar and end is ratio × 1000
 * × deltaStar, so ratio 3 with deltaStar 1 gives 150 to 3000, both with no prefix.
 */
using Elsalix.PowerView.V3.Common.NominalVoltageLogic.Base;

namespace Elsalix.PowerView.V3.Common.NominalVoltageLogic.Helpers
{
    public class NominalVoltageRatioLargerThanOneBoundryFactory : INominalVoltageBoundryFactory
    {
        public NominalVoltageBoundryInfo Create(int voltageRatio, float deltaStar)
        {
            var start = voltageRatio * 50 * deltaStar;
            var end = voltageRatio * 1000 * deltaStar;
            return new NominalVoltageBoundryInfo(start, end);
        }
    }
}
