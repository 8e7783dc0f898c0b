/*
 * Returns the ICalculator to use for a given QuantityType.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.Calculator;

namespace Elsalix.PowerView.V3.Common.Calculator
{
    public interface IAverageIntervalCalculatorProvider
    {
        ICalculator GetCalculator(QuantityType qType);
    }
}
