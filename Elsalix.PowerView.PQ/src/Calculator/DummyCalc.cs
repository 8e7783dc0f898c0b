/*
 * Yields the list's sole element when it holds exactly one value, otherwise NaN; start, end and
 * length never change the result, and the shorter overloads forward to the range overload.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.PQ.Calculator
{
    public class DummyCalc : ICalculator
    {
        public double Calculate(IList<float> values)
        {
            return Calculate(values, 0, values.Count);
        }

        public double Calculate(IList<float> values, int start, int end)
        {
            if (values.Count == 1)
            {
                return values[0];
            }

            return double.NaN;
        }

        public double Calculate(IList<float> values, int length)
        {
            return Calculate(values, 0, length);
        }
    }
}
