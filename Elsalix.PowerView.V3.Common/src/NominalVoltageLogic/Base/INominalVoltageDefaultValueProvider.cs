/*
 * Returns a default float for a voltage ratio and a deltaStar.
 */
namespace Elsalix.PowerView.V3.Common.NominalVoltageLogic.Base
{
    public interface INominalVoltageDefaultValueProvider
    {
        float Get(int voltageRatio, float deltaStar);
    }
}
