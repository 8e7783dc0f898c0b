/*
 * Declares rendering an event curve into a rectangle on a Graphics at a target DPI. The returned
 * bounds are what GetEventCoordinates needs to place each event as a point. Events, phase type and
 * font are settable.
 */
using System.Collections.Generic;
using System.Drawing;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.Curves
{
    public interface IEventCurveRenderer
    {
        PointF[] OvervoltageLimit { get; }
        PointF[] UndervoltageLimit { get; }
        IEnumerable<EventInfo> PQEvents { get; set; }
        PhaseType PhaseType { get; set; }
        Font Font { get; set; }

        EventCurveRenderer.BoundsInfo RenderControl(Graphics g, Rectangle rect, Font font, int targetDpi);
        PointF GetEventCoordinates(EventCurveRenderer.BoundsInfo bounds, EventInfo evt);
    }
}
