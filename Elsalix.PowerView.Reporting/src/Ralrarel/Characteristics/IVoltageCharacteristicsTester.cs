/*
 * Classifies three float inputs as voltage characteristics type A, B or C, with the answer
 * returned inside a Result wrapper.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Reporting.Ralrarel.Resources;

namespace Elsalix.PowerView.Reporting.Ralrarel.Characteristics
{
    public enum VoltageCharacteristicsType
    {
        A,
        B,
        C
    }

    public interface IVoltageCharacteristicsTester
    {
        Result<VoltageCharacteristicsType> GetCharacteristics(float uref, float uem, float un);
    }
}
