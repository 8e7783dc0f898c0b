/*
 * Declares choosing a short-circuit current calculator from short current settings.
 */
namespace Elsalix.PowerView.Reporting.IEEE519
{
    public interface IShortCircuitCurrentCalculatorFactory
    {
        IShortCircuitCurrent GetCalculator(ISupportShortCurrent settings);
    }
}
