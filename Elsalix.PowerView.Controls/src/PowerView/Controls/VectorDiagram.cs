/*
 * Draws a phasor diagram inside a WinForms control, with an optional value table under it.
 * DisplayVectors clears the previous content and builds a voltage axis, plus a current axis when a
 * current vector is found. It fills two table rows and adds each matching vector, rotated by the
 * reference value, to its axis. Each paint fills the background and draws the dashed grid and axis
 * labels, then scales every axis's vectors to one shared radius. It then moves overlapping labels
 * apart vertically and draws the arrows and labels. Axis keeps its ScaledVectors list at the same
 * indexes as its items through the Collection overrides, and right clicks are published through
 * MouseClicked.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Forms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Controls
{
    /// <summary>
    /// WinForms control that holds the axes and the table between calls to DisplayVectors and
    /// redraws them on every paint or print.
    /// </summary>
    public class VectorDiagram : Control
    {
        /// <summary>
        /// One name and value pair, drawn as a bold header followed by a plain value.
        /// </summary>
        public class TableCell
        {
            public string Name { get; }
            public string Value { get; }

            public TableCell(string name, string value)
            {
                Name       = name;
                Value      = value;
            }

            public static TableCell Empty { get; } = new TableCell(string.Empty, string.Empty);
        }

        public class TableRow : Collection<TableCell>
        {

        }

        /// <summary>
        /// Rows may have different lengths, and the table is as wide as its longest row.
        /// </summary>
        public class Table : Collection<TableRow>
        {
            public int NumberOrRows => Count;

            /// <summary>
            /// Scans every row and returns the largest cell count, or 0 when there are no rows.
            /// </summary>
            public int NumberOfCols
            {
                get
                {
                    var colNum = 0;
                    foreach (var row in this)
                    {
                        if (row.Count > colNum)
                        {
                            colNum = row.Count;
                        }
                    }

                    return colNum;
                }
            }
        }

        /// <summary>
        /// Vectors that share one length scale; ScaledVectors[i] always belongs to this[i] because
        /// every insert, remove, set and clear is mirrored.
        /// </summary>
        public class Axis : Collection<IDisplayVector>
        {
            /// <summary>
            /// Gives each axis it holds a back reference to the owning diagram, and sets that
            /// reference to null when the axis is removed or the collection is cleared.
            /// </summary>
            public class AxisCollection : Collection<Axis>
            {
                private readonly VectorDiagram _parent;

                public AxisCollection(VectorDiagram parent)
                {
                    _parent = parent;
                }

                protected override void InsertItem(int index, Axis item)
                {
                    item._parent = _parent;
                    base.InsertItem(index, item);
                }

                protected override void RemoveItem(int index)
                {
                    this[index]._parent = null;
                    base.RemoveItem(index);
                }

                protected override void ClearItems()
                {
                    foreach (var axis in this)
                    {
                        axis._parent = null;
                    }

                    base.ClearItems();
                }

                protected override void SetItem(int index, Axis item)
                {
                    item._parent = _parent;
                    base.SetItem(index, item);
                }
            }
            /// <summary>
            /// Screen positions for one display vector: ScaledPosition is the arrow tip and
            /// TextPosition is the top left of its label. Rescale recomputes both on every paint.
            /// </summary>
            public class ScaledVector
            {
                /// <summary>
                /// Kept as a field because PointF is a struct: the offset methods change X and Y in
                /// place, which cannot be done through the property.
                /// </summary>
                private PointF _textPosition;

                public IDisplayVector DisplayVector { get; }

                public PointF TextPosition
                {
                    get => _textPosition;
                    set => _textPosition = value;
                }

                /// <summary>
                /// Creates a font from the vector's own font settings on every call, so the
                /// rectangle follows the current label position and text.
                /// </summary>
                private RectangleF GetTextRectangle(Graphics g)
                {
                    SizeF textSize;

                    using (var font = new Font(DisplayVector.FontFamily, DisplayVector.FontEmSize, DisplayVector.FontStyle))
                    {
                        textSize = g.MeasureString(DisplayVector.Text, font);
                    }

                    return new RectangleF(_textPosition, textSize);
                }

                public PointF ScaledPosition { get; set; }

                public ScaledVector(IDisplayVector vector)
                {
                    DisplayVector = vector;
                }

                /// <summary>
                /// Both rectangles are measured with the same Graphics, so they share one page
                /// unit.
                /// </summary>
                internal bool IsTextOverlapped(Graphics g, ScaledVector other)
                {
                    return GetTextRectangle(g).IntersectsWith(other.GetTextRectangle(g));
                }

                /// <summary>
                /// Moves the label 2 pixels further in the vector's vertical direction: upward on
                /// screen when the imaginary part is positive, otherwise downward.
                /// </summary>
                internal void IncreaseTextYOffset(float onePixel)
                {
                    if (DisplayVector.Imag > 0)
                    {
                        _textPosition.Y -= 2 * onePixel;
                    }
                    else
                    {
                        _textPosition.Y += 2 * onePixel;
                    }
                }

                /// <summary>
                /// Puts the label beside the arrow tip, on the side away from the center. Example
                /// with onePixel 1, center (100,100), tip (150,80) and text 40x12: X becomes 151
                /// and Y becomes 80-13 = 67, so the label sits above and to the right.
                /// </summary>
                private void MoveTextToDefaultPosition(Graphics g, PointF center)
                {
                    var onePixel = Utility.Get1PixelWidth(g.PageUnit);
                    var size = GetTextRectangle(g).Size;

                    TextPosition = ScaledPosition;

                    if (ScaledPosition.X - center.X > 0)
                    {
                        _textPosition.X += onePixel;
                    }
                    else
                    {
                        _textPosition.X -= (size.Width + 1) * onePixel;
                    }

                    if (ScaledPosition.Y - center.Y > 0)
                    {
                        _textPosition.Y += onePixel;
                    }
                    else
                    {
                        _textPosition.Y -= (size.Height + 1) * onePixel;
                    }
                }

                /// <summary>
                /// Screen Y grows downward, so the imaginary part is subtracted. Example: center
                /// (100,100), Real 3, Imag 4, scale 10 gives a tip at (130,60). Any offset applied
                /// to the label earlier is reset here.
                /// </summary>
                internal void Rescale(Graphics g, PointF center, double scale)
                {
                    ScaledPosition = new PointF(center.X + (float)(DisplayVector.Real * scale), center.Y - (float)(DisplayVector.Imag * scale));
                    MoveTextToDefaultPosition(g, center);
                }
            }

            public string Name { get; }
            public double Min { get; set; }

            /// <summary>
            /// Starts at MinValue so that the first inserted vector sets the maximum. The Max
            /// getter returns 1 while _max is zero or less, so the scale divisor stays positive.
            /// </summary>
            private double _max = double.MinValue;

            public double Max
            {
                get => _max <= 0 ? 1 : _max;
                set => _max = value;
            }

            private double _maxAbsolute;
            public List<ScaledVector> ScaledVectors { get; } = new List<ScaledVector>();

            /// <summary>
            /// Rounds up to the next multiple of the leading power of ten, and always steps up. For
            /// example 237 uses a step of 100 and gives 300, and exactly 200 also gives 300.
            /// </summary>
            public double MaxAbsolute
            {
                get => _maxAbsolute;
                set
                {
                    var max = Math.Pow(10, Math.Floor(Math.Log10(value)));
                    _maxAbsolute = (Math.Floor(value / max) + 1) * max;
                }
            }

            /// <summary>
            /// Same rounding as MaxAbsolute, but only raises _max. Example: 0.42 uses a step of 0.1
            /// and gives 0.5. A magnitude of 0 produces NaN, the comparison fails and _max stays
            /// unchanged.
            /// </summary>
            private void UpdateAxisMax(double vectorAbsValue)
            {
                var max = Math.Pow(10, Math.Floor(Math.Log10(vectorAbsValue)));
                var axisMax = (Math.Floor(vectorAbsValue / max) + 1) * max;
                if (axisMax > _max)
                {
                    _max = axisMax;
                }
            }

            public string TextFormat { get; set; } = "0.0";
            private VectorDiagram _parent;

            /// <summary>
            /// Only insertion updates the maximum, so removing or replacing a vector never lowers
            /// Max.
            /// </summary>
            protected override void InsertItem(int index, IDisplayVector item)
            {
                UpdateAxisMax(item.Abs);
                ScaledVectors.Insert(index, new ScaledVector(item));
                base.InsertItem(index, item);
            }

            protected override void RemoveItem(int index)
            {
                ScaledVectors.RemoveAt(index);
                base.RemoveItem(index);
            }

            protected override void SetItem(int index, IDisplayVector item)
            {
                ScaledVectors[index] = new ScaledVector(item);
                base.SetItem(index, item);
            }

            protected override void ClearItems()
            {
                ScaledVectors.Clear();
                base.ClearItems();
            }

            public Axis(string name)
            {
                Name = name;
            }
        }

        /// <summary>
        /// Right clicks are pushed here and exposed read-only through MouseClicked.
        /// </summary>
        private readonly Subject<ControlClickedArgs> _mouseClicked = new Subject<ControlClickedArgs>();

        public IObservable<ControlClickedArgs> MouseClicked => _mouseClicked.AsObservable();
        public Color MinorGridlinesColor { get; set; } = Color.LightGray;
        public Color MajorGridlinesColor { get; set; } = Color.DarkGray;
        public Color AxisTextColor { get; set; } = Color.DarkGray;
        public Table VectorTable { get; } = new Table();
        private readonly Axis.AxisCollection _axes;
        private readonly ReferenceAngleFromSync<VectorValue> _angleProvider = new ReferenceAngleFromSync<VectorValue>();
        private readonly ReferenceVectorProvider _referenceVectorProvider = new ReferenceVectorProvider();
        private readonly ColorScheme _colorScheme = new ColorScheme();

        public VectorDiagram()
        {
            _axes = new Axis.AxisCollection(this);
            // The control paints everything itself, double buffered, and repaints on resize, so
            // OnPaint must draw the full surface.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// Only the right button is forwarded, through the private overload that takes
        /// ControlClickedArgs.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            if (e.Button == MouseButtons.Right)
            {
                OnMouseClick(new ControlClickedArgs(this, e));
            }
        }

        private void OnMouseClick(ControlClickedArgs unit)
        {
            _mouseClicked.OnNext(unit);
        }

        /// <summary>
        /// Names the axis after the given vector's quantity type and appends its unit to the label
        /// format. The label maximum comes from the largest absolute value among vectors of type
        /// uAxis, or 0 if none match. The axis is added to _axes and returned keyed by uAxis so
        /// that DisplayVectors can route vectors to it.
        /// </summary>
        private KeyValuePair<QuantityType, Axis> GenerateAxis(IEnumerable<VectorValue> vectors, ISupportQuantityUnit vector, QuantityType uAxis)
        {
            var axis = new Axis(Localization.GetQuantityType(vector.QuantityInfo.QuantityType)) { TextFormat = "0.0" + Localization.GetUnit(vector.UnitInfo) };
            var ux = vectors.Where(x => x.QuantityInfo.QuantityTypeWithoutQualifierAndSign == uAxis);
            double maxU = 0;

            if (ux.Any())
            {
                maxU = ux.Max(x => x.AbsoluteValue);
            }

            axis.MaxAbsolute = maxU;
            _axes.Add(axis);

            return new KeyValuePair<QuantityType, Axis>(uAxis, axis);
        }

        /// <summary>
        /// A null list returns early and leaves the previous diagram and table in place. Any other
        /// call replaces all axes and table rows.
        /// </summary>
        public void DisplayVectors(IQUantityDisplayVectorText vectorText, IEnumerable<VectorValue> vectors, QuantityType reference, QuantityType uAxis, QuantityType iAxis)
        {
            if (vectors is null)
            {
                return;
            }

            ClearAll();
            var u1    = _angleProvider.GetVector(vectors, QuantityType.VoltageDouble);
            var i1    = _angleProvider.GetVector(vectors, QuantityType.Current);
            // Voltages of any other phase are skipped in the loop below, so only this phase's
            // voltage vectors are drawn.
            var phase = u1.QuantityInfo.PhaseType;
            IDictionary<QuantityType, Axis> axes = new Dictionary<QuantityType, Axis>();
            // Dictionary.Add throws on a duplicate key, so uAxis and iAxis must differ when a
            // current vector exists.
            axes.Add(GenerateAxis(vectors, u1, uAxis));

            if (!(i1 is null))
            {
                axes.Add(GenerateAxis(vectors, i1, iAxis));
            }

            var collection = new SmartQUList<VectorValue>(vectors);
            var voltages = collection.FilterByQuantity(q => q.QuantityTypeWithoutQualifierAndSign == uAxis).SortByPhase();
            var currents = collection.FilterByQuantity(q => q.QuantityTypeWithoutQualifierAndSign == iAxis).SortByPhase();
            var referenceVector = _referenceVectorProvider.GetReferenceValue(vectors, reference);
            // The voltage row is added first and the current row second; DrawTable puts its extra
            // gap after the second row.
            VectorTable.Add(new QuantityRow(voltages, referenceVector));
            VectorTable.Add(new QuantityRow(currents, referenceVector));

            // Vectors whose quantity type has no axis in the dictionary are not drawn.
            foreach (var vector in vectors)
            {
                if (vector.QuantityInfo.QuantityTypeWithoutQualifierAndSign == QuantityType.VoltageDouble && vector.QuantityInfo.PhaseType != phase)
                    continue;

                if (axes.TryGetValue(vector.QuantityInfo.QuantityTypeWithoutQualifierAndSign, out var axis))
                {
                    // Every vector is rotated by the same reference value before it is wrapped for
                    // display and added, which updates that axis's Max.
                    var angle             = referenceVector;
                    var rotatedVector     = vector.Rotate(angle);
                    var quantityDisplayVector = new QuantityDisplayVector(vectorText, _colorScheme.GetColor(vector.QuantityInfo), rotatedVector);
                    axis.Add(quantityDisplayVector);
                }
            }
        }

        /// <summary>
        /// Clearing _axes also clears each axis's back reference to this control.
        /// </summary>
        private void ClearAll()
        {
            _axes.Clear();
            VectorTable.Clear();
        }

        /// <summary>
        /// Square that encloses the circle with the given center and radius, as DrawEllipse
        /// expects.
        /// </summary>
        private RectangleF GetBoundRect(PointF center, float radius)
        {
            return new RectangleF(center.X - radius, center.Y - radius, 2 * radius, 2 * radius);
        }

        /// <summary>
        /// The screen view starts at the origin, uses the client size and never draws the table.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            var g = e.Graphics;
            var boundRectInt = new Rectangle(new Point(0,0), ClientRectangle.Size);
            PrintToGraphics(g, (RectangleF)boundRectInt, false);
        }

        /// <summary>
        /// Also usable for printing: onePixel converts pixel distances into the Graphics page unit,
        /// so every spacing below is multiplied by it.
        /// </summary>
        public virtual void PrintToGraphics(Graphics g, RectangleF boundRect, bool printTableAlso)
        {
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            var onePixel = Utility.Get1PixelWidth(g.PageUnit);
            float tableSpaceToLeave = 0;

            if (printTableAlso)
            {
                // Reserves 1.9 font sizes for each table row plus a 20 pixel margin. The center is
                // moved up by the same amount.
                tableSpaceToLeave = Font.Size * onePixel * 1.9f * VectorTable.Count + 20 * onePixel;
            }

            var center = new PointF(boundRect.Left + (boundRect.Width / 2), boundRect.Top + (boundRect.Height / 2) - tableSpaceToLeave);
            var spaceToLeaveForAxisText = GetSpaceToLeaveForAxisText(g, onePixel);

            // Radius is the smaller of half the free width and half the free height. Example with
            // a 400x300 area, axis text of 50x30 and onePixel 1: the height is 236 and the width
            // is 148; 148 exceeds 118, so the radius is 118.
            var heightForRadius = boundRect.Height - (2.0f * spaceToLeaveForAxisText.Height) - tableSpaceToLeave - 4 * onePixel;
            var widhtForRadius  = (boundRect.Width - 2.0f * spaceToLeaveForAxisText.Width - 4 * onePixel)/2;
            if (widhtForRadius > heightForRadius / 2)
                widhtForRadius = heightForRadius / 2;

            // The grid is drawn even when there are no axes; only the vectors and the table are
            // skipped.
            DrawChartGrid(g, ref boundRect, ref center, onePixel, widhtForRadius);
            if (_axes.Count == 0)
                return;

            var scaledVectors = GetScaledVectors(g, ref center, widhtForRadius);
            EnsureNoOverlap(g, onePixel, scaledVectors);
            DrawVectors(g, center, onePixel, scaledVectors);

            if (printTableAlso)
            {
                DrawTable(g, boundRect, onePixel);
            }
        }

        /// <summary>
        /// Uses the widest formatted Max of all axes for width, and stacks one text line plus 2
        /// pixels per axis for height, because each axis gets its own label row.
        /// </summary>
        private SizeF GetSpaceToLeaveForAxisText(Graphics g, float onePixel)
        {
            var spaceToLeaveForAxisText = SizeF.Empty;

            foreach (var axis in _axes)
            {
                var minText = axis.Max.ToString(axis.TextFormat);
                var textSize = g.MeasureString(minText, Font);
                if (textSize.Width > spaceToLeaveForAxisText.Width)
                {
                    spaceToLeaveForAxisText.Width = textSize.Width;
                }

                spaceToLeaveForAxisText.Height += textSize.Height + 2 * onePixel;
            }

            return spaceToLeaveForAxisText;
        }

        private void DrawChartGrid(Graphics g, ref RectangleF boundRect, ref PointF center, float onePixel, float radius)
        {
            // White background over the whole area, drawn before the grid.
            using (Brush brush = new SolidBrush(Color.White))
            {
                g.FillRectangle(brush, boundRect);
            }

            using (var dashedPen = new Pen(MinorGridlinesColor, onePixel))
            {
                var dashValues = new float[] { 2, 2 };
                dashedPen.DashPattern = dashValues;
                g.DrawLine(dashedPen, center.X, center.Y - radius, center.X, center.Y + radius);
                g.DrawLine(dashedPen, center.X - radius, center.Y, center.X + radius, center.Y);

                // Dashed circles at 1/4, 2/4 and 3/4 of the radius, truncated to whole units; the
                // full circle is drawn later with the bold pen.
                for (int count = 1; count < 4; count++)
                {
                    g.DrawEllipse(dashedPen, GetBoundRect(center, (int)(radius * (count / 4d))));
                }

                var axisCenter = center;
                var opposideAxis = center;
                // The vertical axis label starts one text line above the center and 2 pixels to
                // its right, so it sits beside the dashed line.
                opposideAxis.Y -= g.MeasureString("0", Font).ToSize().Height;
                opposideAxis.X += 2 * onePixel;
                using (var brush = new SolidBrush(AxisTextColor))
                {
                    foreach (var axis in _axes)
                    {
                        var axisPointText      = axisCenter;
                        var opposidePointText = opposideAxis;

                        // Steps a quarter radius four times but draws only at the fourth step, so
                        // each axis gets one label at the right end and one at the top of the
                        // outer circle.
                        for (int count = 1; count < 5; count++)
                        {
                            axisPointText.X += (radius / 4) + 0.5f * onePixel;
                            opposidePointText.Y -= (radius / 4) + 0.5f * onePixel;

                            if (count % 4 == 0)
                            {
                                g.DrawString(axis.MaxAbsolute.ToString(axis.TextFormat), Font, brush, axisPointText);
                                g.DrawString(axis.MaxAbsolute.ToString(axis.TextFormat), Font, brush, opposidePointText);
                            }
                        }

                        // Each further axis moves its label pair up by one text line so that the
                        // labels of different axes do not overlap.
                        axisCenter.Y = axisCenter.Y - g.MeasureString(axis.TextFormat, Font).ToSize().Height;
                        opposideAxis.Y = opposideAxis.Y - g.MeasureString(axis.TextFormat, Font).ToSize().Height;
                    }
                }
            }

            using (var boldPen = new Pen(MajorGridlinesColor, onePixel))
            {
                g.DrawEllipse(boldPen, GetBoundRect(center, radius));
            }
        }

        /// <summary>
        /// Scale is radius divided by Max, so the axis's rounded-up maximum lands on the outer
        /// circle. Example: Max 300 and radius 118 give a scale of about 0.393, and a vector of
        /// magnitude 237 becomes about 93 long.
        /// </summary>
        private List<Axis.ScaledVector> GetScaledVectors(Graphics g, ref PointF center, float widhtForRadius)
        {
            var scaledVectors = new List<Axis.ScaledVector>();
            foreach (var axis in _axes)
            {
                var scale = widhtForRadius/axis.Max;
                foreach (var scaledVector in axis.ScaledVectors)
                {
                    scaledVector.Rescale(g, center, scale);
                    scaledVectors.Add(scaledVector);
                }
            }

            return scaledVectors;
        }

        /// <summary>
        /// Checks each pair once, in list order, and moves only the later label, at most 31 times
        /// (62 pixels). A move is not compared again with pairs checked earlier.
        /// </summary>
        private static void EnsureNoOverlap(Graphics g, float onePixel, IReadOnlyList<Axis.ScaledVector> scaledVectors)
        {
            var count = scaledVectors.Count;
            for (var index = 0; index < count; index++)
            {
                var vector = scaledVectors[index];
                for (var innerIndex = index + 1; innerIndex < count; innerIndex++)
                {
                    var other = scaledVectors[innerIndex];
                    var numberOfTries = 0;
                    while (vector.IsTextOverlapped(g, other))
                    {
                        other.IncreaseTextYOffset(onePixel);
                        numberOfTries++;
                        if (numberOfTries > 30)
                        {
                            break;
                        }
                    }
                }
            }
        }

        private static void DrawVectors(Graphics g, PointF center, float onePixel, IEnumerable<Axis.ScaledVector> scaledVectors)
        {
            // One arrow cap is shared by every pen and disposed after all vectors are drawn.
            using (var cap = new AdjustableArrowCap(4, 8))
            {
                foreach (var vector in scaledVectors)
                {
                    // Line width is given in pixels and converted to page units.
                    using (var pen = new Pen(vector.DisplayVector.Color, vector.DisplayVector.LineWidth * onePixel))
                    {
                        pen.StartCap = LineCap.Round;
                        pen.CustomEndCap = cap;
                        g.DrawLine(pen, center, vector.ScaledPosition);
                    }

                    using (var brush = new SolidBrush(vector.DisplayVector.Color))
                    using (var font = new Font(vector.DisplayVector.FontFamily, vector.DisplayVector.FontEmSize, vector.DisplayVector.FontStyle))
                    {
                        g.DrawString(vector.DisplayVector.Text, font, brush, vector.TextPosition);
                    }
                }
            }
        }

        private void DrawTable(Graphics g, RectangleF boundRect, float onePixel)
        {
            // Draws nothing unless the first row has at least one cell.
            if (VectorTable.Count > 0 && VectorTable[0].Count > 0)
            {
                var maxHeaderWidth = 0f;
                var numberOfCols = 0;
                using (var font = new Font(Font, FontStyle.Bold))
                {
                    foreach (var vectorTable in VectorTable)
                    {
                        if (vectorTable.Count > numberOfCols)
                        {
                            numberOfCols = vectorTable.Count;
                        }

                        // Header width is the widest bold name over every cell, so all columns use
                        // the same header width.
                        foreach (var vectorTableCell in vectorTable)
                        {
                            var textSize = g.MeasureString(vectorTableCell.Name, font);
                            if (textSize.Width > maxHeaderWidth)
                            {
                                maxHeaderWidth = textSize.Width;
                            }
                        }
                    }
                }
                
                var maxValueWidth = 0f;
                foreach (var vectorTable in VectorTable)
                {
                    // Value width is measured only from the last column of rows that reach the
                    // full column count.
                    if (vectorTable.Count >= numberOfCols)
                    {
                        var textSize = g.MeasureString(vectorTable[numberOfCols-1].Value, Font);
                        if (textSize.Width > maxValueWidth)
                        {
                            maxValueWidth = textSize.Width;
                        }
                    }
                }

                maxHeaderWidth += 3 * onePixel;

                var numberOfRows = VectorTable.Count;
                var xSpace = boundRect.Width - 20 * onePixel;
                // Columns are spaced equally across the width minus 20 pixels, and the block is
                // centered on its real extent. Example with width 600, 3 columns, header 43 and
                // value 60: the step is 193.3, the extent is 489.7 and xPoint is 55.2.
                var xPoint = boundRect.Left + (boundRect.Width - (xSpace / numberOfCols * (numberOfCols - 1) + maxHeaderWidth + maxValueWidth)) / 2;
                var spaceForText = Font.Size * onePixel * 1.9f;
                var gap = 5 * onePixel;
                // Rows are placed upward from the bottom with a 10 pixel margin. With more than
                // two rows the start is lifted by one gap to make room for the gap added after the
                // second row.
                var p = new PointF(xPoint, boundRect.Bottom - numberOfRows * spaceForText - 10 * onePixel);
                if (VectorTable.Count > 2)
                {
                    p.Y -= gap;
                }

                for (var rowIndex = 0; rowIndex < VectorTable.Count; rowIndex++)
                {
                    var vectorTable = VectorTable[rowIndex];
                    for (var colIndex = 0; colIndex < vectorTable.Count; colIndex++)
                    {
                        var vectorTableCell = vectorTable[colIndex];
                        p.X = xPoint + xSpace / numberOfCols * colIndex;
                        using (Brush brush = new SolidBrush(ForeColor))
                        {
                            using (var font = new Font(Font, FontStyle.Bold))
                            {
                                g.DrawString(vectorTableCell.Name, font, brush, p);
                            }

                            // The value starts after the shared header width, so values line up in
                            // every row.
                            p.X += maxHeaderWidth;
                            g.DrawString(vectorTableCell.Value, Font, brush, p);
                        }
                    }

                    p.Y += spaceForText;
                    if (rowIndex == 1 && VectorTable.Count > 2)
                    {
                        p.Y += gap;
                    }
                }
            }
        }
    }
}
