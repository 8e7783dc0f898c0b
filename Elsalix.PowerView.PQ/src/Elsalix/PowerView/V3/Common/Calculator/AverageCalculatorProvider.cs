/*
 * Chooses how samples of a quantity are averaged: voltage, current, their harmonics,
 * interharmonics and THD, and the negative-sequence current ratio use a root-mean-square
 * calculator, while every other quantity type falls back to a plain mean.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.Calculator;

namespace Elsalix.PowerView.V3.Common.Calculator
{
    public class AverageCalculatorProvider
    {
        /// <summary>
        /// A new calculator instance is returned on each call.
        /// </summary>
        public ICalculator GetCalculator(QuantityType qType)
        {
            switch (qType)
            {
                case QuantityType.VoltageHarmonic:
                case QuantityType.CurrentHarmonic:
                case QuantityType.VoltageInterHarmonic:
                case QuantityType.CurrentInterHarmonic:
                case QuantityType.Voltage:
                case QuantityType.Current:
                case QuantityType.VoltageTHD:
                case QuantityType.CurrentTHD:
                case QuantityType.NegativeSequenceCurrentRatio:
                    return new RootMeanSquareCalc();
                default:
                    return new MeanCalc();
            }
        }
    }
}
