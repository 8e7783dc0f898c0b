/*
 * Declares curve settings together with undervoltage and overvoltage limit curves given as point
 * sequences.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Elsalix.PowerView.Reporting.Curves
{
    public interface IEventCurveLimits
    {
        EventCurveSettings CurveSettings { get; }
        IEnumerable<PointF> Undervoltage { get; }
        IEnumerable<PointF> Overvoltage { get; }
    }
}
