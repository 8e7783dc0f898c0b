/*
 * Picks a block algorithm for each measurement from its interval type and its parent channel's
 * quantity type. Minimal uses a minimum calculator. Maximum and the event-type intervals use a
 * maximum calculator. The average-type intervals ask AverageIntervalCalculatorProviderFactory for
 * a calculator, but a SumCalc answer is replaced by a mean. Interval types outside the switch give
 * null, which MeanMeasurementProcessor treats as leaving the measurement unchanged.
 */
using System;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.Calculator;
using Elsalix.PowerView.V3.Common.Calculator;
using Elsalix.PowerView.V3.Common.Logic;

namespace Elsalix.PowerView.V3.Common.Mean
{
    public class ProcessAlgorithmProvider : IProcessAlgorithmProvider<IProcessAlgorithm>
    {
        private readonly AverageIntervalCalculatorProviderFactory _calcProvider;

        public ProcessAlgorithmProvider()
        {
            _calcProvider = new AverageIntervalCalculatorProviderFactory(true);
        }

        public IProcessAlgorithm Get(PQMeasurement measurement)
        {
            var pqChannel = measurement.ParentChannel;
            // The quantity type is read from the parent channel, not from the measurement, so an
            // unattached measurement cannot be handled and throws instead.
            if (pqChannel == null)
            {
                throw new ArgumentNullException(nameof(pqChannel));
            }
            QuantityType qType = pqChannel.QuantityInfo.QuantityType;
            return GetBy(measurement.IntervalType, qType);
        }

        private IProcessAlgorithm GetBy(
            IntervalType intervalType, QuantityType qType)
        {
            switch (intervalType)
            {
                case IntervalType.Minimal:
                    return new ProcessAlgorithm(new MinCalc());
                case IntervalType.Average:
                case IntervalType.Fundamental:
                case IntervalType.Harmonics:
                case IntervalType.InterHarmonic:
                case IntervalType.totalHarmonicsDistortion:
                case IntervalType.flicker:
                case IntervalType.Energy:
                case IntervalType.Unbalance:
                case IntervalType.Signalling:
                case IntervalType.Frequency:
                {
                    // The provider for the interval type chooses the calculator for the quantity
                    // type; the resulting calculator is used for every block of this measurement.
                    var calc = _calcProvider.Get(intervalType).GetCalculator(qType);
                    // The exact type is compared, so a subclass of SumCalc would not match. A
                    // matching sum is replaced by AvgProcessAlgorithm, so each block gets the mean
                    // of its samples instead of their total.
                    if (calc.GetType() == typeof(SumCalc))
                    {
                        return new AvgProcessAlgorithm();
                    }
                    return new ProcessAlgorithm(calc);
                }
                case IntervalType.Maximum:
                case IntervalType.DipEvent:
                case IntervalType.SagSwell:
                case IntervalType.Interruption:
                case IntervalType.Transient:
                case IntervalType.Alarm:
                case IntervalType.RapidVoltageChange:
                    return new ProcessAlgorithm(new MaxCalc());
            }

            // Any interval type not listed above ends here.
            return null;
        }
    }
}
