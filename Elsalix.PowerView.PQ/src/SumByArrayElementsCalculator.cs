/*
 * Combines two float arrays element by element, treating NaN and 0 as absent. Each slot gets the
 * sum when both values are present, the present one when only one is, and NaN when neither is.
 */
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.PQ
{
    /// <summary>
    /// Calculate SUM function by element. Result= {sum(pfCapPos[0], pfIndPos[0]), sum(pfCapPos[1], pfIndPos[1])...}
    /// </summary>
    public class SumByArrayElementsCalculator : IArrayElementsCalculator
    {
        public IEnumerable<float> Calculate(float[] pfCapPos, float[] pfIndPos)
        {
            // The output length follows pfCapPos. pfIndPos must be at least as long or indexing
            // throws, and any extra pfIndPos elements are ignored.
            float[] targetArr = new float[pfCapPos.Length];
            for (int i = 0; i < pfCapPos.Length; i++)
            {
                // Examples: (2, 3) gives 5, (NaN, 3) gives 3, (4, 0) gives 4, and (0, NaN) gives
                // NaN.
                if ((float.IsNaN(pfCapPos[i]) || pfCapPos[i].Equals(0f)) && (pfIndPos[i].Equals(0f) || float.IsNaN(pfIndPos[i])))
                {
                    targetArr[i] = float.NaN;
                    continue;
                }

                if (float.IsNaN(pfIndPos[i]) || pfIndPos[i].Equals(0f))
                    targetArr[i] = pfCapPos[i];
                else if (float.IsNaN(pfCapPos[i]) || pfCapPos[i].Equals(0f))
                    targetArr[i] = pfIndPos[i];
                else
                    targetArr[i] = pfIndPos[i] + pfCapPos[i];
            }
            return targetArr;
        }
    }
}
