/*
 * Maps a power value and a VoltageLevel to a ReactivePowerCharacteristics choice.
 */
namespace Elsalix.PowerView.Reporting.Ralrarel.Characteristics
{
    public interface IReactivePowerCharacteristicsProvider
    {
        ReactivePowerCharacteristics GetSpecificTester(float power, VoltageLevel voltageLevel);
    }
}
