/*
 * Returns the fixed boundary 50 to 1000 with no prefix and ignores both arguments, so deltaStar
 * has no effect when the ratio is 1.
 */
using Elsalix.PowerView.V3.Common.NominalVoltageLogic.Base;

namespace Elsalix.PowerView.V3.Common.NominalVoltageLogic.Helpers
{
    public class NominalVoltageRatioOneBoundryFactory : INominalVoltageBoundryFactory
    {
        public NominalVoltageBoundryInfo Create(int voltageRatio, float deltaStar)
        {
            return new NominalVoltageBoundryInfo(50f, 1000f);
        }
    }
}
