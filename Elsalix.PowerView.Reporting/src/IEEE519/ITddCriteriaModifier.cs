/*
 * Declares a multiplier for each harmonic number.
 */
namespace Elsalix.PowerView.Reporting.IEEE519
{
    public interface ITddCriteriaModifier
    {
        double GetMultiplier(int harmonicNumber);
    }
}
