/*
 * Finds the smallest value in [start, end) without a finiteness filter: NaN never compares below
 * min and is passed over, -Infinity is returned if present, and an empty or all-NaN range returns
 * +Infinity.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.PQ.Calculator
{
    public class MinCalc : ICalculator
    {
        public double Calculate(IList<float> values)
        {
            return Calculate(values, 0, values.Count);
        }

        public double Calculate(IList<float> values, int start, int end)
        {
            double min = double.PositiveInfinity;

            for (int i = start; i < end; i++)
            {
                if (values[i] < min)
                {
                    min = values[i];
                }
            }

            return min;
        }

        public double Calculate(IList<float> values, int length)
        {
            return Calculate(values, 0, length);
        }
    }
}
