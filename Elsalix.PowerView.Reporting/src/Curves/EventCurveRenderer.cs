/*
 * Paints an event-limit chart with GDI+: a logarithmic duration axis against a linear value axis
 * titled as percent of nominal, shaded and outlined over- and undervoltage limit curves, a phase
 * legend, and one marker per event. The constructor copies axis settings and limit points from an
 * IEventCurveLimits, and callers set PQEvents and PhaseType before calling RenderControl.
 * RenderControl builds a BoundsInfo of layout rectangles, then paints in a fixed order so later
 * layers sit on top: limit fills, grid and labels, limit lines, event markers. Every data point
 * goes through ScaleToAxis, which maps seconds and values into LimitedAxisRect and clamps to it.
 * The returned BoundsInfo lets callers map further events the same way through
 * GetEventCoordinates.
 */
using Itenso.TimePeriod;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.PQ;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Reporting.Curves
{
    public class EventCurveRenderer : IEventCurveRenderer
    {
        /// <summary>
        /// Limit curve points in data units (x in seconds, y in value units), copied once in the
        /// constructor and scaled to pixels on every render.
        /// </summary>
        private readonly PointF[] _overvoltageLimit;
        private readonly PointF[] _undervoltageLimit;
        /// <summary>
        /// Cycles per second; only DrawCycles uses it, to turn cycle counts into seconds.
        /// </summary>
        private readonly int _gridFreq;
        private PhaseType _phaseType;
        /// <summary>
        /// The value 10 serves twice: as the vertical inset of LimitedAxisRect in GetBounds, and as
        /// the base of the decade powers in DrawXGrid and DrawCycles.
        /// </summary>
        private const double YGridPaddingPercentOfMajor = 10;
        public PointF[] OvervoltageLimit
        {
            get
            {
                return _overvoltageLimit;
            }
        }
        public PointF[] UndervoltageLimit
        {
            get
            {
                return _undervoltageLimit;
            }
        }
        /// <summary>
        /// Starts as an empty array, so rendering before PQEvents is set draws no markers;
        /// assigning null makes the foreach in DrawActualEvents throw.
        /// </summary>
        private IEnumerable<EventInfo> _events = new EventInfo[0];
        public IEnumerable<EventInfo> PQEvents
        {
            get
            {
                return _events;
            }
            set
            {
                _events = value;
            }
        }
        public PhaseType PhaseType
        {
            get
            {
                return _phaseType;
            }
            set
            {
                _phaseType = value;
            }
        }
        /// <summary>
        /// Decade exponent at the left edge of the time axis; with -3 and 8 lines the axis spans
        /// 10^-3 to 10^5 s.
        /// </summary>
        private readonly int _xAxisMinLogValue;
        private readonly int _xAxisNumberOfLines;
        /// <summary>
        /// Left margin for Y labels; it is also added to BottomPaddingPx to leave room below the
        /// axis for X labels, cycle ticks and the legend.
        /// </summary>
        private const int AxisPaddingPx = 100;
        private const int RightPaddingPx = 25;
        private const int BottomPaddingPx = 30;
        /// <summary>
        /// Number of vertical intervals; the Y grid draws one more line than this.
        /// </summary>
        private const int YAxisNumberOfLines = 4;
        /// <summary>
        /// Value units per vertical interval, (int)NominalRange / 4: the cast applies before the
        /// integer division, so 100 gives 25 and 400 gives 100.
        /// </summary>
        private readonly int _gridHeight;
        public Font Font { get; set; }
        /// <summary>
        /// Exponent range, inclusive at both ends, of the cycle-count ticks drawn by DrawCycles.
        /// </summary>
        private readonly int _cyclesMin;
        private readonly int _cyclesMax;
        public EventCurveRenderer(int gridFreq,IEventCurveLimits limits)
        {
            _xAxisMinLogValue = limits.CurveSettings.XAxisMinLogValue;
            _xAxisNumberOfLines = limits.CurveSettings.XAxisNumberOfLines;
            _gridHeight =(int) limits.CurveSettings.NominalRange / YAxisNumberOfLines;
            _cyclesMin = limits.CurveSettings.CyclesGridMin;
            _cyclesMax = limits.CurveSettings.CyclesGridMax;
            _gridFreq = gridFreq;
            // ToArray snapshots the curves; an empty Overvoltage sequence leaves an empty array,
            // which FillLimit and DrawLimit skip.
            _overvoltageLimit = limits.Overvoltage.ToArray();
            _undervoltageLimit = limits.Undervoltage.ToArray();
            _phaseType = PhaseType.Undefined;
            Font = SystemFonts.MessageBoxFont;
        }
        public BoundsInfo RenderControl(Graphics g, Rectangle rect,Font font, int targetDpi)
        {

            // DpiX is a float, so this is float division: DpiX 192 with targetDpi 96 gives 2, and
            // a 9 pt font becomes (int)4.5 = 4, never below 1.
            var customscale = g.DpiX / targetDpi;
            font = new Font(font.FontFamily, Math.Max(1, (int)(font.Size/customscale)));

            // Computed before drawing and returned unchanged so callers can map more points with
            // GetEventCoordinates.
            BoundsInfo bounds = GetBounds(rect);

            // Saving the state lets Restore undo the SmoothingMode and TextRenderingHint changes
            // made while drawing.
            var state = g.Save();

            g.Clear(Color.White);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            // Fills go first so the grid, limit lines and markers paint over the shaded areas.
            FillLimits(g, bounds);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            DrawGrid(g, bounds,font);
            // DrawLegendBox, called inside DrawGrid, leaves SmoothingMode at None, so HighQuality
            // is set again before the limit lines and markers.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            DrawLimits(g, bounds);
            DrawActualEvents(g, bounds);

            g.Restore(state);

            return bounds;
        }

        private void DrawActualEvents(Graphics g, BoundsInfo bounds)
        {
            // PhaseNo indexes both the pen and renderer arrays, so it must be 0 to 3; phase 0 maps
            // to the no-op renderer and draws nothing.
            DrawEventMarkers((pens, renderers) =>
            {
                foreach (var evt in PQEvents)
                {
                    var pt = GetEventCoordinates(bounds, evt);
                    var pen = pens[evt.PhaseNo];

                    renderers[evt.PhaseNo](g, pt,pen);
                }
            });

        }

        /// <summary>
        /// Builds four pens indexed by phase number (1 red, 2 green, 3 blue; black pen 0 goes only
        /// to the no-op renderer) plus matching marker renderers. Both are valid only inside
        /// drawMethod, and the finally block disposes the pens even when drawMethod throws.
        /// </summary>
        private void DrawEventMarkers(Action<Pen[], Action<Graphics, PointF,Pen>[]> drawMethod)
        {
            Pen[] pens = null;
            try
            {
                pens = new []
               {
                    new Pen(Color.Black, 4),
                    new Pen(Color.Red, 4),
                    new Pen(Color.Green, 4),
                    new Pen(Color.Blue, 3)
               };
                var renderers = new Action<Graphics, PointF,Pen>[]
               {
                   (g,p,pen) => { },
                   DrawL1Marker,
                   DrawL2Marker,
                   DrawL3Marker
               };
                drawMethod(pens, renderers);
            }
            finally
            {
                if (pens != null)
                {
                    foreach (var pen in pens)
                    {
                        pen.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same scaling and clamping as the limit curves, so markers line up with them;
        /// durations of zero or less land on the left edge.
        /// </summary>
        public PointF GetEventCoordinates(BoundsInfo bounds, EventInfo evt)
        {
            var pt = new PointF((float)evt.DurationSeconds, (float)evt.RecordedValue);
            pt = ScaleToAxis(bounds.LimitedAxisRect, pt);
            return pt;
        }

        /// <summary>
        /// Phase 3 marker: a 4 px circle centred on the point; phase 2 draws a 6 px horizontal dash
        /// and phase 1 a 6 px vertical bar.
        /// </summary>
        private static void DrawL3Marker(Graphics g, PointF pt, Pen pen)
        {
            g.DrawEllipse(pen, pt.X - 2, pt.Y - 2, 4,4);
        }

        private static void DrawL2Marker(Graphics g, PointF pt,Pen pen)
        {
            g.DrawLine(pen, pt.X - 3, pt.Y, pt.X + 3, pt.Y);
        }

        private static void DrawL1Marker(Graphics g, PointF pt, Pen pen)
        {
            g.DrawLine(pen, pt.X, pt.Y - 3, pt.X, pt.Y + 3);
        }

        /// <summary>
        /// Undervoltage is filled after overvoltage, so where the two regions overlap the
        /// undervoltage colour shows.
        /// </summary>
        private void FillLimits(Graphics g, BoundsInfo bounds)
        {
            using (var overvoltageBrush = new SolidBrush(Color.FromArgb(251, 219, 187)))
            {
                FillLimit(g, bounds, overvoltageBrush, OvervoltageLimit);
            }

            using (var underovervoltageBrush = new SolidBrush(Color.FromArgb(251, 250, 187)))
            {
                FillLimit(g, bounds, underovervoltageBrush, UndervoltageLimit);
            }
        }

        /// <summary>
        /// Runs after DrawGrid, so the 2 px outlines sit above the grid lines.
        /// </summary>
        private void DrawLimits(Graphics g, BoundsInfo bounds)
        {
            using (var p = new Pen(Brushes.Black, 2))
            {
                DrawLimit(g, bounds, p, UndervoltageLimit);
                DrawLimit(g, bounds, p, OvervoltageLimit);
            }
        }

        private BoundsInfo GetBounds(Rectangle rect)
        {
            var result = new BoundsInfo();
            // Rectangle.Right and Bottom lie one past the last pixel; shrinking by 1 keeps lines
            // drawn at Right and Bottom inside the client area.
            rect.Width--;
            rect.Height--;

            result.ClientRectangle = rect;
            // Leaves 100 px on the left for Y labels, 25 px on the right and 130 px below for X
            // labels, cycle ticks and the legend; the top has no margin.
            result.FullAxisRect = new Rectangle(rect.Left + AxisPaddingPx, rect.Top, rect.Width - AxisPaddingPx - RightPaddingPx, rect.Height - AxisPaddingPx - BottomPaddingPx);
            // Inset equal to 10 value units on the full axis: with gridHeight 25 and height 400,
            // 10 / 25 * 400 / 4 = 40 px, so LimitedAxisRect runs from 40 to 360 px below the top,
            // leaving room above the top value and below zero.
            var limitedAxisPadding = YGridPaddingPercentOfMajor / _gridHeight * result.FullAxisRect.Height / YAxisNumberOfLines;
            result.LimitedAxisRect = new Rectangle(result.FullAxisRect.Left,
                result.FullAxisRect.Top + (int)limitedAxisPadding,
                result.FullAxisRect.Width, result.FullAxisRect.Height - (int)(2 * limitedAxisPadding));

            return result;
        }

        private void DrawLimit(Graphics g, BoundsInfo bounds, Pen pen, IEnumerable<PointF> points)
        {
            var scaledPoints = GetScaledCurvePoints(points, bounds.LimitedAxisRect);
            if (scaledPoints.Length == 0)
            {
                return;
            }

            var path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddLines(scaledPoints);
            g.DrawPath(pen, path);
        }

        private void FillLimit(Graphics g, BoundsInfo bounds, Brush brush, IList<PointF> points)
        {
            if (points.Count == 0)
            {
                return;
            }

            // Adds a point at the last x and the first y so the polygon closes along the starting
            // level. For a curve from (0.02, 0) to (1000000, 90) it adds (1000000, 0) and shades
            // below the curve; a curve starting at y 400 is shaded above. FillPath closes the
            // figure back to the first point.
            var extendedLastPoint = new PointF(points[points.Count - 1].X, points[0].Y);
            var allPoints = points.Concat(new[] { extendedLastPoint });

            var scaledPoints = GetScaledCurvePoints(allPoints, bounds.LimitedAxisRect);
            if (scaledPoints.Length == 0)
            {
                return;
            }

            var path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddLines(scaledPoints);
            g.FillPath(brush, path);
        }

        private PointF[] GetScaledCurvePoints(IEnumerable<PointF> points, Rectangle axisRect)
        {
            // From http://blog.elevatesoft.com/post/11869524084/how-logarithmic-graphs-and-axes-work
            // y = {(log(x)-log(x0))/(log(x1)-log(x0))} * (y1-y0)/(x1-x0)*(x-x0) + y0

            return points.Select(p => ScaleToAxis(axisRect, p)).ToArray();
        }

        /// <summary>
        /// x maps log10 of seconds linearly across the width: with minimum -5, 10 lines, width 1000
        /// and Left 100, 0.02 s gives (-1.699 + 5) / 10 * 1000 + 100 ≈ 430. y maps 0 to 4 *
        /// gridHeight from Bottom up to Top.
        /// </summary>
        private PointF ScaleToAxis(Rectangle axisRect, PointF p)
        {
            // Durations of zero or less have no logarithm; x stays 0 and the clamp below moves it
            // to Left.
            double x = 0;
            if (p.X > 0)
            {
                x = ((Math.Log10(p.X) - _xAxisMinLogValue) / _xAxisNumberOfLines * axisRect.Width) + axisRect.Left;
            }

            // Inverse because of screen
            var y = axisRect.Bottom - p.Y / YAxisNumberOfLines / _gridHeight * axisRect.Height;

            // The clamps keep every point inside the rect: 1000000 s under those settings computes
            // 1.1 widths and lands on Right; values above 4 * gridHeight stick to Top and negative
            // values to Bottom.
            if (x < axisRect.Left)
            {
                x = axisRect.Left;
            }

            if (x > axisRect.Right)
            {
                x = axisRect.Right;
            }

            if (y < axisRect.Top)
            {
                y = axisRect.Top;
            }

            if (y > axisRect.Bottom)
            {
                y = axisRect.Bottom;
            }

            return new PointF((float)x, (float)y);
        }

        private void DrawGrid(Graphics g, BoundsInfo bounds, Font baseFont)
        {
            var axisRect = bounds.FullAxisRect;
            int axisWidth = axisRect.Width;
            // The Display page unit gets ClearType hinting; any other unit gets grayscale
            // anti-aliasing.
            var antiAlias = g.PageUnit == GraphicsUnit.Display;
            g.TextRenderingHint = antiAlias ? System.Drawing.Text.TextRenderingHint.ClearTypeGridFit : System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            // Grid parts take their horizontal extent from FullAxisRect; only the Y grid lines
            // take their positions from LimitedAxisRect.
            DrawAxesLabels(g, bounds, baseFont);
            DrawLegendBox(g, bounds, baseFont);
            DrawXGrid(g, baseFont, axisWidth, axisRect);
            DrawYGrid(g, bounds, baseFont, axisRect);
            DrawAxisBounds(g, axisRect);
        }

        private static void DrawAxesLabels(Graphics g, BoundsInfo bounds, Font baseFont)
        {
            // The Y title is rotated 270 degrees in a 50 px strip at the client's left edge. The X
            // title sits in an 85 px band starting 15 px below the axis. The bold font is 1.1
            // times the base size.
            using (var axisLabelFont = new Font(baseFont.FontFamily, baseFont.Size * 1.1f, FontStyle.Bold))
            {
                // Left axis
                TextRendererExtended.DrawStringRotated(g,
                    Localization.GetString("PercentOfNominal"),
                    axisLabelFont,
                    Color.Black,
                    new RectangleF(bounds.ClientRectangle.Left, bounds.ClientRectangle.Top, 50, bounds.FullAxisRect.Height),
                    270);

                // Bottom axis
                TextRendererExtended.DrawStringRotated(g,
                            Localization.GetString("EventDurationInCycles"),
                            axisLabelFont,
                            Color.Black,
                            new RectangleF(bounds.FullAxisRect.Left, bounds.FullAxisRect.Bottom + 15, bounds.FullAxisRect.Width, 85),
                            0);
            }
        }

        private void DrawLegendBox(Graphics g, BoundsInfo bounds, Font baseFont)
        {
            // Show events legend
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            DrawEventMarkers((pens, renderers) =>
            {
                // Splits the axis width less 30 px into three columns: width 1000 gives about
                // 323.3 px per phase, and each marker sits 15 px into its column.
                float l1Width = (bounds.FullAxisRect.Width - BottomPaddingPx) / 3f;
                for (int i = 1; i <= 3; i++)
                {
                    float markerLeft = bounds.FullAxisRect.Left + l1Width * (i-1) + 15;
                    // The legend row starts 40 px below the axis, under the X labels and cycle
                    // ticks, and is 80 px tall with the marker at its vertical centre.
                    int nameBoundsTop = (bounds.FullAxisRect.Bottom + 40);
                    const int legendItemHeight = 80;
                    var nameBoundsLeft = markerLeft;
                    var markerV = nameBoundsTop + legendItemHeight / 2;
                    RectangleF nameBounds = new RectangleF(nameBoundsLeft + 15, nameBoundsTop, l1Width, legendItemHeight);
                    // Draws a 14 px light gray stroke behind the marker, then the marker in its
                    // phase pen, then the phase name 15 px to the right, centred vertically.
                    g.DrawLine( System.Drawing.Pens.LightGray, markerLeft -7, markerV, markerLeft + 7, markerV);

                    renderers[i](g, new PointF(markerLeft, markerV), pens[i]);
                    g.DrawString(Localization.GetPhaseDescription(PhaseType,i),
                        baseFont, Brushes.Black, nameBounds, new StringFormat { LineAlignment = StringAlignment.Center });
                }
            });
            // Leaves SmoothingMode at None, so the axis grid drawn next is not anti-aliased.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
        }

        private void DrawXGrid(Graphics g, Font baseFont, int axisWidth, Rectangle axisRect)
        {
            // Pixels per decade; the loop draws _xAxisNumberOfLines + 1 major lines so both edges
            // get one.
            double oneLogGridWidth = (double) axisWidth / _xAxisNumberOfLines;
            for (int i = 0; i <= _xAxisNumberOfLines; i++)
            {
                var xLogGridOffset = i * oneLogGridWidth;
                float xMajorGrid = (float)xLogGridOffset;
                // Minor lines sit at log10(k) of a decade for k = 1 to 9; k = 1 falls on the major
                // line, which is then drawn over it in darker gray.
                for (int k = 1; k <= 9; k++)
                {
                    var xMinorDistance = Math.Log10(k) * oneLogGridWidth;
                    PointF gridMinorTop = new PointF(axisRect.Left + xMajorGrid + (float)xMinorDistance, axisRect.Top);
                    PointF gridMinorBottom = new PointF(axisRect.Left + xMajorGrid + (float)xMinorDistance, axisRect.Bottom);
                    g.DrawLine(System.Drawing.Pens.LightGray, gridMinorTop, gridMinorBottom);
                }
                PointF gridMajorTop = new PointF((float)(axisRect.Left + xMajorGrid), axisRect.Top);
                PointF gridMajorBottom = new PointF((float)(axisRect.Left + xMajorGrid), axisRect.Bottom);

                g.DrawLine(System.Drawing.Pens.Gray, gridMajorTop, gridMajorBottom);

                // With minimum -5 and 10 lines, the exponents run from -5 at the left edge to 5 at
                // the right.
                var exponent = i + _xAxisMinLogValue;

                string xAxisLabel;
                // Up to 10^1 the label is the plain value scaled by the prefix UnitPrefixInfo
                // picks; above that it is written as a power of ten with the bare seconds unit.
                if (exponent <= 1)
                {
                    var valueInMs = Math.Pow(YGridPaddingPercentOfMajor, exponent);
                    var unitPrefix = new UnitPrefixInfo(valueInMs, 1 , false);
                    xAxisLabel = CommonExtensions.FormatWith("{0} {1}", valueInMs * unitPrefix.Ratio, Localization.GetUnit(new UnitInfo(Unit.Seconds, unitPrefix.UnitPrefix)));
                }
                else
                {
                    xAxisLabel = CommonExtensions.FormatWith("10^{0} {1}", exponent, Localization.GetUnit(Unit.Seconds, UnitPrefix.None));
                }

                var xAxisLabelSize = TextRendererExtended.MeasureStringExpression(xAxisLabel, baseFont, TextFormatFlags.NoPadding | TextFormatFlags.Right, true);
                // Centred horizontally on the major line, 8 px below the axis; the cycle labels
                // sit lower, at 23 px.
                Point xAxisLabelPos = new Point(axisRect.Left + (int)xMajorGrid - xAxisLabelSize.Width / 2, axisRect.Bottom + 8);
                TextRendererExtended.DrawStringExpression(g, xAxisLabel, baseFont, xAxisLabelPos, Color.Black, TextFormatFlags.NoPadding, true);
            }
            DrawCycles(g, baseFont, axisRect, oneLogGridWidth);
        }

        /// <summary>
        /// Adds a second tick scale below the axis for cycle counts 10^i, i from CyclesGridMin to
        /// CyclesGridMax. The label shows the count (0.1, 1, 10, ...), while the x position uses
        /// the count divided by _gridFreq, the duration in seconds. At 50, i = 0 puts 1 cycle at
        /// 0.02 s, 3.30 decades from a left edge of 10^-5.
        /// </summary>
        private void DrawCycles(Graphics g, Font baseFont, Rectangle axisRect, double xMajorGridWidth)
        {
            for (int i = _cyclesMin; i <= _cyclesMax; i++)
            {
                var valueInMs = Math.Pow(YGridPaddingPercentOfMajor, i);
                // Calculate value in cycles
                var valueInCycles = valueInMs / _gridFreq;
                var xAxisLabel = CommonExtensions.FormatWith("{0:0.##} {1}", valueInMs, Localization.GetUnit(Unit.Cycles, UnitPrefix.None)).Replace("^-","^-^");
                var xAxisLabelSize = TextRendererExtended.MeasureStringExpression(xAxisLabel, baseFont, TextFormatFlags.NoPadding | TextFormatFlags.Right, true);

                //calculate offset in log value
                var  logValue = Math.Log10(valueInCycles);

                // xMajorGridWidth is pixels per decade, so this is the same log mapping as
                // ScaleToAxis, rounded and without clamping.
                int xMajorGrid = axisRect.Left + (int)Math.Round((logValue - _xAxisMinLogValue) * xMajorGridWidth);
                Point xAxisLabelPos = new Point(xMajorGrid - xAxisLabelSize.Width / 2, axisRect.Bottom + 23);
                TextRendererExtended.DrawStringExpression(g, xAxisLabel, baseFont, xAxisLabelPos, Color.Black, TextFormatFlags.NoPadding, true);

                // The tick runs from just under the axis to 20 px below it, above its label.
                g.DrawLine(System.Drawing.Pens.LightGray, xMajorGrid, axisRect.Bottom + 1, xMajorGrid, axisRect.Bottom + 20);
            }
        }

        /// <summary>
        /// Five lines split LimitedAxisRect's height into four, labelled from 4 * gridHeight at the
        /// top down to 0: gridHeight 100 gives 400.0, 300.0, 200.0, 100.0, 0.0, matching where
        /// ScaleToAxis puts those values.
        /// </summary>
        private void DrawYGrid(Graphics g, BoundsInfo bounds, Font baseFont, Rectangle axisRect)
        {
            double stepY = (double)bounds.LimitedAxisRect.Height / YAxisNumberOfLines;
            for (int i = 0; i <= YAxisNumberOfLines; i++)
            {
                float yGrid = (float)(i * stepY + bounds.LimitedAxisRect.Top);

                // Starting 3 px left of the axis makes each line also a tick for its label, which
                // is right-aligned 8 px further left.
                PointF gridBoundTop = new PointF(axisRect.Left - 3, yGrid);
                PointF gridBoundBottom = new PointF(axisRect.Right, yGrid);

                g.DrawLine(System.Drawing.Pens.Gray, gridBoundTop, gridBoundBottom);

                // Draw Y axis text
                var yAxisLabel = string.Format("{0:0.0}", (YAxisNumberOfLines - i) * _gridHeight);
                var yAxisLabelSize = TextRendererExtended.MeasureStringExpression(yAxisLabel, baseFont, TextFormatFlags.Right | TextFormatFlags.NoPadding, true);
                Point yAxisLabelPos = new Point(axisRect.Left - yAxisLabelSize.Width - 8, (int)yGrid - yAxisLabelSize.Height / 2);
                TextRendererExtended.DrawStringExpression(g, yAxisLabel, baseFont, yAxisLabelPos, Color.Black, TextFormatFlags.NoPadding, true);
            }
        }

        /// <summary>
        /// Draws only the top and bottom edges; the left and right edges coincide with the first
        /// and last major X grid lines.
        /// </summary>
        private static void DrawAxisBounds(Graphics g, Rectangle axisRect)
        {
                g.DrawLine(System.Drawing.Pens.Gray, axisRect.Left, axisRect.Top, axisRect.Right, axisRect.Top);
                g.DrawLine( System.Drawing.Pens.Gray, axisRect.Left, axisRect.Bottom, axisRect.Right, axisRect.Bottom);
        }

        /// <summary>
        /// Layout rectangles shared between layout and drawing: the shrunk client area, the grid
        /// frame, and the vertically inset frame that data points are mapped into.
        /// </summary>
        public class BoundsInfo
        {
            public Rectangle ClientRectangle { get; set; }
            public Rectangle FullAxisRect { get; set; }
            public Rectangle LimitedAxisRect { get; set; }
        }
    }
}
