/*
 * Uses the same axis layout as IEC61000_4_11_Class2 (10^-3 to 10^5 s, values 0 to 100, cycle ticks
 * 10^-1 to 10^3), with a finer undervoltage staircase and an empty overvoltage curve; getters
 * build new objects on each read.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Elsalix.PowerView.Reporting.Curves
{
    public class IEC61000_4_11_Class3 : IEventCurveLimits
    {
        public EventCurveSettings CurveSettings
        {
            get
            {
                return new EventCurveSettings()
                {
                    XAxisMinLogValue = -3,
                    XAxisNumberOfLines = 8,
                    NominalRange = 100,//%
                    CyclesGridMax = 3,
                    CyclesGridMin = -1
                };
            }
        }
        public IEnumerable<PointF> Undervoltage
        {
            get
            {
                // The level rises with duration: 40 until 0.2 s, 70 until 0.5 s, 80 until 5 s,
                // then 90. The fill closes along y 0 and shades below this line.
                return new PointF[] {
                    new PointF(0.02f, 0),
                    new PointF(0.02f, 40),
                    new PointF(0.2f, 40),
                    new PointF(0.2f, 70),
                    new PointF(0.5f, 70),
                    new PointF(0.5f, 80),
                    new PointF(5, 80),
                    new PointF(5, 90),
                    new PointF(1000000, 90) };
            }
        }

        public IEnumerable<PointF> Overvoltage
        {
            get
            {
                return new PointF[] { };
            }
        }
    }
}
