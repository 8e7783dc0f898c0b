/*
 * Reduces a list of floats to one double, over the whole list, a start-to-end range, or a given
 * length.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.PQ.Calculator
{
    public interface ICalculator
    {
        double Calculate(IList<float> values);

        double Calculate(IList<float> values, int start, int end);

        double Calculate(IList<float> values, int length);
    }
}
