/*
 * Gives the ITIC limit pair: a stepped undervoltage floor rising to 90 and an overvoltage ceiling
 * falling from 400 to 110, each built as a fresh PointF array on every read.
 */
using System;
using System.Drawing;

namespace Elsalix.PowerView.Reporting
{
    public class ITICCurveLimits : IEventCurveLimits
    {
        public PointF[] Undervoltage
        {
            get
            {
                // UI WORKAROUND: Don't start at 0,0.
                // UI WORKAROUND: Don't let the line go to infinity, as it propagates.
                return new[]
                       {
                           new PointF(0.02f, 0f),
                           new PointF(0.02f, 70f),
                           new PointF(0.5f, 70f),
                           new PointF(0.5f, 80f),
                           new PointF(10f, 80f),
                           new PointF(10f, 90f),
                           new PointF(1000000f, 90f),
                       };
            }
        }

        public PointF[] Overvoltage
        {
            get
            {
                // lo is -4, so the first X is 10^(-4 + 1/3), about 0.000215, a third of a decade
                // above 0.0001.
                var lo = Math.Log10(0.0001);

                {
                    // From 0.003 on, the curve drops in vertical steps, 140 to 120 and then 120 to
                    // 110 at 0.5, and holds 110 out to the far right end.
                    return new[]
                           {
                               new PointF((float)Math.Pow(10, lo + 1.0 / 3), 400f),
                               new PointF(0.001f, 200f),
                               new PointF(0.003f, 140f),
                               new PointF(0.003f, 120f),
                               new PointF(0.5f, 120f),
                               new PointF(0.5f, 110f),
                               new PointF(1000000, 110f),
                           };
                }
            }
        }
    }
}
