/*
 * Classifies a pair of float inputs as power characteristics type A or B, with the answer returned
 * inside a Result wrapper.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Reporting.Ralrarel.Resources;

namespace Elsalix.PowerView.Reporting.Ralrarel.Characteristics
{
    public enum PowerCharacteristicsType
    {
        A,
        B
    }

    public interface IPowerCharacteristicsTester
    {
        Result<PowerCharacteristicsType> GetCharacteristics(float pem, float pax);
    }
}
