/*
 * Defines a pluggable way to merge two parallel float arrays element by element, with one
 * implementation that averages each pair while treating zero and NaN as missing.
 */
using System.Collections.Generic;
using System.Linq;
using Itenso.TimePeriod;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.PQ
{
    internal interface IArrayElementsCalculator
    {
        IEnumerable<float> Calculate(float[] pfCapPos, float[] pfIndPos);
    }

    internal class AverageByArrayElementsCalculator : IArrayElementsCalculator
    {
        #region IArrayElementsCalculator Members
        public IEnumerable<float> Calculate(float[] pfCapPos, float[] pfIndPos)
        {
            // Zip pairs entries by position, stops at the shorter array and runs lazily on
            // enumeration. Both entries missing gives NaN and one missing gives the other, e.g.
            // (0, 4) gives 4 and (2, 4) gives 3.
            return pfIndPos.Zip(pfCapPos, (c, i) =>
            {
                if (float.IsNaN(i) || i.Equals(0))
                {
                    if (c.Equals(0) || float.IsNaN(c))
                    {
                        return float.NaN;
                    }
                }
                if (float.IsNaN(c) || c.Equals(0))
                {
                    return i;
                }
                if (float.IsNaN(i) || i.Equals(0))
                {
                    return c;
                }
                return (c + i) / 2f;
            });
        }
        #endregion IArrayElementsCalculator Members
    }
}
