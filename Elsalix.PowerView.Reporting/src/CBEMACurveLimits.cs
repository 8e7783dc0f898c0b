/*
 * Produces the lower and upper limit curves of a CBEMA-style chart as point arrays. Each property
 * samples 100 log-spaced inputs from GenerateLogspace and maps each input i to x = i/20*1.2, so i
 * = 20 gives x = 1.2. The y value comes from a polynomial in 10*log10(i) and is clamped to a fixed
 * band.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Elsalix.PowerView.Reporting
{
    public class CBEMACurveLimits : IEventCurveLimits
    {
        public PointF[] Undervoltage
        {
            get
            {
                return GenerateLogspace(0.5, 10000000, 100)
                    .Select(i => new PointF((float) (i/20*1.2), UndervoltageFcn(i)))
                    .ToArray();
            }
        }

        public PointF[] Overvoltage
        {
            get
            {
                return GenerateLogspace(0.001, 10000000, 100)
                    .Select(i => new PointF((float) (i/20*1.2), OvervoltageFcn(i)))
                    .ToArray();
            }
        }

        public static float UndervoltageFcn(double i)
        {
            // Example: i = 1000 gives 30, which is at least 22, so 87 is returned; the cut-over
            // sits at i = 10^2.2, about 158.
            i = Math.Log10(i)*10;
            if (i >= 22) return 87;
            var result = (75*Math.Pow(i, 3) - 4381*Math.Pow(i, 2) + 86462*i + 297094)/10040;
            if (result < 0) return 0f;
            if (result > 87) return 87f;
            return (float) result;
        }

        public static float OvervoltageFcn(double i)
        {
            i = Math.Log10(i)*10;
            if (i >= 13) return 106;
            // Past the early return i is below 13, so the shifted argument stays below 44; the
            // result is then held between 106 and 400.
            i += 31;
            double result = -0.0000529379460 * Math.Pow(i, 4)
                            + 0.0034756355010 * Math.Pow(i, 3)
                            + 0.1663509900030 * Math.Pow(i, 2)
                            - 16.5953292778600*Math.Pow(i, 1)
                            + 416.3500664493600;

            if (result < 106) return 106;
            if (result > 400) return 400;
            return (float) result;
        }

        public static IEnumerable<double> GenerateLogspace(double from, double to, int numPoints)
        {
            var start = Math.Log10(from);
            var end = Math.Log10(to);
            // With 100 points the step is a 99th of the log span; numPoints must be at least 2,
            // since 1 divides by zero and yields NaN.
            var increment = (end - start)/(numPoints - 1);
            for (var i = 0; i < numPoints; i++)
            {
                yield return Math.Pow(10, start + increment*i);
            }
        }
    }
}
