/*
 * Returns ratio × 100 × deltaStar as the default value, e.g. ratio 4 with deltaStar 1.5 gives 600.
 */
using Elsalix.PowerView.V3.Common.NominalVoltageLogic.Base;

namespace Elsalix.PowerView.V3.Common.NominalVoltageLogic.Helpers
{
    public class NominalVoltageDefaultValueProvider : INominalVoltageDefaultValueProvider
    {
        public float Get(int voltageRatio, float deltaStar)
        {
            return voltageRatio * 100 * deltaStar;
        }
    }
}
