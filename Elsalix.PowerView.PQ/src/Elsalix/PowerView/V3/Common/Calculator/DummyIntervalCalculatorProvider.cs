/*
 * Answers every QuantityType, listed or not, with a new DummyCalc, ignoring qType and keeping no
 * state.
 */
namespace Elsalix.PowerView.V3.Common.Calculator
{
    using Elsalix.PowerView.PQ;
    using Elsalix.PowerView.PQ.Calculator;

    public class DummyIntervalCalculatorProvider : IAverageIntervalCalculatorProvider
    {
        public ICalculator GetCalculator(QuantityType qType)
        {
            return new DummyCalc();
        }
    }
}
