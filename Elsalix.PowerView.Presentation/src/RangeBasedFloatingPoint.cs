/*
 * Picks a fixed-decimal or exponential format for values within a range, adding decimals as the
 * range narrows. It exposes the chosen format string and its digit count.
 */
using System;

namespace Elsalix.PowerView.Presentation
{
    public class RangeBasedFloatingPoint : FloatingPointFormatter
    {
        public override string Format { get; }
        public int Decimals { get; }

        public RangeBasedFloatingPoint(double min, double max)
        {
            // A range that is empty, reversed, at the double extremes or NaN has no usable span,
            // so the choice falls back to the size of min alone: min 42 gives 0.00, min 0 gives
            // 0.0, and a negative min gives 0.0000.
            if (max <= min || max == double.MaxValue || min == double.MinValue ||
                double.IsNaN(max) || double.IsNaN(min))
            {
                if (min >= 100.0)
                {
                    Format = "0.0";
                    Decimals = 1;
                }
                else if (min >= 10.0)
                {
                    Format = "0.00";
                    Decimals = 2;
                }
                else if (min >= 1.0)
                {
                    Format = "0.000";
                    Decimals = 3;
                }
                else if (min == 0.0)
                {
                    Format = "0.0";
                    Decimals = 1;
                }
                else
                {
                    Format = "0.0000";
                    Decimals = 4;
                }
                return;
            }

            // This is the decade of the span: min 0 and max 250 give floor(log10 250) = 2, so
            // 0.00; a span of 0.005 gives -3, so 0.000.
            double d = Math.Floor(Math.Log10(max - min));

            if (d > 4.0)
            {
                Format = "0.0";
                Decimals = 1;
            }
            else if (d >= 1.0)
            {
                Format = "0.00";
                Decimals = 2;
            }
            else if (d >= -3.0)
            {
                Format = "0.000";
                Decimals = 3;
            }
            else if (d >= -4.0)
            {
                Format = "0.0000";
                Decimals = 4;
            }
            else if (d >= -6.0)
            {
                Format = "0.000000";
                Decimals = 6;
            }
            else if (d >= -8.0)
            {
                Format = "0.0000000";
                Decimals = 7;
            }
            else
            {
                Format = "e4";
                Decimals = 8;
            }
        }
    }
}
