/*
 * Temperature scales; Kelvin is 0, Celsius 1 and Fahrenheit 2 by implicit numbering.
 */
namespace Elsalix.PowerView.Common
{
    public enum TemperatureUnit : int
    {
        Kelvin = 0,
        Celsius ,
        Fahrenheit
    }
}
