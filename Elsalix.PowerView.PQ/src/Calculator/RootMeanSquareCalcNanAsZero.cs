/*
 * Overwrites non-finite entries of the range in the caller's list with 0 before the base
 * computation; the divisor is already the range length, so [3, NaN, 4] still gives sqrt(25 / 3),
 * while an all-NaN range gives 0.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.PQ.Calculator
{
    public class RootMeanSquareCalcNanAsZero : RootMeanSquareCalc
    {
        public override double Calculate(IList<float> values, int start, int end)
        {
            for (int i = start; i < end; i++)
            {
                if (!values[i].IsFinite())
                {
                    values[i] = 0;
                }
            }

            return base.Calculate(values, start, end);
        }
    }
}
