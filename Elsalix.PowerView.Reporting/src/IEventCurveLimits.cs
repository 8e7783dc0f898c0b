/*
 * Exposes undervoltage and overvoltage event curve limits, each as a point array.
 */
using System.Drawing;

namespace Elsalix.PowerView.Reporting
{

    public interface IEventCurveLimits
    {
        PointF[] Undervoltage { get; }
        PointF[] Overvoltage { get; }
    }
}
