/*
 * Limit set with both curves: a time axis from 10^-5 s across ten decades, values 0 to 400 at 100
 * per grid line, and cycle ticks 10^-2 to 10^3. The overvoltage curve starts at the top of the
 * value range, so the renderer's fill, closed back at y 400, shades the area above it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Elsalix.PowerView.Reporting.Curves
{
    public class ITICCurveLimits : IEventCurveLimits
    {
        public EventCurveSettings CurveSettings
        {
            get
            {
                return new EventCurveSettings()
                {
                    XAxisMinLogValue = -5,
                    XAxisNumberOfLines = 10,
                    NominalRange = 400,
                    CyclesGridMax = 3,
                    CyclesGridMin = -2
                };
            }
        }
        public IEnumerable<PointF> Undervoltage
        {
            get
            {
                // Undervoltage staircase: 70 until 0.5 s, 80 until 10 s, then 90; its fill closes
                // along y 0.
                return new PointF[] {
                    new PointF(0.02f, 0),
                    new PointF(0.02f, 70),
                    new PointF(0.5f, 70),
                    new PointF(0.5f, 80),
                    new PointF(10, 80),
                    new PointF(10, 90),
                    new PointF(1000000, 90) };
            }
        }
        public IEnumerable<PointF> Overvoltage
        {
            get
            {
                // The first overvoltage x is one third of a decade past 10^-4 s: 10^(-4 + 1/3) ≈
                // 0.000215 s, at the top value 400.
                var oneThird = 1.0 / 3.0;
                return new PointF[] {
                    new PointF((float)Math.Pow(10,Math.Log10(0.0001) + oneThird) , 400),
                    new PointF(0.001f, 200),
                    new PointF(0.003f, 140),
                    new PointF(0.003f, 120),
                    new PointF(0.5f, 120),
                    new PointF(0.5f, 110),
                    new PointF(1000000, 110) };
            }
        }
    }
}
