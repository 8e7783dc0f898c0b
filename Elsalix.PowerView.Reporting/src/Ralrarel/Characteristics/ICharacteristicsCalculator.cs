/*
 * Computes a CharacteristicsResult from five float inputs, returned inside a Result wrapper.
 */
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Reporting.Ralrarel.Characteristics
{
    public interface ICharacteristicsCalculator
    {
        Result<CharacteristicsResult> GetResult(float pem, float pMax, float uRef, float uem, float un);
    }
}
