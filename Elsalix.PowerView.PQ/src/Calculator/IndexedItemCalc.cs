/*
 * Returns the last element of the requested range, values[end - 1], and ignores start, so a
 * whole-list call gives the final element and an empty range indexes -1.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.PQ.Calculator
{
    public class IndexedItemCalc : ICalculator
    {
        public double Calculate(IList<float> values)
        {
            return Calculate(values, 0, values.Count);
        }

        public double Calculate(IList<float> values, int start, int end)
        {
            return values[end - 1];
        }

        public double Calculate(IList<float> values, int length)
        {
            return Calculate(values, 0, length);
        }
    }
}
