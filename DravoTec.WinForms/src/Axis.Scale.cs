/*
 * Computes an axis's automatic tick and minor steps from the data range and the pixel space, maps
 * values to pixels and back (optionally on a log scale), widens the tracked data range as values
 * arrive, and measures labels and margins for painting. CalculateStep first makes sure axisScale
 * exists, measures the labels once, then runs LayoutLabels for one or more label layouts, which
 * store the resulting steps negated in stepValue and minorStepValue. ValueToPixel and PixelToValue
 * depend on pixelScale, roundedMinimum and bottomPadding, which SetScaleFactor and SetMargins must
 * set beforehand. repaintFlags, set by PropagateMarginFlags, names the margin the axis occupies
 * and is shared with its value formats.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
    public abstract partial class Axis
    {
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void CalculateStep(ScaleInfoBase scaleInfo, IGraphicsEx gx, int availableSpace, bool processPane)
        {
            // Any non-positive minor step is reset to zero; LayoutLabels replaces a minor step at
            // or below zero with its own computed value.
            if (minorStepValue <= 0.0)
            {
                minorStepValue = 0.0;
            }

            // Hidden axes, manual steps and an invalid minimum leave stepValue unchanged.
            if ((styles & AxisStyles.Hide) != 0)
            {
                return;
            }
            if (!IsAutoStep)
            {
                return;
            }
            if (!IsValidValue(dataMinimum))
            {
                return;
            }

            // Log axes skip label fitting: the step is the base raised to the floor of the
            // minimum's logarithm. For example, base 10 and minimum 250 give floor(2.39) = 2, so
            // stepValue becomes -100.
            if (logBaseValue != 0.0)
            {
                stepValue = -Math.Pow(logBaseValue, Math.Floor(ToLogValue(dataMinimum)));
                return;
            }

            // Removes the same padding and end gap that SetScaleFactor removes when excludeMargins
            // is set.
            if (processPane)
            {
                availableSpace -= bottomPadding + endGap;
            }

            // axisScale is dereferenced just below, so UpdateCachedData runs first when it is
            // missing.
            if (axisScale == null)
            {
                UpdateCachedData(scaleInfo);
            }

            // The range comes from the values gathered by IncludeValue, from the rounded scroll
            // bounds while scrolling, or from the data minimum and maximum.
            double range;
            if (axisScale.UseDataRange() && !calculateScrollFromMinMaxFlag)
            {
                if (!IsValidValue(dataMax) || !IsValidValue(minValue))
                {
                    return;
                }
                range = dataMax - minValue;
            }
            else if (calculateScrollFromMinMaxFlag)
            {
                range = Math.Abs(roundedMaximum - roundedMinimum);
            }
            else
            {
                range = Math.Abs(dataMaximum - dataMinimum);
            }

            // With no room at all, a single step spans the whole range.
            if (availableSpace < 0)
            {
                stepValue = -Math.Abs(range);
                return;
            }

            range = ClampScaledValue(scaleInfo, range, availableSpace);
            if (range == 0.0)
            {
                stepValue = 0.0;
                return;
            }

            Size labelSize;
            // The label size is measured once and reused for every layout trial below; hasLabels
            // tells explicit label text apart from formatted numbers.
            ILabelCollection labels = MeasureLabels(gx, false, out labelSize);
            bool hasLabels = !labels.IsEmpty;
            // The style and angle are saved so that a repaint is requested only when the chosen
            // layout differs.
            AxisStyles oldStyles = styles;
            int oldAngle = labelAngleValue;

            if ((styles & AxisStyles.AutoLabelLayout) != 0)
            {
                ApplyLabelLayout(LabelLayout.First);
            }
            LayoutLabels(scaleInfo, range, availableSpace, labelSize, hasLabels);

            // Only horizontal axes with automatic layout and explicit labels try the other
            // layouts.
            if (!IsHorizontal(scaleInfo) || (styles & AxisStyles.AutoLabelLayout) == 0 || !hasLabels)
            {
                return;
            }

            LabelLayout bestLayout = LabelLayout.First;
            // Tries Second, Third and Fourth, stopping before Fifth. Each pass overwrites
            // stepValue, and a layout is kept when its step is smaller than the step from the pass
            // just before it, since a smaller step means more labels fit.
            for (LabelLayout layout = LabelLayout.Second; layout < LabelLayout.Fifth; layout++)
            {
                double previousStep = Math.Abs(stepValue);
                ApplyLabelLayout(layout);
                LayoutLabels(scaleInfo, range, availableSpace, labelSize, hasLabels);
                if (Math.Abs(stepValue) < previousStep)
                {
                    bestLayout = layout;
                }
            }
            // Restores the styles and angle of the kept layout.
            ApplyLabelLayout(bestLayout);

            if (styles != oldStyles || labelAngleValue != oldAngle)
            {
                Repaint(repaintFlags);
            }
        }

        /// <summary>
        /// Counts how many labels fit along the axis, divides the range by that count to get the
        /// step, then aligns the step to the scale unit and the label scale and stores it negated.
        /// </summary>
        private void LayoutLabels(ScaleInfoBase scaleInfo, double range, int availableSpace, Size labelSize, bool hasLabels)
        {
            bool horizontal = IsHorizontal(scaleInfo);
            int fontSize = scaleInfo.LogicalToPhysical((int)Font.Size);

            // Two-level labels double the usable length and halve the spacing added to each label,
            // except on horizontal axes in a rotated view.
            if ((styles & AxisStyles.Show2Levels) != 0 && !(scaleInfo.m_rotatedView && horizontal))
            {
                availableSpace *= 2;
                fontSize /= 2;
            }

            // Each label gets a gap as wide as the font size, and its height is scaled by
            // heightFactor.
            labelSize.Width += fontSize;
            labelSize.Height = (int)(labelSize.Height * heightFactor);
            if (labelAngleValue != 0)
            {
                RotateSize(horizontal, ref labelSize, labelAngleValue);
            }

            int labelCount;
            // In a rotated view the origin and a point availableSpace along the axis are
            // projected, and labels are counted over the projected screen span rather than the raw
            // pixel count.
            if (scaleInfo.m_rotatedView)
            {
                Point3D point = default(Point3D);
                point.z = 0;
                point.y = 0;
                point.x = 0;
                Point origin = scaleInfo.m_engine3D.Project(ref point);
                if (horizontal)
                {
                    point.x = availableSpace;
                }
                else
                {
                    point.y = availableSpace;
                }
                Point end = scaleInfo.m_engine3D.Project(ref point);
                labelCount = Math.Abs(end.X - origin.X) / labelSize.Width;
                // The vertical span is also counted unless the axis is horizontal with rotated
                // text, and the larger count wins.
                if (!horizontal || (styles & AxisStyles.RotateText) == 0)
                {
                    int verticalCount = Math.Abs(end.Y - origin.Y) / labelSize.Height;
                    labelCount = Math.Max(verticalCount, labelCount);
                }
            }
            else
            {
                // For example, 400 pixels with labels 50 wide gives 8 labels.
                labelCount = availableSpace / (horizontal ? labelSize.Width : labelSize.Height);
            }

            // Max(labelCount, 1) avoids dividing by zero. With a range of 100 and 8 labels the
            // step is 12.5, raised to at least extent.
            double minorStep = Math.Abs(range / Math.Max(labelCount, 1));
            minorStep = Math.Max(minorStep, extent);
            double step = minorStep;

            // Rounding to a regular step applies only to numeric labels.
            if (!hasLabels && (styles & AxisStyles.RoundStep) != 0)
            {
                axisScale.RoundStep(range, ref step, ref minorStep);
            }

            // A zero step is stored as -1 for both the step and the minor step.
            if (step == 0.0)
            {
                minorStepValue = -1.0;
                stepValue = -1.0;
                return;
            }

            // The step becomes a whole multiple of the scale unit, rounded up by the helper. With
            // unit 5 and step 12.5, 2.5 becomes 3, giving 15.
            if (scaleUnitValue != 1.0)
            {
                step = GeometryHelper.CeilingWithTolerance(step / scaleUnitValue) * scaleUnitValue;
            }

            // Explicit labels force a whole multiple of labelValueScale and make the minor step
            // equal the step. With scale 1, a step of 12.5 becomes 13.
            if (hasLabels || labelValueScale != 1.0)
            {
                minorStep = step = GeometryHelper.CeilingWithTolerance(step / labelValueScale) * labelValueScale;
            }

            stepValue = -step;
            // A positive minor step set earlier is kept; only a missing one is filled in.
            if (minorStepValue <= 0.0)
            {
                minorStepValue = -minorStep;
            }
        }

        internal RepaintFlags AffectedMargins
        {
            get
            {
                return repaintFlags;
            }
        }

        /// <summary>
        /// Layouts not listed here, such as Fifth, leave the style and angle as they are.
        /// </summary>
        private void ApplyLabelLayout(LabelLayout layout)
        {
            switch (layout)
            {
                case LabelLayout.Second:
                    styles |= AxisStyles.Show2Levels;
                    labelAngleValue = 0;
                    return;
                case LabelLayout.First:
                    styles &= ~AxisStyles.Show2Levels;
                    labelAngleValue = 0;
                    return;
                case LabelLayout.Third:
                    styles &= ~AxisStyles.Show2Levels;
                    labelAngleValue = 45;
                    return;
                case LabelLayout.Fourth:
                    styles &= ~AxisStyles.Show2Levels;
                    labelAngleValue = 90;
                    return;
            }
        }

        private void NormalizeRanges()
        {
            PersistenceHelper.SortMinMax(ref minValue, ref dataMax);
            PersistenceHelper.SortMinMax(ref dataMinimum, ref dataMaximum);
        }

        /// <summary>
        /// Widens the tracked range to include value and returns true only if either bound moved;
        /// axes without AutoScale and hidden values are ignored.
        /// </summary>
        internal bool IncludeValue(double value)
        {
            bool changed = false;

            if ((styles & AxisStyles.AutoScale) == 0)
            {
                return false;
            }
            if (DataValues.IsHiddenValue(value))
            {
                return false;
            }

            // On inverted axes the pair is held swapped: dataMax tracks the smallest value and
            // minValue the largest. The pair is normalized first when it is not yet in that order
            // or minValue still holds double.MaxValue.
            if ((styles & AxisStyles.Inverted) != 0)
            {
                if (minValue < dataMax || minValue == double.MaxValue)
                {
                    NormalizeRanges();
                }
                if (value < dataMax)
                {
                    dataMax = value;
                    changed = true;
                }
                if (value > minValue)
                {
                    minValue = value;
                    changed = true;
                }
            }
            else
            {
                // For example, with bounds 2 and 8, a value of 10 moves dataMax to 10 and returns
                // true.
                if (value < minValue)
                {
                    minValue = value;
                    changed = true;
                }
                if (value > dataMax)
                {
                    dataMax = value;
                    changed = true;
                }
            }
            return changed;
        }

        internal ValueFormat GetValueFormat()
        {
            if (altValueFormat == null)
            {
                return valueFormat;
            }
            return altValueFormat;
        }

        /// <summary>
        /// Without linear the rounded bounds are returned as stored, which is log space on log
        /// axes. With linear they are converted back and put in ascending order, so base 10 bounds
        /// 0 and 3 give 1 and 1000.
        /// </summary>
        internal void GetScaleBounds(out double min, out double max, bool linear)
        {
            if (!linear)
            {
                min = roundedMinimum;
                max = roundedMaximum;
                return;
            }

            if (roundedMinimum < roundedMaximum)
            {
                min = ToLinearValue(roundedMinimum);
                max = ToLinearValue(roundedMaximum);
            }
            else
            {
                min = ToLinearValue(roundedMaximum);
                max = ToLinearValue(roundedMinimum);
            }
        }

        /// <summary>
        /// pixelScale is pixels per scale unit; a missing minimum or an empty range falls back to
        /// 1.0. For example, 500 pixels over 0 to 100 gives 5.
        /// </summary>
        private void SetScaleFactor(int pixels, bool excludeMargins)
        {
            if (excludeMargins)
            {
                pixels -= bottomPadding + endGap;
            }

            if (dataMinimum == double.MaxValue || roundedMaximum == roundedMinimum)
            {
                pixelScale = 1.0;
            }
            else
            {
                pixelScale = pixels / (roundedMaximum - roundedMinimum);
            }
        }

        /// <summary>
        /// With pixelScale 5, roundedMinimum 0 and padding 10, the value 20 gives 100.5, plus 10 is
        /// 110.5, truncated to 110 and then applied in the direction of the axis sign.
        /// </summary>
        protected internal virtual int ValueToPixel(ScaleInfoBase scaleInfo, double dValue)
        {
            double dPixCoord = (ToLogValue(dValue) - roundedMinimum) * pixelScale + 0.5;
            // Clamping to about plus or minus 2^30 keeps the int cast and the later additions of
            // padding and origin within int range.
            if (dPixCoord > 1073741823.0)
            {
                dPixCoord = 1073741823.0;
            }
            else if (dPixCoord < -1073741824.0)
            {
                dPixCoord = -1073741824.0;
            }
            dPixCoord += bottomPadding;

            if (isYAxis)
            {
                return scaleInfo.m_minYPix + scaleInfo.m_ySign * (int)dPixCoord;
            }
            return scaleInfo.m_minXPix + scaleInfo.m_xSign * (int)dPixCoord;
        }

        /// <summary>
        /// Undoes ValueToPixel on the log-scale coordinate and then converts the result back with
        /// ToLinearValue.
        /// </summary>
        protected internal virtual double PixelToValue(ScaleInfoBase scaleInfo, int xyPixel)
        {
            double dValue;
            if (isYAxis)
            {
                dValue = (xyPixel - scaleInfo.m_minYPix - scaleInfo.m_ySign * bottomPadding) / (pixelScale * scaleInfo.m_ySign) + roundedMinimum;
            }
            else
            {
                dValue = (xyPixel - scaleInfo.m_minXPix + scaleInfo.m_ySign * bottomPadding) / (pixelScale * scaleInfo.m_xSign) + roundedMinimum;
            }
            return ToLinearValue(dValue);
        }

        /// <summary>
        /// A log base of zero marks a linear axis, so values pass through unchanged.
        /// </summary>
        internal double ToLinearValue(double value)
        {
            if (logBaseValue == 0.0)
            {
                return value;
            }
            if (logBaseValue != Math.E)
            {
                return Math.Pow(logBaseValue, value);
            }
            return Math.Exp(value);
        }

        internal double ToLogValue(double value)
        {
            if (logBaseValue == 0.0)
            {
                return value;
            }
            // Values at or below zero have no logarithm and map to minus the number of decimals;
            // with 2 decimals this gives -2.
            if (value <= 0.0)
            {
                return -valueFormat.Decimals;
            }
            if (logBaseValue == 10.0)
            {
                return Math.Log10(value);
            }
            if (logBaseValue == Math.E)
            {
                return Math.Log(value);
            }
            return PersistenceHelper.Log(value, logBaseValue);
        }

        /// <summary>
        /// Far-side axes claim the top or right margin, and near-side axes the bottom or left
        /// margin. The same flag is copied to both value formats.
        /// </summary>
        internal void PropagateMarginFlags(ScaleInfoBase scaleInfo)
        {
            bool horizontal = IsHorizontal(scaleInfo);
            bool farSide = IsOnFarSide(scaleInfo);

            if (farSide)
            {
                repaintFlags = horizontal ? RepaintFlags.TopMargin : RepaintFlags.RightMargin;
            }
            else
            {
                repaintFlags = horizontal ? RepaintFlags.BottomMargin : RepaintFlags.LeftMargin;
            }

            valueFormat.AffectedMargins = repaintFlags;
            if (altValueFormat != null)
            {
                altValueFormat.AffectedMargins = repaintFlags;
            }
        }

        private void SetMargins(int padding, int gap)
        {
            bottomPadding = padding;
            endGap = gap;
        }

        /// <summary>
        /// The margin flags are refreshed first so the paintState test uses the axis's current
        /// side.
        /// </summary>
        internal void DrawAxis(ScaleInfoBase scaleInfo, IGraphicsEx gx, ref Rectangle rect, RepaintFlags paintState)
        {
            PropagateMarginFlags(scaleInfo);
            if ((repaintFlags & paintState) == 0)
            {
                return;
            }

            UpdateScaleRange(scaleInfo);
            // The measured axis size is merged into rect on the side named by repaintFlags.
            PersistenceHelper.Combine(ref rect, repaintFlags, MeasureSize(scaleInfo, gx));

            if (customGridLines != null)
            {
                customGridLines.Paint(scaleInfo, this, paintState, ref rect, gx);
            }
        }

        /// <summary>
        /// Asks for the label layout to be recalculated and repainted together with the axis's own
        /// margin.
        /// </summary>
        private void RequestMarginRepaint()
        {
            Repaint(repaintFlags | RepaintFlags.CalcLabels | RepaintFlags.PaintLabels);
        }

        internal int MeasureSize(ScaleInfoBase scaleInfo, IGraphicsEx gx)
        {
            // An axis without a valid range takes up no space.
            if (!HasValidRange())
            {
                return 0;
            }
            Rectangle[] marg = scaleInfo.GetMarginsArray();
            return BuildPaintInfo(scaleInfo, gx, scaleInfo.IsFlag(AttributesFlags.Show3D), marg).adjustedSize;
        }

        /// <summary>
        /// Key labels win when present and non-empty; otherwise labelCollection is used.
        /// IgnoreLabels or a missing collection yields the empty collection, so callers never get
        /// null.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public ILabelCollection GetLabels()
        {
            ILabelCollection labels = null;

            if ((styles & AxisStyles.IgnoreLabels) == 0)
            {
                labels = keyLabelCollection;
                bool hasLabels = keyLabelCollection != null && !keyLabelCollection.IsEmpty;
                if (!hasLabels)
                {
                    labels = labelCollection;
                }
            }

            if (labels == null)
            {
                labels = EmptyLabelCollection.GetInstance();
            }
            return labels;
        }

        /// <summary>
        /// Explicit labels are measured as text; without them a formatted value is measured. Two
        /// pixels of width and one of height are added as spacing.
        /// </summary>
        private ILabelCollection MeasureLabels(IGraphicsEx gx, bool alternate, out Size size)
        {
            ILabelCollection labels = GetLabels();
            Size ret;
            if (!labels.IsEmpty)
            {
                bool clipped;
                ret = labels.GetTextExtent(gx, Font, true, out clipped);
            }
            else
            {
                ret = MeasureLabelSize(gx, Font, alternate);
            }
            size = new Size(ret.Width + 2, ret.Height + 1);
            return labels;
        }

        private Size MeasureValueText(IGraphicsEx gx, Font font, double value, double fallbackValue, ValueFormat format)
        {
            // An invalid value falls back to fallbackValue; if that is also invalid the size is
            // empty.
            if (!IsValidValue(value))
            {
                value = fallbackValue;
            }
            if (!IsValidValue(value))
            {
                return new Size(0, 0);
            }

            // The value is scaled by labelValueScale and divided by the scale unit before
            // formatting; 50 with label scale 1 and unit 5 is formatted as 10.
            string text = format.FormatNumber(value * labelValueScale / scaleUnitValue);
            SizeF ret = gx.MeasureString(text, font);
            return ret.ToSize();
        }
    }
}
