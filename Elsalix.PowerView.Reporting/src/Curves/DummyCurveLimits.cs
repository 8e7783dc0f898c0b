/*
 * Implements the same curve-limit contract with the same chart settings as the CBEMA limits, but
 * both limit curves are empty sequences.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Elsalix.PowerView.Reporting.Curves
{
    public class DummyCurveLimits : IEventCurveLimits
    {
        public EventCurveSettings CurveSettings => new EventCurveSettings
        {
            XAxisMinLogValue = -5,
            XAxisNumberOfLines = 10,
            NominalRange = 400,
            CyclesGridMax = 3,
            CyclesGridMin = -2
        };

        /// <summary>
        /// A fresh empty list is returned on every read, so it yields no points.
        /// </summary>
        public IEnumerable<PointF> Undervoltage => new List<PointF>();
        public IEnumerable<PointF> Overvoltage => new List<PointF>();
    }
}
