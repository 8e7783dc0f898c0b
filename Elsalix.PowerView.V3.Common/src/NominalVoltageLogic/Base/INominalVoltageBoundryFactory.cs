/*
 * Creates a NominalVoltageBoundryInfo from an integer voltage ratio and a float deltaStar.
 */
using Elsalix.PowerView.V3.Common.NominalVoltageLogic.Helpers;

namespace Elsalix.PowerView.V3.Common.NominalVoltageLogic.Base
{
    public interface INominalVoltageBoundryFactory
    {
        NominalVoltageBoundryInfo Create(int voltageRatio, float deltaStar);
    }
}
