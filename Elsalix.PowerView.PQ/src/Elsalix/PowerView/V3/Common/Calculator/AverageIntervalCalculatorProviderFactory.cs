/*
 * Maps an interval type to the provider that computes its averages, and passes the constructor's
 * energies-as-sum flag only to the plain and on-interval average providers.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Calculator
{
    public class AverageIntervalCalculatorProviderFactory
    {
        /// <summary>
        /// Set once in the constructor; the percentage and dummy providers are created without it.
        /// </summary>
        private readonly bool _energiesAsSum;

        public AverageIntervalCalculatorProviderFactory(bool energiesAsSum = true)
        {
            _energiesAsSum = energiesAsSum;
        }

        public IAverageIntervalCalculatorProvider Get(IntervalType iType)
        {
            switch (iType)
            {
                case IntervalType.RmsAvgOn:
                case IntervalType.HarmAvgOn:
                    return new AverageOnIntervalCalculatorProvider(_energiesAsSum);
                case IntervalType.RmsAvg:
                case IntervalType.HarmAvg:
                case IntervalType.THDabsAvg:
                case IntervalType.THDabsV3Avg:
                    return new AverageIntervalCalculatorProvider(_energiesAsSum);
                case IntervalType.HarmAvgPerc:
                case IntervalType.THDpercAvg:
                case IntervalType.THDpercV3Avg:
                case IntervalType.HarmAvgPercPV:
                    return new AveragePercIntervalCalculatorProvider();
                // Any interval type not listed above gets the dummy provider rather than an
                // exception.
                default:
                    return new DummyIntervalCalculatorProvider();

            }
        }
    }
}
