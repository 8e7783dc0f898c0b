/*
 * Picks a rounding step from a value's magnitude: 1 below 1000, 10 below 10000, 100 below 100000
 * and 1000 from there up.
 */
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class TransientRoundingCriteria : IRoundingCriteria 
    {
        public decimal GetDenominator(decimal value)
        {
            // Negative values are mirrored, so -5000 gets the same step of 10 as 5000.
            if (value < 0)
            {
                value = -value;
            }

            if (value >= 0 && value < 1000)
            {
                return 1;
            }
            if (value >= 1000 && value < 10000)
            {
                return 10;
            }
            if (value >= 10000 && value < 100000)
            {
                return 100;
            }
            return 1000;
        }
    }
}
