/*
 * Declares a mapping from a float nominal voltage to another float voltage.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Logic
{
    internal interface IActualNominalVoltage
    {
        float GetVoltage(float nominalVoltage);
    }
}
