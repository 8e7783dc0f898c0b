/*
 * Finds the largest finite value in the half-open range [start, end); the whole-list and length
 * overloads forward to it with start 0.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.PQ.Calculator
{
    public class MaxCalc : ICalculator
    {
        public double Calculate(IList<float> values)
        {
            return Calculate(values, 0, values.Count);
        }

        public double Calculate(IList<float> values, int start, int end)
        {
            // NegativeInfinity is a sentinel that any finite value beats, so if it survives the
            // loop no finite value was seen and NaN is returned; for example [NaN, +Inf] gives
            // NaN.
            double max = double.NegativeInfinity;

            for (int i = start; i < end; i++)
            {
                if (values[i].IsFinite() && (values[i] > max))
                {
                    max = values[i];
                }
            }

            if (max == double.NegativeInfinity)
            {
                max = double.NaN;
            }

            return max;
        }

        public double Calculate(IList<float> values, int length)
        {
            return Calculate(values, 0, length);
        }
    }
}
