/*
 * Fixed limit set for the event chart: a time axis from 10^-3 s across eight decades, values 0 to
 * 100 at 25 per grid line, cycle ticks 10^-1 to 10^3, a stepped undervoltage curve and an empty
 * overvoltage curve. Each getter builds new objects on every read.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Elsalix.PowerView.Reporting.Curves
{
    public class IEC61000_4_11_Class2 : IEventCurveLimits
    {
        public EventCurveSettings CurveSettings
        {
            get
            {
                return new EventCurveSettings()
                {
                    XAxisMinLogValue = -3,
                    XAxisNumberOfLines = 8,
                    NominalRange = 100,
                    CyclesGridMax = 3,
                    CyclesGridMin = -1
                };
            }
        }
        public IEnumerable<PointF> Undervoltage
        {
            get
            {
                // Seconds against value: 70 until 0.5 s, then 90; the 1000000 s end lies past 10^5
                // s and clamps to the right edge.
                return new PointF[] {
                    new PointF(0.02f, 0),
                    new PointF(0.02f, 70),
                    new PointF(0.5f, 70),
                    new PointF(0.5f, 90),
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
