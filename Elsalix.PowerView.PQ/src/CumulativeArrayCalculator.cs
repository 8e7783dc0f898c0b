/*
 * Builds a running-sum array of the same length as the input, skipping non-finite entries.
 */
using Elsalix.PowerView.Common;
namespace Elsalix.PowerView.PQ
{
    public class CumulativeArrayCalculator
    {
        public double[] Cumulative(double[] source)
        {
            var result = new double[source.Length];
            var pom = 0.0;
            for (int i = 0; i < source.Length; i++)
            {
                // NaN or infinite samples add nothing, so [1, NaN, 2] yields [1, 1, 3].
                if (source[i].IsFinite())
                    pom += source[i];
                result[i] = pom;
            }
            return result;
        }
    }
}
