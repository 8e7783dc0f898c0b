/*
 * Rounding for double, int and decimal values, plus a denominator chosen for each decimal value.
 */
namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public interface IRounding
    {
        double Round(double value);
        int Round(int value);
        decimal Round(decimal value);
    }

    public interface IRoundingCriteria
    {
        decimal GetDenominator(decimal value);
    }
}
