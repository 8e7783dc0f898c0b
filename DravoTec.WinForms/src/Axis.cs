/*
 * Supplies the axis's embedded scroll bar, auto-zoom clamping and label counting, date-label width
 * measurement and rounding of the visible range to the minor step, plus its roles as a clickable,
 * trackable and highlightable chart element. UpdateScrollBar creates the scroll bar lazily, and
 * PaintAxis and the mouse-tracking methods then use it without a null check, so they rely on it
 * existing first. The hasCachedLayout flag is shared by the hit-test, mouse-track and highlight
 * members: while it is set, hits report a scroll value and highlighting is refused, and
 * EndMouseTrack clears it. hitValue feeds both the hit context data and the hover title text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using DravoTec.WinForms.Internal;
using DravoTec.WinForms.Internal.Highlight;
namespace DravoTec.WinForms
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract partial class Axis : AxisSectionBase, IPersistable, ILegendItemCollection, IScrollBarContainer, IUIObjPaint, IUIObjectTrack, Internal.Highlight.IHighlightObject, IRequiresAmbient, IRequiresIndex, IDisposable
    {
        internal const int DefaultSize = 40;
        internal const int DefaultTickLength = 6;
        private const int MinTickStep = 1;
        private const int MaxLabelCount = 100;
        private const int LabelPadding = 4;
        private const double LabelSpacingFactor = 1.5;
        private bool isYAxis;
        private int axisIndex;
        private AmbientFont ambientFont;
        private Line axisLine;
        private AxisPosition axisPosition;
        private int separation;
        private bool calculateScrollFromMinMaxFlag;
        private RepaintFlags repaintFlags;
        private AxisStyles styles;
        private double minValue;
        private double dataMax;
        private double dataMinimum;
        private double dataMaximum;
        /// <summary>
        /// Visible range bounds; RoundRange snaps them to the minor-step grid, in log mode they are
        /// compared with ToLogValue results, and UpdateScrollBar divides their span by the data
        /// span to size the thumb.
        /// </summary>
        private double roundedMinimum;
        private double roundedMaximum;
        private double pixelScale;
        private double autoScrollSize;
        private double logBaseValue;
        private AxisScaleCalculator axisScale;
        private double stepValue;
        private double minorStepValue;
        private double extent;
        private double[] customSteps;
        /// <summary>
        /// A value of zero makes HasVisibleScrollBar report false even when the ScrollBars style is
        /// on.
        /// </summary>
        private int pixelSize;
        /// <summary>
        /// Copied into the scroll bar's Position each time UpdateScrollBar runs.
        /// </summary>
        private int scrollOffset;
        private EmbeddedScrollBar scrollBar;
        private bool zoomed;
        private double labelSpacing;
        private ValueFormat valueFormat;
        private ValueFormat altValueFormat;
        private double labelValueScale;
        private double scaleUnitValue;
        private int firstLabelIndex;
        private short labelAngleValue;
        private double heightFactor;
        private int labelScalePercent;
        private StringTrimming labelTrimming;
        private Title title;
        private ILabelCollection keyLabelCollection;
        private ILabelCollection labelCollection;
        private AxisSectionCollection sections;
        private CustomGridLineCollection customGridLines;
        /// <summary>
        /// bottomPadding and endGap are insets PaintAxis trims from the paint rectangle along the
        /// axis before drawing the scroll strip.
        /// </summary>
        private int bottomPadding;
        private int endGap;
        private Rectangle bounds;
        /// <summary>
        /// While true, the hit type becomes AxisScrollValue, MouseTrack returns true and
        /// IsHighlight refuses; EndMouseTrack resets it.
        /// </summary>
        private bool hasCachedLayout;
        /// <summary>
        /// NaN means no value was hit; otherwise GetString maps it to a label and ContextData
        /// returns it.
        /// </summary>
        private double hitValue;

        /// <summary>
        /// Applies only under auto-zoom: caps value at size divided by the physical length of
        /// autoScrollSize. For example, size 400 and a physical length of 50 give a limit of 8, so
        /// 12 becomes 8 while 5 is kept.
        /// </summary>
        private double ClampScaledValue(ScaleInfoBase scaleInfo, double value, int size)
        {
            if (this.HasAutoZoom(scaleInfo))
            {
                double limit = size / scaleInfo.LogicalToPhysical(this.autoScrollSize);
                if (limit < value)
                {
                    value = limit;
                }
            }
            return value;
        }

        /// <summary>
        /// Returns 0 without auto-zoom or for a zero increment. Otherwise it takes the data span in
        /// log space, removes start converted to logical units, divides by increment and rounds up,
        /// clamping at 0. For range 10, start 100, unit 50 and increment 3: (10 - 2) / 3 = 2.67,
        /// giving 3.
        /// </summary>
        private int CountVisibleLabels(ScaleInfoBase scaleInfo, int start, double increment)
        {
            int visibleCount = 0;
            if (!this.HasAutoZoom(scaleInfo))
            {
                return visibleCount;
            }
            double range = System.Math.Abs(this.ToLogValue(this.dataMaximum) - this.ToLogValue(this.dataMinimum));
            if (increment == 0.0)
            {
                return visibleCount;
            }
            double unit = scaleInfo.LogicalToPhysical(this.autoScrollSize);
            visibleCount = (int)GeometryHelper.CeilingWithTolerance((range - start / unit) / increment);
            visibleCount = System.Math.Max(visibleCount, 0);
            return visibleCount;
        }

        /// <summary>
        /// All three conditions must hold; printing always suppresses the scroll bar.
        /// </summary>
        private bool HasVisibleScrollBar(ScaleInfoBase scaleInfo)
        {
            return !scaleInfo.IsPrinting && scaleInfo.IsStyle(ChartStyles.ScrollBars) && this.pixelSize != 0;
        }

        /// <summary>
        /// Builds the scroll bar once and reuses it; DrawBox is always set, and Horz is added for
        /// horizontal axes. The ratio is the share of the data span that is visible: a rounded span
        /// of 20 over a data span of 100 gives 0.2.
        /// </summary>
        private void UpdateScrollBar(ScaleInfoBase scaleInfo, int size)
        {
            EmbeddedScrollBar.Flags flags;
            if (this.scrollBar == null)
            {
                this.scrollBar = new EmbeddedScrollBar(this);
            }
            flags = EmbeddedScrollBar.Flags.DrawBox;
            if (this.IsHorizontal(scaleInfo))
            {
                flags |= EmbeddedScrollBar.Flags.Horz;
            }
            this.scrollBar.Position = this.scrollOffset;
            double ratio = (this.roundedMaximum - this.roundedMinimum) / (this.dataMaximum - this.dataMinimum);
            this.scrollBar.Initialize(size, ratio, this.pixelSize, flags);
        }

        /// <summary>
        /// Draws the scroll bar as an 8-pixel strip one pixel off the axis line. The rectangle is
        /// first shortened by endGap and bottomPadding along the axis, the axis coordinate is
        /// shifted by the wall size for embedded scrolling, and far-side axes are moved by the
        /// depth offset. Example: a horizontal near-side axis at 300 gives a strip from y 291 to
        /// 299.
        /// </summary>
        private void PaintAxis(MarkerPainter painter, Rectangle rect, ref AxisPaintInfo paintInfo)
        {
            ScaleInfoBase scaleInfo = painter.m_scaleInfo;
            if (!scaleInfo.m_bHorizontal)
            {
                rect.Y += this.endGap;
                rect.Height -= this.bottomPadding + this.endGap;
            }
            else
            {
                rect.X += this.bottomPadding;
                rect.Width -= this.bottomPadding + this.endGap;
            }
            int axisCoordinate = paintInfo.xyAxis;
            if (paintInfo.bEmbeddedScroll)
            {
                axisCoordinate += paintInfo.bHorz ? paintInfo.nWall : -paintInfo.nWall;
            }
            bool farSide = this.IsOnFarSide(scaleInfo);
            if (farSide)
            {
                rect.Offset(scaleInfo.m_zDesp, -scaleInfo.m_zDesp);
                if (paintInfo.bHorz)
                {
                    axisCoordinate -= scaleInfo.m_zDesp;
                }
                else
                {
                    axisCoordinate += scaleInfo.m_zDesp;
                }
            }
            Rectangle rectangle;
            if (paintInfo.bHorz)
            {
                if (farSide)
                {
                    rectangle = new Rectangle(rect.X, axisCoordinate + 1, rect.Width, 8);
                }
                else
                {
                    rectangle = new Rectangle(rect.X, axisCoordinate - 8 - 1, rect.Width, 8);
                }
            }
            else if (farSide)
            {
                rectangle = new Rectangle(axisCoordinate - 8 - 1, rect.Y, 8, rect.Height);
            }
            else
            {
                rectangle = new Rectangle(axisCoordinate + 1, rect.Y, 8, rect.Height);
            }
            // A fully transparent base colour falls back to the background colour; the strip's
            // line colour comes from the axis line when one is set, else the foreground colour.
            IAmbientDisplay display = (IAmbientDisplay)this.Ambient;
            Color color = display.GetElementColor(ElementColor.Base);
            if (color.A == 0)
            {
                color = display.GetElementColor(ElementColor.Background);
            }
            Color color2;
            if (this.axisLine != null)
            {
                color2 = this.axisLine.Color;
            }
            else
            {
                color2 = display.GetElementColor(ElementColor.Foreground);
            }
            this.scrollBar.Paint(painter.m_gx, color, color2, ref rectangle);
        }

        /// <summary>
        /// Finds the widest rendered date label by measuring sample dates, keeping the largest
        /// width and the largest height separately. It starts from 21 Dec 1970 and uses an en-US
        /// sample text to choose which probes to run.
        /// </summary>
        private Size MeasureLabelSize(IGraphicsEx graphics, Font font, ValueFormat format)
        {
            DateTime dateTime = new DateTime(1970, 12, 21);
            DateTime widestDay = dateTime;
            bool hasDayName = false;
            Size size = this.MeasureValueText(graphics, font, PersistenceHelper.DateToDouble(dateTime), 0.0, format);
            CultureInfo culture = new CultureInfo("en-US");
            string text = format.FormatDateTime(dateTime, culture);
            int num;
            Size size2;
            // When the sample contains 'M', the next six days are also measured, covering all
            // seven weekdays, and the widest weekday is remembered.
            if (text.IndexOf('M') != -1)
            {
                hasDayName = true;
                for (num = 0; num < 6; num++)
                {
                    dateTime = dateTime.AddDays(1.0);
                    size2 = this.MeasureValueText(graphics, font, PersistenceHelper.DateToDouble(dateTime), 0.0, format);
                    if (size2.Width > size.Width)
                    {
                        widestDay = dateTime;
                    }
                    size = new Size(System.Math.Max(size2.Width, size.Width), System.Math.Max(size2.Height, size.Height));
                }
            }
            // Without 'D' in the sample, the weekday pass is all that is needed.
            if (text.IndexOf('D') == -1)
            {
                return size;
            }
            DateTime widestMonth = widestDay;
            // Each month is tried with the widest weekday's year and day; that day is 21 to 27,
            // which every month has.
            for (num = 1; num <= 12; num++)
            {
                dateTime = new DateTime(widestDay.Year, num, widestDay.Day);
                size2 = this.MeasureValueText(graphics, font, PersistenceHelper.DateToDouble(dateTime), 0.0, format);
                if (size2.Width > size.Width)
                {
                    widestMonth = dateTime;
                }
                size = new Size(System.Math.Max(size2.Width, size.Width), System.Math.Max(size2.Height, size.Height));
            }
            if (!hasDayName)
            {
                return size;
            }
            // Last, the widest weekday and widest month are combined: starting on the 12th of that
            // month, step forward up to seven days until the weekday matches, then measure that
            // date.
            dateTime = new DateTime(1970, widestMonth.Month, 12);
            for (num = 0; num < 7 && dateTime.DayOfWeek != widestDay.DayOfWeek; num++)
            {
                dateTime = dateTime.AddDays(1.0);
            }
            size2 = this.MeasureValueText(graphics, font, PersistenceHelper.DateToDouble(dateTime), 0.0, format);
            size = new Size(System.Math.Max(size2.Width, size.Width), System.Math.Max(size2.Height, size.Height));
            return size;
        }

        private LabelCollection CreateLabelCollection()
        {
            // Labels built here are flagged to use data.
            LabelCollection labelCollection = new LabelCollection(this.Ambient);
            labelCollection.UseData = true;
            return labelCollection;
        }

        /// <summary>
        /// Does nothing when the minor step is zero. In log mode the bounds go to whole log units,
        /// but never beyond the data range in log space.
        /// </summary>
        private void RoundRange()
        {
            double minorStep = System.Math.Abs(this.minorStepValue);
            if (minorStep == 0.0)
            {
                return;
            }
            if (this.logBaseValue != 0.0)
            {
                this.roundedMinimum = System.Math.Max(this.ToLogValue(this.dataMinimum), System.Math.Floor(this.roundedMinimum));
                this.roundedMaximum = System.Math.Min(this.ToLogValue(this.dataMaximum), System.Math.Ceiling(this.roundedMaximum));
                return;
            }
            // Bounds snap to multiples of the minor step counted from dataMinimum, widening the
            // range: with data 0 to 100, step 5, minimum 12 becomes 10 and maximum 37 becomes 40.
            // For a reversed range (minimum above maximum) ceiling and floor swap so the range
            // still widens.
            if (this.dataMinimum < this.dataMaximum)
            {
                this.roundedMinimum = this.dataMinimum + GeometryHelper.FloorWithTolerance((this.roundedMinimum - this.dataMinimum) / minorStep) * minorStep;
                this.roundedMaximum = this.dataMinimum + GeometryHelper.CeilingWithTolerance((this.roundedMaximum - this.dataMinimum) / minorStep) * minorStep;
            }
            else
            {
                this.roundedMinimum = this.dataMinimum + GeometryHelper.CeilingWithTolerance((this.roundedMinimum - this.dataMinimum) / minorStep) * minorStep;
                this.roundedMaximum = this.dataMinimum + GeometryHelper.FloorWithTolerance((this.roundedMaximum - this.dataMinimum) / minorStep) * minorStep;
            }
        }

        #region IScrollBarContainer Members

        /// <summary>
        /// Called by the scroll bar when the user moves it; the position is applied before the
        /// chart raises its user-scroll event, so handlers see the new value.
        /// </summary>
        void IScrollBarContainer.UpdateScrollPosition(EmbeddedScrollBar scrollBar)
        {
            this.ScrollPosition = scrollBar.Position;
            ((Chart)this.Ambient).OnUserScroll(new AxisEventArgs(this));
        }

        #endregion

        void IUIObjPaint.GetPaintLocation(out object paintParam, out Rectangle rect)
        {
            paintParam = ((IContainerX)this.Ambient).Window;
            rect = this.bounds;
        }

        #region IHitTestElement Members

        HitType IHitTestElement.HitType
        {
            get
            {
                // A cached layout reports the hit as a scroll value rather than the axis itself.
                return (this.hasCachedLayout) ? HitType.AxisScrollValue : HitType.Axis;
            }
        }

        object IHitTestElement.ContextData
        {
            get
            {
                return this.hitValue;
            }
        }

        #endregion //IHitTestElement implementation

        #region IUIObject Members

        /// <summary>
        /// Syncs check and enable states of the axis commands before the context menu shows. Title
        /// editing is disabled only for a rich-text title.
        /// </summary>
        int IUIObject.GetCommandMenu()
        {
			this.Ambient.GetCommand(CommandId.AxisGrid).Checked = this.Grids.Major.Visible;
			this.Ambient.GetCommand(CommandId.Axis2Levels).Checked = this.HasStyle(AxisStyles.Show2Levels);
			this.Ambient.GetCommand(CommandId.AxisVertical).Checked = (this.labelAngleValue == 90);
			this.Ambient.GetCommand(CommandId.AxisInterlaced).Checked = this.Grids.Interlaced;
			ICommand command = this.Ambient.GetCommand(CommandId.EditTitle);
			if (this.title != null)
			{
				command.Enabled = !this.title.RichText;
			}
			else
			{
				command.Enabled = true;
			}
            // Item 29558 is kept in the submenu only for a primary non-Y axis with a date format;
            // it is added two places before the end or removed as needed. IgnoreDirty is saved and
            // restored around these edits.
            ICommand commandMenu = this.Ambient.GetCommand(CommandId.ContextMenuAxis);
            int index = commandMenu.SubCommands.IndexOf(29558);
            bool isDate = this.IsPrimaryNonY() && this.valueFormat.IsDate;
            bool ignoreDirty = commandMenu.Commands.IgnoreDirty;
            commandMenu.Commands.IgnoreDirty = true;
            if (index >= 0)
            {
                if (!isDate)
                {
                    commandMenu.SubCommands.RemoveAt(index);
                }
            }
            else if (isDate)
            {
                commandMenu.SubCommands.Insert(commandMenu.SubCommands.Count - 2, 29558);
            }
            commandMenu.Commands.IgnoreDirty = ignoreDirty;
            return 35;
        }

        /// <summary>
        /// Each handled command returns at once, and anything unlisted goes to the base handler.
        /// Options and EditTitle clear dirty because they only open an editor.
        /// </summary>
        void IUIObject.OnCommandEvent(object sender, CommandsEventArgs args, ref bool dirty)
        {
            CommandId commandId = (CommandId)args.nID;
            switch (commandId)
            {
            case CommandId.Font:
                this.Font = PersistenceHelper.EditFont(this.Font, ref dirty);
                return;
            case CommandId.Options:
                dirty = false;
                this.Ambient.ShowPropertiesDialog(this, 2);
                return;
            case CommandId.EditTitle:
                dirty = false;
                this.Title.BeginEdit();
                return;
            case CommandId.Axis2Levels:
                this.Staggered = !this.Staggered;
                return;
            case CommandId.AxisVertical:
                // Any nonzero angle, such as 45, is reset to 0; only 0 flips to 90.
                this.LabelAngle = (short)((this.LabelAngle == 0) ? 90 : 0);
                return;
            case CommandId.AxisInterlaced:
                this.Grids.Interlaced = !this.Grids.Interlaced;
                return;
            case CommandId.AxisVisible:
                this.Visible = !this.Visible;
                return;
            case CommandId.AxisShowLabels:
                if ((this.Style & AxisStyles.HideText) != AxisStyles.None)
                {
                    this.Style &= ~AxisStyles.HideText;
                    return;
                }
                this.Style |= AxisStyles.HideText;
                return;
            case CommandId.CompactDay:
            case CommandId.CompactMonth:
            case CommandId.CompactQuarter:
            case CommandId.CompactYear:
                // The compact commands are never passed to the base handler; they only set
                // bContinue, and only for a primary non-Y date axis.
                if (this.IsPrimaryNonY() && this.valueFormat.IsDate)
                {
                    args.bContinue = true;
                }
                return;
            }
            base.HandleCommand(sender, args);
        }

        string IUIObject.GetString(UIString id)
        {
            switch (id)
            {
            case UIString.Title:
                // Maps the hovered value to the nearest label index, rounding half up: with
                // dataMinimum 0 and scale 1, 2.6 gives floor(3.1), which is label 3.
                if (!double.IsNaN(this.hitValue) && this.HasLegends)
                {
                    double labelPosition = (this.hitValue - this.dataMinimum) / this.labelValueScale;
                    int index = (int)GeometryHelper.FloorWithTolerance(labelPosition + 0.5);
                    return this.labelCollection[index];
                }
                if (this.title != null)
                {
                    return this.title.Text;
                }
                // Falls back to a string-table entry when there is neither a hovered label nor a
                // title.
                return this.Ambient.GetStringFromTable(this.isYAxis ? "YAxis" : "XAxis");
            case UIString.Aux:
            {
                // Builds an invariant-culture identifier: "Y,pane,index" for Y axes, "X,index"
                // otherwise. Any other id returns null.
                AxisY axis = this as AxisY;
                if (axis != null)
                {
                    return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", 'Y', axis.Pane.Index, this.axisIndex);
                }
                return string.Format(CultureInfo.InvariantCulture, "{0},{1}", 'X', this.axisIndex);
            }
            }
            return null;
        }

        #endregion IUIObject Members
        /// <summary>
        /// Tracking is accepted only while a cached layout exists.
        /// </summary>
        bool IUIObject.MouseTrack(int mouseX, int mouseY)
        {
            return this.hasCachedLayout;
        }

        #region IUIObjectTrack Members

        UITrackDirection IUIObjectTrack.BeginMouseTrack(int nX, int nY)
        {
            return this.scrollBar.BeginTrack(nX, nY);
        }

        void IUIObjectTrack.MouseTracking(int nX, int nY)
        {
            this.scrollBar.Track(nX, nY);
        }

        /// <summary>
        /// Ending a drag clears the cached layout, so the next hit tests and highlights treat the
        /// axis normally again.
        /// </summary>
        void IUIObjectTrack.EndMouseTrack(int nX, int nY)
        {
            this.scrollBar.EndTrack();
            this.hasCachedLayout = false;
        }

        #endregion //IUIObjectTrack implementation

        #region IHighlightObject Members

        /// <summary>
        /// Returns false while a layout is cached. With a mouse button down the whole axis is
        /// resolved; otherwise a null value returns false and the value is a position along the
        /// scale.
        /// </summary>
        bool Internal.Highlight.IHighlightObject.IsHighlight(Chart sender, object value, HighlightEventArgs args)
        {
            if (this.hasCachedLayout)
            {
                return false;
            }
            if (args.MouseButton != System.Windows.Forms.MouseButtons.None)
            {
                args.Resolver = new AxisResolver(this);
            }
            else
            {
                if (value == null)
                {
                    return false;
                }
                double position = (double)value;
                // Positions map to point indexes: 3.2 gives ceiling 4 minus 1, point 3. Connected
                // galleries shift by half a unit and drop one from the count, which is the
                // truncated scale maximum, so 3.2 gives 2.7 and then point 2. Indexes out of range
                // return false.
                if (this.CanUseScaleData(this.Ambient.ScaleInfo.m_bUseXData))
                {
                    IGalleryType galleryType = sender.GalleryAttributes as IGalleryType;
                    double min;
                    double max;
                    this.GetScaleBounds(out min, out max, true);
                    int count = (int)max;
                    if ((galleryType.GetProperties(0) & GalleryProp.Connected) != GalleryProp.None)
                    {
                        position -= 0.5;
                        count--;
                    }
                    int pointIndex = (int)GeometryHelper.CeilingWithTolerance(position) - 1;
                    if (pointIndex < 0 || pointIndex >= count)
                    {
                        return false;
                    }
                    args.Resolver = new SeriesPointResolver(sender, -1, pointIndex, null, true, true);
                }
                else if ((this.styles & AxisStyles.HighlightValues) != AxisStyles.None)
                {
                    args.Resolver = new AxisValueResolver(sender, this, position, HighlightCondition.Force, true);
                }
                else
                {
                    args.Resolver = new AxisValueResolver(sender, this, position, HighlightCondition.Disable, true);
                }
            }
            // Every path that returns true adds immediate mode.
            args.Mode |= HighlightModes.Immediate;
            return true;
        }

        #endregion
    }
}
