/*
 * Two-step contract: pick an IReactivePowerCharacteristics implementation for a
 * ReactivePowerCharacteristics value, then call its Calculate with five floats to get a Qem.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Reporting.Ralrarel.Resources;

namespace Elsalix.PowerView.Reporting.Ralrarel.Characteristics
{
    public interface IReactivePowerCalculator
    {
        IReactivePowerCharacteristics GetSpecificTester(ReactivePowerCharacteristics characteristics);
    }

    public interface IReactivePowerCharacteristics
    {
        Qem Calculate(
            float pmax,
            float pem,
            float ucg,
            float ud,
            float un);
    }
}
