/*
 * Computes the root mean square over [start, end): squares of finite entries are summed but
 * divided by the full range length, so [3, NaN, 4] gives sqrt(25 / 3) ≈ 2.89.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.PQ.Calculator
{
    public class RootMeanSquareCalc : ICalculator
    {
        public double Calculate(IList<float> values)
        {
            return Calculate(values, 0, values.Count);
        }

        public virtual double Calculate(IList<float> values, int start, int end)
        {
            // Starting at NaN makes a range with no finite values, or an empty one, return
            // sqrt(NaN) = NaN.
            double sum = double.NaN;

            for (int i = start; i < end; i++)
            {
                if (values[i].IsFinite())
                {
                    if (!sum.IsFinite())
                    {
                        sum = 0;
                    }

                    sum += values[i] * values[i];
                }
            }

            return Math.Sqrt(sum / (end - start));
        }

        public double Calculate(IList<float> values, int length)
        {
            return Calculate(values, 0, length);
        }
    }
}
