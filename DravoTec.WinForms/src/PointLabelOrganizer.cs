/*
 * Lays out the text labels of plotted points so they overlap each other and the point markers as
 * little as possible, then draws them. A draw cycle runs ResetLabels, then AddLabel once per
 * point, then Draw, then DisposeLabels. The labels of one cycle live in _drawTextUnmanaged. An
 * arranged copy in _drawTextFormatted can outlive the cycle while Cache is on and the same labels
 * come back in the same order. Arrange can first pick start placements, then repeatedly moves each
 * colliding label to another side or widens its distance within a time budget, and finally hides
 * labels that still overlap. The nested PointLabel computes each rectangle from a table of eight
 * positions around its point.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
    /// <summary>
    /// Point label organization filter
    /// </summary>
    public class PointLabelOrganizer : IRequiresAmbient, IPersistable
    {
        /// <summary>
        /// Default share for MaximumCollisions: the arranged result is dropped when more than this
        /// share of labels still collide.
        /// </summary>
        const double MinCollisions = 0.5;
        /// <summary>
        /// Default time budget in milliseconds, compared with Environment.TickCount differences in
        /// Arrange.
        /// </summary>
        const int MaxTime = 50;

        /// <summary>
        /// Set through IRequiresAmbient; Repaint does nothing while it is null.
        /// </summary>
        IAmbient _Ambient;
        /// <summary>
        /// Labels added in the current cycle, in AddLabel order; they own their brush and pen,
        /// which DisposeLabels disposes.
        /// </summary>
        ArrayList _drawTextUnmanaged;
        /// <summary>
        /// Arranged labels, either clones made by Arrange or the cycle's own list; null means no
        /// arrangement is available, so Draw arranges again or draws the unarranged list.
        /// </summary>
        ArrayList _drawTextFormatted;
        /// <summary>
        /// Milliseconds spent by the running Arrange, checked after each improvement pass.
        /// </summary>
        int _time;

        int _MaximumTime;
        double _MaximumCollisions;
        bool _Enabled;
        bool _AutoArrange;
        bool _Cache;
        /// <summary>
        /// Number of labels added since ResetLabels, also the index at which AddLabel looks for the
        /// matching cached label.
        /// </summary>
        int _iRecursion;
        /// <summary>
        /// AutoArrange value saved by SuspendAutoArrange and restored by ResumeAutoArrange.
        /// </summary>
        bool _SuspendedAutoArrange;

        /// <summary>
        /// Create instance.
        /// </summary>
        public PointLabelOrganizer()
        {
            _MaximumTime = MaxTime;
            _MaximumCollisions = MinCollisions;
            _Cache = true;
        }

        void IRequiresAmbient.SetAmbient(IAmbient ambient)
        {
            _Ambient = ambient;
        }

        /// <summary>
        /// Reads or writes each setting under its key, with the same defaults as the constructor
        /// and the DefaultValue attributes.
        /// </summary>
        void IPersistable.Serialize(bool bWrite, IPersistBase iBase)
        {
            iBase.Serialize("Cache", ref _Cache, true);
            iBase.Serialize("Enabled", ref _Enabled, false);
            iBase.Serialize("AutoArrange", ref _AutoArrange, false);
            iBase.Serialize("MaximumCollisions", ref _MaximumCollisions, MinCollisions);
            iBase.Serialize("MaximumTime", ref _MaximumTime, MaxTime);
        }

        /// <summary>
        /// Starts a cycle and must run before AddLabel and Draw, which use the list created here;
        /// the cached arranged list is kept.
        /// </summary>
        internal void ResetLabels()
        {
            _iRecursion = 0;
            _drawTextUnmanaged = new ArrayList();
        }

        /// <summary>
        /// Ends a cycle by disposing the brush and pen of every label added in it. Cached clones
        /// that borrowed them get new ones from the next cycle's matching AddLabel calls. Without
        /// Cache the arrangement is dropped so the next Draw rebuilds it.
        /// </summary>
        internal void DisposeLabels()
        {
            foreach (PointLabel label in _drawTextUnmanaged)
                label.Dispose();
            _drawTextUnmanaged = null;
            if (!_Cache)
                ClearArranged();
        }

        internal void AddLabel(
            DrawText drawText,
            string text, 
            Point location, 
            int radius,
            Font font,
            Brush brush,
            Pen pen
            )
        {
            PointLabel label = new PointLabel(drawText, text, location, radius, font, brush, pen);
            _drawTextUnmanaged.Add(label);
            // The cache stays valid only while each new label equals the cached label at the same
            // position (same text, location, font, start step and start radius); the first
            // mismatch discards it. On a match the cached label takes the new brush and pen, since
            // the old ones were disposed with the previous cycle.
            if (_AutoArrange
                && _drawTextFormatted != null
                && _iRecursion < _drawTextFormatted.Count
                && label.Equals(_drawTextFormatted[_iRecursion]))
                ((PointLabel)_drawTextFormatted[_iRecursion]).CopyStyleFrom(label);
            else
                ClearArranged();
            _iRecursion++;
        }

        /// <summary>
        /// Draws the cycle's labels, arranging them first when AutoArrange is on and no valid
        /// arrangement is cached; bPredic selects the slope-based start placement in Arrange.
        /// </summary>
        internal void Draw(IGraphicsEx gIO, bool bPredic)
        {
            // Sizes are measured on every draw because all bounds depend on the text size for the
            // current graphics.
            MeasureAll(gIO);

            // A cached arrangement with a different count than this cycle's labels cannot match,
            // e.g. 5 cached labels against 6 added.
            if (_drawTextFormatted != null && _drawTextFormatted.Count != _iRecursion)
                ClearArranged();

            if (_drawTextFormatted == null && _AutoArrange)
                Arrange(bPredic, false, false);

            // Without an arrangement each label is drawn where its own text alignment puts it.
            ArrayList labels = _drawTextFormatted;
            if (labels == null)
                labels = _drawTextUnmanaged;

            // Text is drawn without wrapping or clipping inside each label rectangle.
            StringFormat strfcentercenter = new StringFormat();
            strfcentercenter.FormatFlags |= StringFormatFlags.NoWrap|StringFormatFlags.NoClip;
            strfcentercenter.Trimming = StringTrimming.None;
            // Labels hidden by Arrange are skipped.
            foreach (PointLabel label in labels)
                if (label.IsVisible())
                    label.Draw(gIO, strfcentercenter);
            strfcentercenter.Dispose();
        }

        void MeasureAll(IGraphicsEx gIO)
        {
            foreach (PointLabel label in _drawTextUnmanaged)
                label.MeasureText(gIO);
        }

        /// <summary>
        /// Arranges the cycle's labels into _drawTextFormatted. bSlope and bAllSteps choose an
        /// optional start placement; bArea makes the all-steps trial sum overlap areas instead of
        /// counting overlapping pairs. Draw passes false for bArea and bAllSteps.
        /// </summary>
        void Arrange(bool bSlope, bool bArea, bool bAllSteps)
        {
            // The working list holds the same objects as _drawTextUnmanaged, so placement changes
            // below act on the cycle's labels; only later snapshots are clones.
            _drawTextFormatted = new ArrayList(_drawTextUnmanaged);

            int tickCount = Environment.TickCount;
            ArrayList drawText = _drawTextFormatted;

            // Points are taken in list order as a polyline: (x0,y0) is the previous point and
            // (x1,y1) the one before it, and the middle label, previous, is placed from the two
            // segments around it. The first and last labels keep their own placement.
            if (bSlope)
            {
                float x0 = float.NaN;
                float y0 = float.NaN;
                float x1 = float.NaN;
                float y1 = float.NaN;
                PointLabel previous = null;
                int count = 0;

                foreach (PointLabel label in drawText)
                {
                    Point point = label.GetLocation();
                    float x = point.X;
                    float y = point.Y;
                    if (!float.IsNaN(x0) && !float.IsNaN(x1))
                    {
                        // Both slopes are dx/dy, of the incoming and the outgoing segment.
                        double slope0 = (x0 - x1) / (y0 - y1);
                        double slope1 = (x - x0) / (y - y0);
                        // Opposite signs mark a turn in the line; the label goes to Start (above
                        // the point, see GetBoundsF) when slope0 is negative and to Second (below)
                        // otherwise.
                        if (slope0 * slope1 < 0)
                        {
                            if (slope0 < 0)
                                previous.SetPlacement(PlacementStep.Start);
                            else
                                previous.SetPlacement(PlacementStep.Second);
                        }
                        else
                        {
                            // Every other placed label has its slope sign flipped so that
                            // neighbours alternate sides.
                            if (count % 2 == 1)
                                slope1 *= -1;
                            // slope1 is sorted into bands at ±0.25, ±1 and ±4; e.g. 0.5 falls in
                            // [0.25, 1) and gives Seventh, while -5 gives Start.
                            if (slope1 < 0)
                            {
                                if (slope1 > -1)
                                {
                                    if (slope1 > -0.25)
                                        previous.SetPlacement(PlacementStep.Fourth);
                                    else
                                        previous.SetPlacement(PlacementStep.Sixth);
                                }
                                else
                                    if (slope1 < -4)
                                        previous.SetPlacement(PlacementStep.Start);
                                    else
                                        previous.SetPlacement(PlacementStep.Fifth);
                            }
                            else
                                if (slope1 < 1)
                                {
                                    if (slope1 < 0.25)
                                        previous.SetPlacement(PlacementStep.Third);
                                    else
                                        previous.SetPlacement(PlacementStep.Seventh);
                                }
                                else
                                    if (slope1 > 4)
                                        previous.SetPlacement(PlacementStep.Second);
                                    else
                                        previous.SetPlacement(PlacementStep.Eighth);
                        }
                        // Blocks every side except the chosen one, so TryPlaceRelativeTo can only
                        // grow this label's radius and never moves it to another step.
                        previous.SetSides(SideFlags.AllSides & ~previous.GetCurrentSides());
                        count++;
                    }
                    x1 = x0;
                    y1 = y0;
                    x0 = x;
                    y0 = y;
                    previous = label;
                }
            }
            else if (bAllSteps)
            {
                // All labels share one step: each pass scores the layout, then every label
                // advances one entry, and the loop ends after all eight steps, when the last label
                // is back at Start.
                double minimum = Double.PositiveInfinity;
                PlacementStep bestStep = PlacementStep.Start;
                PlacementStep step = PlacementStep.Start;

                foreach (PointLabel label in drawText)
                    label.SetPlacement(PlacementStep.Start);

                do
                {
                    double total = 0d;
                    foreach (PointLabel label1 in drawText)
                    {
                        // A label whose current side is blocked makes this step unusable.
                        if (!label1.HasFreeSide())
                        {
                            total = Double.PositiveInfinity;
                            break;
                        }
                        // The inner loop includes label1 itself, so a label covering its own
                        // marker square adds to the score too.
                        foreach (PointLabel label2 in drawText)
                        {
                            double area = label1.OverlapArea(label2);
                            // With bArea false each overlapping ordered pair counts 1.
                            total += bArea ? area : area > 0d ? 1 : 0;
                        }
                    }
                    if (total < minimum)
                    {
                        minimum = total;
                        bestStep = step;
                    }
                    foreach (PointLabel label in drawText)
                    {
                        label.NextPlacement();
                        step = label.GetPlacement();
                    }
                }
                while (step != PlacementStep.Start);

                // When every step was unusable the labels stay at Start.
                if (!Double.IsPositiveInfinity(minimum))
                    foreach (PointLabel label in drawText)
                        label.SetPlacement(bestStep);
            }

            // Counts labels that overlap at least one other, not pairs; three mutually overlapping
            // labels count 3.
            int collisions = 0;
            foreach (PointLabel label1 in drawText)
            {
                bool overlap = false;
                foreach (PointLabel label2 in drawText)
                    if (label1 != label2 && label1.Overlaps(label2))
                        overlap = true;
                if (overlap)
                    collisions++;
            }

            bool changed;
            int previousCollisions;
            // Each pass moves every colliding label away from each label it overlaps; clones are
            // snapshotted after every pass that does not raise the count.
            do
            {
                changed = false;
                previousCollisions = collisions;
                collisions = 0;
                try
                {
                    foreach (PointLabel label1 in drawText)
                    {
                        bool overlap = false;
                        foreach (PointLabel label2 in drawText)
                            if (label1 != label2 && label1.Overlaps(label2))
                            {
                                overlap = true;
                                if (label1.TryPlaceRelativeTo(label2))
                                    changed = true;
                            }
                        if (overlap)
                            collisions++;
                    }
                }
                catch
                {
                    // Any exception ends the loop once this pass's snapshot is taken.
                    changed = false;
                }

                // A pass that raises the count stops the loop before snapshotting, so
                // _drawTextFormatted keeps the previous pass's clones, or on the first pass the
                // starting list, whose objects this pass has already changed.
                if (collisions > previousCollisions)
                    break;

                _drawTextFormatted = new ArrayList();
                foreach (PointLabel label in drawText)
                    _drawTextFormatted.Add(label.Clone());

                // Elapsed time includes the start placement, since tickCount was read before it.
                _time = Environment.TickCount - tickCount;
            }
            while (_time <= _MaximumTime && changed);

            // When the last pass moved nothing and no label collides, the last snapshot is kept as
            // it stands. The share test and the hiding step below are then skipped.
            if (!changed && collisions == 0)
                return;

            // Too many remaining collisions fall back to the cycle's own list, e.g. 6 of 10 labels
            // with MaximumCollisions 0.5, since 6 > 5.
            if (collisions > _drawTextFormatted.Count * _MaximumCollisions)
                _drawTextFormatted = _drawTextUnmanaged;

            // Whenever two visible labels overlap, the inner-loop one is hidden; because
            // visibility only goes from true to false, no two labels left visible overlap
            // afterwards.
            foreach (PointLabel label1 in _drawTextFormatted)
                foreach (PointLabel label2 in _drawTextFormatted)
                    if (label1.IsVisible() && label2.IsVisible() && label1 != label2 && label1.Overlaps(label2))
                        label2.SetVisible(false);
        }

        /// <summary>
        /// Dropping the arrangement makes the next Draw arrange again when AutoArrange is on.
        /// </summary>
        void ClearArranged()
        {
            _drawTextFormatted = null;
        }

        void Repaint()
        {
            if (_Ambient != null)
                ((IAmbientDisplay)_Ambient).Repaint();
        }

        /// <summary>
        /// Pairs with ResumeAutoArrange; while suspended, AddLabel discards the cache and Draw does
        /// not arrange.
        /// </summary>
        internal void SuspendAutoArrange()
        {
            _SuspendedAutoArrange = _AutoArrange;
            _AutoArrange = false;
        }

        /// <summary>
        /// Restores the saved value and drops the cache so the next Draw starts fresh; repaints
        /// only when arranging is back on.
        /// </summary>
        internal void ResumeAutoArrange()
        {
            _AutoArrange = _SuspendedAutoArrange;
            ClearArranged();
            if (_AutoArrange)
                Repaint();
        }

        #region Properties
        
        /// <summary>
        /// Set/get maximum time labels are optimized
        /// </summary>
        [NotifyParentProperty(true)]
        [DefaultValue(MaxTime)]
        [EldevexDescriptionAttribute("PointLabelOrganizer.MaximumTime")]
        public int MaximumTime
        {
            get
            {
                return _MaximumTime;
            }
            // Changing the budget neither clears the cached arrangement nor repaints; it applies
            // from the next Arrange.
            set
            {
                _MaximumTime = value;
            }
        }

        /// <summary>
        /// Set/get the maximum share of colliding point labels for which the arranged labels are used.
        /// </summary>
        [EldevexDescriptionAttribute("PointLabelOrganizer.MaximumCollisions")]
        [NotifyParentProperty(true)]
        [DefaultValue(MinCollisions)]
        public double MaximumCollisions
        {
            // Compared as collisions > label count × value; a change drops the cached arrangement
            // and repaints.
            set
            {
                _MaximumCollisions = value;

                ClearArranged();
                Repaint();
            }
            get
            {
                return _MaximumCollisions;
            }
        }

        /// <summary>
        /// Set/get whether the point label organizer is enabled.
        /// </summary>
        [NotifyParentProperty(true)]
        [DefaultValue(false)]
        [EldevexDescriptionAttribute("PointLabelOrganizer.Enabled")]
        public bool Enabled
        {
            set
            {
                _Enabled = value;

                ClearArranged();
                Repaint();
            }
            get
            {
                return _Enabled;
            }
        }

        /// <summary>
        /// Set/get automatic arrangement of point labels
        /// </summary>
        [EldevexDescriptionAttribute("PointLabelOrganizer.AutoArrange")]
        [NotifyParentProperty(true)]
        [DefaultValue(false)]
        public bool AutoArrange
        {
            set
            {
                // Turning arranging on also turns Enabled on; turning it off leaves Enabled as it
                // is.
                _AutoArrange = value;
                if (_AutoArrange)
                    _Enabled = true;

                ClearArranged();
                Repaint();
            }
            get
            {
                return _AutoArrange;
            }
        }

        /// <summary>
        /// Set/get whether arranged point labels are kept between draws.
        /// </summary>
        [EldevexDescriptionAttribute("PointLabelOrganizer.Cache")]
        [NotifyParentProperty(true)]
        [DefaultValue(true)]
        public bool Cache
        {
            set
            {
                // Turning caching off drops the current arrangement at once, and DisposeLabels
                // then drops it after every cycle.
                _Cache = value;
                if (!_Cache)
                    ClearArranged();
            }
            get
            {
                return _Cache;
            }
        }

        #endregion Properties

        #region PointLabel
        /// <summary>
        /// One label with its point, measured size, distance and placement state; Arrange moves it
        /// by changing its table step and radius.
        /// </summary>
        class PointLabel: IDisposable
        {
            Point _Location;
            /// <summary>
            /// Text size in pixels, truncated by MeasureText; zero until measured.
            /// </summary>
            int _Qwidth;
            int _Qheight;
            string _text;
            Brush _Brush;
            Pen _Pen;
            Color _Color;
            Font _font;
            /// <summary>
            /// Current distance from the point, grown by TryPlaceRelativeTo; _radiusStart keeps the
            /// first value for Equals.
            /// </summary>
            int _radius;
            int _radiusStart;
            /// <summary>
            /// Index into m_PlacementTable for the current position; _RoundPassed is the index
            /// TryPlaceRelativeTo returns to before it searches.
            /// </summary>
            int _Round;
            int _RoundPassed;
            /// <summary>
            /// Bit set of blocked sides; _PlacementsPast is the set restored after the radius
            /// grows.
            /// </summary>
            SideFlags _Placements;
            SideFlags _PlacementsPast;
            /// <summary>
            /// Visibility; hidden labels are not drawn and are left out of the
            /// rectangle-to-rectangle test in Overlaps.
            /// </summary>
            bool _Placed;

            ///<summary>
            /// PointLabel
            ///</summary>
            public PointLabel(
                DrawText drawText, 
                string   str,
                Point   location,
                int radius,
                Font    font,
                Brush   brush,
                Pen     pen
                )
            {
                _text     = str;
                _Location = location;
                _radiusStart = _radius = radius;
                _Placed   = true;
                _font     = font;
                _Brush    = brush;
                _Pen      = pen;
                _Color    = drawText.Color;

                // Picks the entry whose alignments match the text's; each entry has a distinct
                // pair, and with no match, e.g. center/center, the label starts at entry 0.
                for (int index = 0; index < m_PlacementTable.Length; index ++)
                    if (m_PlacementTable[index].HorizontalAlignment == drawText.Alignment
                        && m_PlacementTable[index].VerticalAlignment == drawText.LineAlignment)
                        _RoundPassed = _Round = index;
            }

            public void Dispose()
            {
                if (_Brush != null)
                    _Brush.Dispose();
                if (_Pen != null)
                    _Pen.Dispose();
            }

            /// <summary>
            /// Afterwards both labels share these objects; the new label owns them and disposes
            /// them.
            /// </summary>
            public void CopyStyleFrom(PointLabel label)
            {
                _Brush = label._Brush;
                _Pen = label._Pen;
            }

            /// <summary>
            /// Compares the values that decide whether a cached label can stand in for a new one;
            /// current radius, current step and blocked sides are not compared.
            /// </summary>
            public override bool Equals(object o)
            {
                PointLabel label = o as PointLabel;
                if (label == null)
                    return false;
                return _text == label._text
                    && _Location == label._Location
                    && _font == label._font
                    && _RoundPassed == label._RoundPassed
                    && _radiusStart == label._radiusStart;
            }
       
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            public Point GetLocation()
            {
                return _Location;
            }

            public SideFlags GetSides()
            {
                return _Placements;
            }

            public void SetSides(SideFlags value)
            {
                _PlacementsPast = _Placements = value;
            }

            /// <summary>
            /// Truncates the float bounds to integers for drawing and containment tests.
            /// </summary>
            public Rectangle GetBounds()
            {
                RectangleF rectf = GetBoundsF();
                return new Rectangle((int)rectf.Left, (int)rectf.Top, (int)rectf.Width, (int)rectf.Height);
            }

            /// <summary>
            /// Offsets the label from its point along the entry's angle by _radius, then aligns the
            /// rectangle so the entry's side faces the point (y grows downward). E.g. entry 0
            /// (Bottom, 90°), point (100,50), radius 10, size 40×12: dx 0, dy 10, x = 100-20 = 80,
            /// y = 50-22 = 28, so the bottom edge sits 10 pixels above the point.
            /// </summary>
            public RectangleF GetBoundsF()
            {
                double rotation = m_PlacementTable[_Round].Angle;
                SideFlags placements = m_PlacementTable[_Round].Sides;
                double rad = rotation/180*Math.PI;
                // Truncation keeps offsets whole, e.g. radius 10 at 45° gives 7 on each axis.
                int dx = (int)(Math.Cos(rad)*_radius);
                int dy = (int)(Math.Sin(rad)*_radius);
                float x = _Location.X;
                float y = _Location.Y;

                switch (placements)
                {
                    case SideFlags.BottomRight:
                        x -= _Qwidth-dx;
                        y -= _Qheight+dy;
                        break;
                    case SideFlags.Bottom:
                        x -= (_Qwidth+1)/2;
                        y -= _Qheight+dy;
                        break;
                    case SideFlags.BottomLeft:
                        x += dx;
                        y -= _Qheight+dy;
                        break;
                    case SideFlags.Left:
                        x -= _Qwidth-dx;
                        y -= (_Qheight+1)/2;
                        break;
                    case SideFlags.Right:
                        x += dx;
                        y -= (_Qheight+1)/2;
                        break;
                    case SideFlags.TopRight:
                        x -= _Qwidth-dx;
                        y -= dy;
                        break;
                    case SideFlags.Top:
                        x -= (_Qwidth+1)/2;
                        y -= dy;
                        break;
                    case SideFlags.TopLeft:
                        x += dx;
                        y -= dy;
                        break;
                }
                return new RectangleF(x, y, _Qwidth, _Qheight);
            }

            /// <summary>
            /// Returns the middle or corner of the rectangle edge facing the point, where Draw
            /// starts the leader line.
            /// </summary>
            public Point GetAnchorPoint()
            {
                Rectangle rectangle = GetBounds();
                switch (m_PlacementTable[_Round].Sides)
                {
                    case SideFlags.BottomRight:
                        return new Point(rectangle.Right, rectangle.Bottom);
                    case SideFlags.Bottom:
                        return new Point((rectangle.Left+rectangle.Right+1)/2, rectangle.Bottom);
                    case SideFlags.BottomLeft:
                        return new Point(rectangle.Left, rectangle.Bottom);
                    case SideFlags.Left:
                        return new Point(rectangle.Right, (rectangle.Bottom+rectangle.Top+1)/2);
                    case SideFlags.Right:
                        return new Point(rectangle.Left, (rectangle.Bottom+rectangle.Top+1)/2);
                    case SideFlags.TopRight:
                        return new Point(rectangle.Right, rectangle.Top);
                    case SideFlags.Top:
                        return new Point((rectangle.Left+rectangle.Right+1)/2, rectangle.Top);
                    case SideFlags.TopLeft:
                        return new Point(rectangle.Left, rectangle.Top);
                }
                return Point.Empty;
            }

            /// <summary>
            /// True when both labels are visible and their rectangles intersect, or when either
            /// rectangle covers the other's 6×6 marker square centred on its point, whatever the
            /// visibility.
            /// </summary>
            public bool Overlaps(PointLabel label)
            {
                RectangleF rect0 = this.GetBoundsF();
                RectangleF rect1 = label.GetBoundsF();

                if (_Placed && label._Placed && rect0.IntersectsWith(rect1))
                    return true;

                Point point = this.GetLocation();
                RectangleF LocationR0 = new RectangleF(point.X-3, point.Y-3, 6,6);
                point = label.GetLocation();
                RectangleF LocationR1 = new RectangleF(point.X-3, point.Y-3, 6,6);

                return rect0.IntersectsWith(LocationR1)
                    || rect1.IntersectsWith(LocationR0);
            }

            /// <summary>
            /// Sums each rectangle's intersection with the other label's marker square plus the
            /// area those two pieces share; overlap between rectangles outside the markers is not
            /// counted. E.g. a label covering 4×6 of the other's marker, with nothing in return,
            /// gives 24.
            /// </summary>
            public double OverlapArea(PointLabel label)
            {
                RectangleF rect0 = this.GetBoundsF();
                RectangleF rect1 = label.GetBoundsF();
                Point Location = this.GetLocation();
                RectangleF LocationR0 = new RectangleF(Location.X-3, Location.Y-3, 6,6);
                Location = label.GetLocation();
                RectangleF LocationR1 = new RectangleF(Location.X-3, Location.Y-3, 6,6);

                rect0.Intersect(LocationR1);
                rect1.Intersect(LocationR0);

                RectangleF rectIol = rect0;
                rectIol.Intersect(rect1);

                return rectIol.Width*rectIol.Height+rect0.Width*rect0.Height+rect1.Width*rect1.Height;
            }

            /// <summary>
            /// Step values equal table indices.
            /// </summary>
            public PlacementStep GetPlacement()
            {
                return (PlacementStep)_Round;
            }

            public void SetPlacement(PlacementStep value)
            {
                // Sets both the current step and the step TryPlaceRelativeTo returns to.
                _RoundPassed = _Round = (int)value;
            }

            public bool IsVisible()
            {
                return _Placed;
            }

            public void SetVisible(bool value)
            {
                _Placed = value;
            }

            public override string ToString()
            {
                return _text;
            }

            public void MeasureText(IGraphicsEx gIO)
            {
                SizeF size = gIO.MeasureString(_text, _font);
                _Qwidth  = (int)size.Width;
                _Qheight = (int)size.Height;
            }

            /// <summary>
            /// True when the current step's side is not among the blocked sides.
            /// </summary>
            public bool HasFreeSide()
            {
                SideFlags sides = GetCurrentSides();
                return (sides & _Placements) == 0;
            }

            /// <summary>
            /// Advances the step, wrapping from the last entry to 0; _RoundPassed is left
            /// unchanged.
            /// </summary>
            public void NextPlacement()
            {
                _Round = (_Round + 1) % m_PlacementTable.Length;
            }

            public SideFlags GetCurrentSides()
            {
                return m_PlacementTable[_Round].Sides;
            }

            /// <summary>
            /// Tries each table entry in turn, blocks every side whose rectangle would not lie
            /// fully inside free, then restores the current step.
            /// </summary>
            public void PlaceWithin(RectangleF free)
            {
                int Round = _Round;
                int place = m_PlacementTable.Length;
                _PlacementsPast = 0;
                _Round = 0;
                while (_Round < place)
                {
                    if (!free.Contains(GetBounds()))
                        _PlacementsPast |= m_PlacementTable[_Round].Sides;
                    _Round ++;
                }
                _Round = Round;
                _Placements = _PlacementsPast;
            }

            /// <summary>
            /// Blocks the side toward label and the current side. If all eight are then blocked it
            /// grows the radius by one pixel; otherwise it steps from _RoundPassed to the first
            /// free side. Returns true when something changed, which keeps Arrange's loop going.
            /// </summary>
            public bool TryPlaceRelativeTo(PointLabel label)
            {
                Point loc1 = GetLocation();
                Point loc2 = label.GetLocation();
                // Angle from this point to the other in degrees, 0–360; with y growing downward,
                // 90 means the other point is directly below.
                double slope = Math.Atan2(loc2.Y-loc1.Y, loc2.X-loc1.X)*180/Math.PI;
                if (slope < 0)
                    slope += 360;

                // Each roughly 45-degree sector maps to one side flag; e.g. the other point at
                // (+10, +10) gives 45 and blocks BottomLeft.
                if (slope < 22)
                    _Placements |= SideFlags.Right;
                else if (slope < 67.5)
                    _Placements |= SideFlags.BottomLeft;
                else if (slope < 112.5)
                    _Placements |= SideFlags.Bottom;
                else if (slope < 157.5)
                    _Placements |= SideFlags.BottomRight;
                else if (slope < 202.5)
                    _Placements |= SideFlags.Left;
                else if (slope < 247.5)
                    _Placements |= SideFlags.TopRight;
                else if (slope < 292.5)
                    _Placements |= SideFlags.Top;
                else if (slope < 337.5)
                    _Placements |= SideFlags.TopLeft;
                else
                    _Placements |= SideFlags.Right;

                _Placements |= GetCurrentSides();
                // Resetting to the saved set after growing the radius lets all sides be tried
                // again at the larger distance.
                if (_Placements == SideFlags.AllSides)
                {
                    _radius ++;
                    _Placements = _PlacementsPast;
                    _Round = _RoundPassed;
                    return true;
                }

                _Round = _RoundPassed;
                bool place = false;
                // Ends within eight steps, because not all sides are blocked and the table holds
                // one entry for each of the eight flags.
                while (!HasFreeSide())
                {
                    NextPlacement();
                    place = true;
                }
                return place;
            }

            /// <summary>
            /// Returns a shallow copy that keeps the current placement and shares brush, pen and
            /// font; this label then goes back to its saved blocked set and to entry 0.
            /// </summary>
            public PointLabel Clone()
            {
                PointLabel label = (PointLabel)MemberwiseClone();
                _Placements = _PlacementsPast;
                _Round = 0;
                return label;
            }

            /// <summary>
            /// Fills and outlines the rectangle when a brush or pen is set, draws a leader line
            /// from the anchor to the point with the pen, then the text in the label's color.
            /// </summary>
            public void Draw(IGraphicsEx gIO, StringFormat fmtStr)
            {
                Rectangle rectangle = GetBounds();
                if (_Brush != null)
                    gIO.FillRectangle(_Brush, rectangle);
                if (_Pen != null)
                {
                    gIO.DrawRectangle(_Pen, rectangle);
                    Point point = GetAnchorPoint();
                    gIO.DrawLine(_Pen, point.X, point.Y, _Location.X, _Location.Y);
                }

                Brush brush = new SolidBrush(_Color);

                gIO.DrawString(_text, _font, brush, rectangle, fmtStr);

                brush.Dispose();
            }

            /// <summary>
            /// Eight positions around the point, each giving the text alignments matched in the
            /// constructor, the side facing the point used by GetBoundsF, and the offset angle in
            /// degrees.
            /// </summary>
            static Placement[] m_PlacementTable = new Placement[]
            {
                new Placement(StringAlignment.Center,
                                StringAlignment.Far,
                                SideFlags.Bottom,
                                90),
                new Placement(StringAlignment.Center,
                                StringAlignment.Near,
                                SideFlags.Top,
                                270),
                new Placement(StringAlignment.Near,
                                StringAlignment.Center,
                                SideFlags.Right,
                                0),
                new Placement(StringAlignment.Far,
                                StringAlignment.Center,
                                SideFlags.Left,
                                180),
                new Placement(StringAlignment.Far,
                                StringAlignment.Far,
                                SideFlags.BottomRight,
                                135),
                new Placement(StringAlignment.Near,
                                StringAlignment.Far,
                                SideFlags.BottomLeft,
                                45),
                new Placement(StringAlignment.Far,
                                StringAlignment.Near,
                                SideFlags.TopRight,
                                225),
                new Placement(StringAlignment.Near,
                                StringAlignment.Near,
                                SideFlags.TopLeft,
                                315),
            };

            private struct Placement
            {
                public StringAlignment HorizontalAlignment;
                public StringAlignment VerticalAlignment;
                public SideFlags Sides;
                public double Angle;
                public Placement(StringAlignment strAlign,
                               StringAlignment strLAlign,
                               SideFlags sides,
                               double angle)
                {
                    HorizontalAlignment = strAlign;
                    VerticalAlignment = strLAlign;
                    Sides = sides;
                    Angle = angle;
                }
            }
        }
        #endregion

        /// <summary>
        /// One bit per table entry so blocked sides combine; AllSides is all eight bits.
        /// </summary>
        private enum SideFlags : int
        {
            BottomRight = 1,
            Bottom = 2,
            BottomLeft = 4,
            Left = 8,
            Right = 16,
            TopRight = 32,
            Top = 64,
            TopLeft = 128,
            AllSides = 255,
        }

        /// <summary>
        /// Named steps equal to the table indices 0–7.
        /// </summary>
        private enum PlacementStep : int
        {
            Start = 0,
            Second = 1,
            Third = 2,
            Fourth = 3,
            Fifth = 4,
            Sixth = 5,
            Seventh = 6,
            Eighth = 7,
        }
    }
}
