/*
 * Orders tariff priorities in steps of 1000, from Dummy at 0 and Base at 1000 through VeryLow at
 * 2000 and Low at 3000 up to VeryHigh at 8000.
 */
namespace Elsalix.PowerView.Reporting.Energy
{
    public enum TariffPriority
    {
        Dummy = 0,
        Base = 1000,
        VeryLow = Base + 1000,
        Low = 3000,
        MediumLow = Low + 1000,
        Medium = Low + 2000,
        MediumHigh = Low + 3000,
        High = Low + 4000,
        VeryHigh = Low + 5000
    }
}
