/*
 * Averages the finite values in [start, end), leaving NaN and infinities out of both the sum and
 * the count; the other overloads forward to the range overload, which subclasses can override.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.PQ.Calculator
{
    public class MeanCalc : ICalculator
    {
        public double Calculate(IList<float> values)
        {
            return Calculate(values, 0, values.Count);
        }

        public virtual double Calculate(IList<float> values, int start, int end)
        {
            // sum stays NaN until a finite value arrives, so a range with no finite values returns
            // NaN / 0 = NaN; for [2, NaN, 4] the result is 6 / 2 = 3.
            double sum = double.NaN;
            int n = 0;

            for (int i = start; i < end; i++)
            {
                if (values[i].IsFinite())
                {
                    if (double.IsNaN(sum))
                    {
                        sum = 0;
                    }

                    sum += values[i];
                    ++n;
                }
            }

            if (end - start == 0)
            {
                return double.NaN;
            }

            return sum / n;
        }

        public double Calculate(IList<float> values, int length)
        {
            return Calculate(values, 0, length);
        }
    }
}
