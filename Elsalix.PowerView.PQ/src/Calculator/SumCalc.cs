/*
 * Sums the finite values in [start, end), skipping NaN and infinities; the whole-list and length
 * overloads forward to the range overload, which subclasses may override.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.PQ.Calculator
{
    public class SumCalc : ICalculator
    {
        public double Calculate(IList<float> values)
        {
            return Calculate(values, 0, values.Count);
        }

        public virtual double Calculate(IList<float> values, int start, int end)
        {
            // sum starts as NaN and becomes 0 at the first finite value, so an empty or
            // all-non-finite range returns NaN, not 0: [1, NaN, 2] gives 3, [NaN] gives NaN.
            double sum = double.NaN;

            for (int i = start; i < end; i++)
            {
                if (values[i].IsFinite())
                {
                    if (!sum.IsFinite())
                    {
                        sum = 0;
                    }

                    sum += values[i];
                }
            }

            return sum;
        }

        public double Calculate(IList<float> values, int length)
        {
            return Calculate(values, 0, length);
        }
    }
}
