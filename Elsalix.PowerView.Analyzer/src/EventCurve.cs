/*
 * A custom-drawn WinForms control that plots events on a tolerance curve. DisplayEvents stores the
 * phase and a snapshot of the events in the renderer and invalidates. OnPaint has the renderer
 * draw and keeps the plot bounds it returns. OnMouseMove uses those bounds to map each event to
 * pixels and find those near the cursor. Handlers of TooltipRequested may rewrite the text before
 * the shared ToolTip is shown or hidden.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Curves;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Shows events against a voltage tolerance curve (CBEMA, ITIC, IEC 61000-4-11): the renderer
    /// draws the limits and the events, the control asks TooltipRequested for the text of the
    /// events under the mouse.
    /// </summary>
    public class EventCurve : Control
    {
        /// <summary>
        /// Passed to the renderer on every paint as the DPI to render for.
        /// </summary>
        private const int TargetDpi = 96;
        /// <summary>
        /// Half-width in pixels of the square around the cursor in which an event counts as
        /// hovered; an event drawn at (100,50) is hit for a cursor at X 96..104 and Y 46..54.
        /// </summary>
        private const float HoverRadius = 4;

        private readonly IEventCurveRenderer _renderer;
        private readonly ToolTip _toolTip = new ToolTip();
        /// <summary>
        /// Null until the first paint; mouse moves before that find nothing and show no tooltip.
        /// </summary>
        private EventCurveRenderer.BoundsInfo _bounds;
        /// <summary>
        /// The text currently shown, or null when hidden; the tooltip is shown again only when this
        /// changes.
        /// </summary>
        private string _lastTip;

        public class TooltipCaptionArgs : EventArgs
        {
            public TooltipCaptionArgs(IList<EventInfo> hoveredEvents, string tooltipText)
            {
                HoveredEvents = hoveredEvents;
                TooltipText = tooltipText;
            }

            public IList<EventInfo> HoveredEvents { get; private set; }
            /// <summary>
            /// Settable so TooltipRequested handlers can replace the default text.
            /// </summary>
            public string TooltipText { get; set; }
        }

        public EventCurve(IEventCurveRenderer renderer)
        {
            _renderer = renderer;
            // Double-buffered user painting draws the whole plot in OnPaint; ResizeRedraw repaints
            // on every resize, since the renderer is given the current ClientRectangle.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
        }

        public event EventHandler<TooltipCaptionArgs> TooltipRequested;

        public bool ContainsData
        {
            get { return _renderer.PQEvents.Any(); }
        }

        public void DisplayEvents(PhaseType phaseType, IEnumerable<EventInfo> events)
        {
            _renderer.PhaseType = phaseType;
            // ToList takes a snapshot, so later changes to the caller's sequence do not reach the
            // plot.
            _renderer.PQEvents = events.ToList();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            _bounds = _renderer.RenderControl(e.Graphics, ClientRectangle, Font, TargetDpi);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_bounds == null)
                return;

            var hovered = _renderer.PQEvents.Where(evt =>
            {
                PointF pt = _renderer.GetEventCoordinates(_bounds, evt);
                return Math.Abs(pt.X - e.X) <= HoverRadius && Math.Abs(pt.Y - e.Y) <= HoverRadius;
            }).ToList();

            var args = new TooltipCaptionArgs(hovered, string.Join(Environment.NewLine,
                hovered.Select(evt => string.Format("L{0}: {1:0.##} %, {2:0.###} s", evt.PhaseNo, evt.RecordedValue, evt.DurationSeconds))));
            TooltipRequested?.Invoke(this, args);

            // With no hovered events the tip is null whatever a handler set, which hides the
            // tooltip.
            string tip = hovered.Count == 0 ? null : args.TooltipText;
            if (tip == _lastTip)
                return;
            _lastTip = tip;
            if (tip == null)
                _toolTip.Hide(this);
            else
                _toolTip.Show(tip, this, e.X + 12, e.Y + 12);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
