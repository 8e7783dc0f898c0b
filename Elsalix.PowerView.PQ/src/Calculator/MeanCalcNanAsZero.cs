/*
 * Writes 0 over every non-finite entry of the range in the caller's list, then averages with
 * MeanCalc, so those entries now count: [2, NaN, 4] gives 6 / 3 = 2.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.PQ.Calculator
{
    public class MeanCalcNanAsZero : MeanCalc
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
