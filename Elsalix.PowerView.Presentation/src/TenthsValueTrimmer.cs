/*
 * Truncates toward zero to one decimal: 3.79 gives 3.7 and -3.79 gives -3.7.
 */
using System;

namespace Elsalix.PowerView.Presentation
{
    public class TenthsValueTrimmer : IValueTrimmer
    {
        public double Trim(double value)
        {
            return Math.Truncate(value * 10) / 10;
        }
    }
}
