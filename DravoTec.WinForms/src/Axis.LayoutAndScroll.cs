/*
 * Sizes axis labels, lays out where and how large an axis is painted, and keeps the axis range and
 * scroll state in step. BuildPaintInfo collects the paint geometry into an AxisPaintInfo:
 * position, wall and tick lengths, and label size, which is measured, clipped by ClipLabelWidth
 * and then turned by RotateSize. It ends by summing the thickness the axis takes up.
 * UpdateScaleRange sets dataMinimum and dataMaximum. RefreshScroll then derives pixelSize and
 * scrollOffset from them, and after that roundedMinimum and roundedMaximum. Because all of these
 * are shared fields, UpdateScroll must run before UpdateScrollPosition.
 */
using DravoTec.WinForms.Adornments;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using DravoTec.WinForms.Internal;
using DravoTec.WinForms.Internal.Highlight;

namespace DravoTec.WinForms
{
	#region Axis (main class)

	public abstract partial class Axis : AxisSectionBase, IPersistable, ILegendItemCollection, IScrollBarContainer, IUIObjPaint, IUIObjectTrack, IHighlightObject, IRequiresAmbient, IRequiresIndex, IDisposable
	{
        #region internal methods

        /// <summary>
        /// Calculates the maximum possible size of the axis labels.
        /// </summary>
		/// <param name="gx">The <see cref="IGraphicsEx"/> for calculations.</param>
		/// <param name="font">The <see cref="Font"/> used to paint the axis.</param>
		/// <param name="is3D">The value indicating whether to paint in 3D.</param>
		/// <returns>The <see cref="Size"/> of the labels of this axis.</returns>
		internal Size MeasureLabelSize(IGraphicsEx gx, Font font, bool is3D)
		{
			ValueFormat valFmt;

			// In 3D the format comes from GetValueFormat(); otherwise the stored valueFormat field
			// is used as is.
			if (is3D)
			{
				valFmt = this.GetValueFormat();
			}
			else
			{
				valFmt = valueFormat;
			}

            // Date/time formats are measured by the overload that takes the format; numeric
            // formats measure only the text at the two range ends.
            if (valFmt.IsDateTime)
            {
                return MeasureLabelSize(gx, font, valFmt);
            }

            Size szMin, szMax;
            szMax = MeasureValueText(gx, font, dataMaximum, dataMax, valFmt);
            szMin = MeasureValueText(gx, font, dataMinimum, minValue, valFmt);
            // Width and height are maximised separately, so 40x12 and 55x10 give 55x12.
            return new Size(Math.Max(szMin.Width, szMax.Width), Math.Max(szMin.Height, szMax.Height));
        }

        /// <summary>
        /// Places a text box relative to an anchor at the origin. Near leaves an offset of 0, Far
        /// shifts by the full size and Center by half. For a 40x12 text with Far horizontal and
        /// Center vertical alignment, X=-40 and Y=-12/2+1=-5.
        /// </summary>
        private static Rectangle AlignLabelRect(StringAlignment horzAlign, StringAlignment vertAlign, Size textSize)
        {
            Rectangle rect = new Rectangle(0, 0, textSize.Width, textSize.Height);
            switch (vertAlign)
            {
                case StringAlignment.Far:
                    rect.Y = -textSize.Height;
                    break;

                case StringAlignment.Center:
                    rect.Y = -textSize.Height / 2 + 1;
                    break;
            }

            switch (horzAlign)
            {
                case StringAlignment.Far:
                    rect.X = -textSize.Width;
                    break;

                case StringAlignment.Center:
                    rect.X = -textSize.Width / 2;
                    break;
            }
			return rect;
        }

        /// <summary>
        /// Converts val to a pixel length, doubled when asked, and puts it in the dimension along
        /// the axis, width when horizontal. The other dimension is kept from sRet, and the result
        /// is rotated by the label angle. A hidden axis returns sRet unchanged.
        /// </summary>
        private Size ComputeAxisSize(double val, bool visible, bool horz, bool doubled, Size sRet)
		{
			int mySize;
			Size size;

			if (!visible)
				return sRet;

			mySize = System.Math.Abs(this.DistanceToPixel(System.Math.Abs(val)));
			if (doubled)
				mySize *= 2;

			size = new Size();
			if (horz)
			{
				size.Width = mySize;
				size.Height = sRet.Height;
			}
			else
			{
				size.Height = mySize;
				size.Width = sRet.Width;
			}

			RotateSize(horz, ref size, labelAngleValue);
			return size;
		}

		/// <summary>
		/// Finds the box a label of the given size needs once rotated. Each new dimension goes into
		/// a local first, so both formulas read the original width and height. For a vertical axis
		/// at 30° with 40x10, the height is 20+8.66≈28, capped at 10/0.866≈11, and the width is
		/// 34.64+5≈39.
		/// </summary>
		private static void RotateSize(bool horz, ref Size sRet, int labelRotation)
		{
			if (labelRotation == 0)
				return;

			var radians = GeometryHelper.ToRadians(labelRotation);
			var sin = Math.Abs(Math.Sin(radians));
			var cos = Math.Abs(Math.Cos(radians));

			if (horz)
			{
				var width = (int)(sRet.Width * cos + sRet.Height * sin);
				// Sines below 1e-13, as at 180°, would make the cap divide by nearly zero, so the
				// cap is skipped there.
				if (sin > 1e-13)
				{
					var limit = (int)(sRet.Height / sin);
					if (limit < width)
						width = limit;
				}

				// In the horizontal case the cosine term of the height is halved.
				sRet.Height = (int)(sRet.Width * sin + sRet.Height * cos / 2);
				sRet.Width = width;
				return;
			}

            var height = (int)(sRet.Width * sin + sRet.Height * cos);
            if (cos > 1e-13)
            {
                var limit = (int)(sRet.Height / cos);
                if (limit < height)
                    height = limit;
            }

            sRet.Width = (int)(sRet.Width * cos + sRet.Height * sin);
            sRet.Height = height;
		}

        /// <summary>
        /// Returns the info object.
        /// </summary>
		/// <param name="info">The <see cref="ScaleInfoBase"/> scale information.</param>
		/// <param name="gx">The <see cref="IGraphicsEx"/> for painting.</param>
		/// <param name="is3D">The value indicating whether the painting is in 3D.</param>
		/// <param name="rectangles">The array of <see cref="Rectangle"/>s to use for painting.</param>
		/// <returns>The <see cref="AxisPaintInfo"/>.</returns>
        private AxisPaintInfo BuildPaintInfo(ScaleInfoBase info, IGraphicsEx gx, bool is3D, Rectangle[] rectangles)
        {
			int adjust;
			int wall;
			AxisPaintInfo ret;


			ret = new AxisPaintInfo();
			ret.gx = gx;
			ret.is3D = is3D;
			ret.axisPaintRet = AxisPaint.None;

			ret.bAxis2 = axisPosition == AxisPosition.Far;
			ret.bHorz = IsHorizontal(info);

			ret.scrollBarVisible = HasVisibleScrollBar(info);

			// The scroll bar is embedded in the wall only when it is visible, the view is 3D, the
			// ScrollBars style is on, the axis is on the near side and it is the first axis.
			ret.bEmbeddedScroll = ret.scrollBarVisible && is3D && info.IsStyle(ChartStyles.ScrollBars) && 
				ret.bAxis2 == false && IsFirstAxis();

            ret.nGap = info.LogicalToPhysical(1);
			ret.nSeparation = info.LogicalToPhysical(separation);

			// An embedded scroll bar takes no room from the plot rectangles; a separate one shifts
			// the axis line by 8.
			if (ret.bEmbeddedScroll)
			{
				adjust = 0;
			}
			else
			{
				adjust = ret.scrollBarVisible ? 8 : 0;
			}
			wall = info.LogicalToPhysical(info.m_wallWidth);


			// An embedded 3D scroll bar means no ticks and a wall of at least 8 logical units. 3D
			// without a wall uses 6-unit ticks and 3D with a wall uses none. 2D always uses 6-unit
			// ticks and no wall.
			if (is3D && ret.bEmbeddedScroll)
			{
				ret.nTick = 0;
				ret.nWall = info.LogicalToPhysical(Math.Max(info.m_wallWidth, 8));
			}
			else if (is3D)
			{
				ret.nWall = wall;
				if (ret.nWall == 0)
					ret.nTick = info.LogicalToPhysical(6);
				else
					ret.nTick = 0;
			}
			else
			{

				ret.nWall = 0;
				ret.nTick = info.LogicalToPhysical(6);
			}

			ret.rightAligned = false;

			// Rectangles 0 to 3 border the plot on the left, bottom, right and top sides. A
			// horizontal axis on the far side sits on the bottom of rectangle 1, on the near side
			// on the top of rectangle 3. A vertical axis sits on the left of rectangle 2 or the
			// right of rectangle 0. Far sides negate the tick so it points the other way.
			if (ret.bHorz)
			{
				if (ret.bAxis2)
				{
					ret.zAxis = info.m_zWall;
					ret.nTick = -ret.nTick;
					ret.nRectangleIndex = 1;
					ret.xyAxis = rectangles[ret.nRectangleIndex].Bottom - adjust;
				}
				else
				{
					// A near horizontal axis uses depth 0 or m_zMax when there is a floor,
					// depending on the sign of m_zSig, and m_zWall otherwise.
					ret.zAxis = info.HasFloor ? info.m_zSig > 0 ? 0 : info.m_zMax : info.m_zWall;
					ret.nRectangleIndex = 3;
					ret.xyAxis = rectangles[ret.nRectangleIndex].Top + adjust;
				}
			}
			else
			{
				if (ret.bAxis2)
				{
					ret.xyAxis = rectangles[2].Left + adjust;
					ret.nTick = -ret.nTick;
					ret.nRectangleIndex = 2;
				}
				else
				{
					ret.xyAxis = rectangles[0].Right - adjust;
					ret.nRectangleIndex = 0;
				}
				// Reads the raw position before bAxis2 is replaced below. Labels are right aligned
				// when the far position and a negative m_zSig disagree. IsOnFarSide then flips the
				// side for vertical axes when m_zSig is negative.
				ret.rightAligned = !(ret.bAxis2 == (info.m_zSig < 0));
				ret.bAxis2 = IsOnFarSide(info);

				ret.zAxis = ((info.m_x3DSig > 0) != ret.bAxis2) ? info.m_zMax : 0;

			}
			// The gap takes the tick's sign so both extend in the same direction.
			ret.nGap = ret.nTick < 0 ? -ret.nGap : ret.nGap;

            if (this.title != null)
                ret.sizeTitle = title.GetHeight(gx);
            else
                ret.sizeTitle = 0;

			ret.useTwoLevels = !((styles & AxisStyles.Show2Levels) == 0);
			// Clipping is on unless NotClipped is set, and only when the step is fixed or custom
			// steps exist.
			ret.clipped = (styles & AxisStyles.NotClipped) == 0 && (!IsAutoStep || customSteps != null);

			ret.iDir = ret.bAxis2 ? -1 : 1;

			// The label width is clipped before rotation, so the percentage limit applies to the
			// unrotated text.
			ret.pLabel = MeasureLabels(gx, false, out ret.szLabel);
			ClipLabelWidth(rectangles, ref ret);

			if (labelAngleValue != 0)
			{
				RotateSize(ret.bHorz, ref ret.szLabel, labelAngleValue);
			}

			ret.hasLabels = !ret.pLabel.IsEmpty;

			ret.labelPixels = ret.bHorz ? ret.szLabel.Height : ret.szLabel.Width;
			ret.lastLabelIndex = -1;
			ret.labelOffset = 0;

			ret.paintMin = dataMinimum < dataMaximum ? dataMinimum : dataMaximum;
			ret.yGap = ret.xGap =  0;
			ret.gridOffset = 0.0;
			ret.dataOffset = 0.0;

			// Total thickness: the label extent (0 with HideText, doubled with Show2Levels), plus
			// 8 for a separate scroll bar, separation, gap, tick and title. For example 12 doubled
			// is 24, plus 8, 2, 1 and 6 makes 41.
			ret.adjustedSize = ret.labelPixels;
			if ((styles & AxisStyles.HideText) != 0)
				ret.adjustedSize = 0;

			if ((styles & AxisStyles.Show2Levels)!= 0)
			{
				ret.adjustedSize *= 2;
			}
		    if (ret.bEmbeddedScroll == false && ret.scrollBarVisible)
            {
                ret.adjustedSize += 8;
            }
			ret.adjustedSize += ret.nSeparation + Math.Abs(ret.nGap) + Math.Abs(ret.nTick) + ret.sizeTitle;

			return ret;
		}

		/// <summary>
		/// A labelScalePercent of 100 means no limit. Otherwise labels may take that share of
		/// rectangles[4], which is its height for horizontal axes and its width for vertical ones.
		/// With a height of 200 and 25%, the limit is 200*25/100=50; the integer division
		/// truncates.
		/// </summary>
		private void ClipLabelWidth(Rectangle[] rectangles, ref AxisPaintInfo paintInfo)
		{
			if (labelScalePercent == 100)
			    return;

			var rect = rectangles[4];
            var size = paintInfo.bHorz ? rect.Height : rect.Width;
			var maxWidth = size * labelScalePercent / 100;

			if (paintInfo.szLabel.Width > maxWidth)
			{
				paintInfo.szLabel.Width = maxWidth;
				paintInfo.clipped = (styles & AxisStyles.NotClipped) == 0;
			}

            // An empty rectangle gives a limit of 0, so a repaint is requested through Ambient
            // when one exists.
            if (rect.IsEmpty && Ambient != null)
                Ambient.Repaint(repaintFlags);
		}

		/// <summary>
		/// Y axes, axes after the first and scales using X data take minValue..dataMax directly.
		/// The first non-Y axis otherwise spans one unit per point, centred on whole numbers. With
		/// AutoScale and 10 points that is 0.5..10.5, swapped when Inverted is set.
		/// </summary>
		internal void UpdateScaleRange(ScaleInfoBase info)
		{
			if (!IsPrimaryNonY() || info.m_bUseXData)
			{
				dataMinimum = minValue;
				dataMaximum = dataMax;
				return;
			}

			if (AutoScale)
				dataMinimum = 1;
			else
				dataMinimum = minValue;

			dataMinimum -= 0.5;
			dataMaximum = dataMinimum + info.m_pointCount;

			if ((styles & AxisStyles.Inverted) != 0)
				PersistenceHelper.Swap(ref dataMinimum, ref dataMaximum);
        }

        #region Functions
		/// <summary>
		/// MaxValue and MinValue act as markers for bounds never set; a hidden axis also has no
		/// valid range.
		/// </summary>
		private bool HasValidRange()
		{
            if ((styles & AxisStyles.Hide) != 0)
                return false;
            if (dataMinimum == Double.MaxValue)
                return false;
            return dataMaximum != Double.MinValue;
        }

		private bool IsRangeInverted()
		{
			if (dataMinimum == Double.MaxValue)
				return false;
			if (dataMinimum == Double.MinValue)
				return true;
			return dataMinimum > dataMaximum;
		}

        /// <summary>
        /// With m_bHorizontal set the roles swap, so the Y axis becomes the horizontal one.
        /// </summary>
        protected internal bool IsHorizontal(ScaleInfoBase scaleInfo)
		{
			if(scaleInfo.m_bHorizontal)
				return isYAxis;
			return !isYAxis;
		}

		private bool CanUseScaleData(bool aDir)
		{
            return !aDir && this.IsPrimaryNonY();
		}

		private bool IsPrimaryNonY()
		{
			return !isYAxis && this.IsFirstAxis();
		}

        private bool IsOnFarSide(ScaleInfoBase info)
		{
			bool ret = axisPosition == AxisPosition.Far;

			if (!this.IsHorizontal(info) && info.m_zSig < 0)
				ret = !ret;

			return ret;
		}

		protected internal bool IsY()
		{
			return isYAxis;
		}
        /// <summary>
        /// Returns whether the axis is first (like `0`) at this index. Used when axes are stacked.
        /// </summary>
        /// <returns>Returns whether the axis is first (like `0`) at this index.</returns>
		private bool IsFirstAxis()
		{
			return axisIndex == 0;
		}

		/// <summary>
		/// Returns the pane this object belongs to.
		/// </summary>
		internal virtual Pane GetPane()
		{
			return null;
		}

		/// <summary>
		/// Returns the index of the axis in the collection.
		/// </summary>
		internal int Index
		{
			get { return axisIndex; }
		}

        /// <summary>
        /// Only BreakZero axes qualify, and only when their scale bounds straddle zero.
        /// </summary>
        internal bool HasPositiveUpperBound()
        {
            double min, max;

            if ((styles & AxisStyles.BreakZero) == 0)
                return false;

            this.GetScaleBounds(out min, out max, true);

            if (!(min < 0))
                return false;

            return max > 0;
        }

        /// <summary>
        /// Gets the computed (rather than chosen) value for the axis step.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public double StepCore
        {
            get { return this.stepValue; }
        }

        /// <summary>
        /// Gets the the area where this axis was drawn in the associated gallery.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Rectangle DrawingArea
        {
            get { return this.bounds; }
        }

        /// <summary>
        /// A non-positive stepValue counts as automatic; CurrentStep gives its magnitude either
        /// way.
        /// </summary>
        internal bool IsAutoStep
        {
            get { return stepValue <= 0; }
        }

        internal double CurrentStep
        {
            get { return Math.Abs(this.stepValue); }
        }

        bool HasAutoZoom(ScaleInfoBase info)
		{
            return (this.zoomed || info.IsStyle(ChartStyles.AllowScroll)) &&
                   this.autoScrollSize != 0 &&
                   (info.m_dwTypeProp & GalleryProp.Axis) != 0;
        }
		#endregion

        internal bool Zoomed
        {
            get { return zoomed; }
        }

        internal bool CalculateScrollFromMinMax
        {
            get { return calculateScrollFromMinMaxFlag; }
        }

        /// <summary>
        /// Rounds pixelScale toward zero with tolerance: positive values are floored, negative ones
        /// are ceiled.
        /// </summary>
        internal void RoundStepValue()
        {
            if (pixelScale > 0)
            {
                pixelScale = GeometryHelper.FloorWithTolerance(pixelScale);
                return;
            }

            pixelScale = GeometryHelper.CeilingWithTolerance(pixelScale);
        }
        
		/// <summary>
		/// Finds how many steps the scroll range holds and where the view starts. A size at or
		/// below zero, left after the scroll bar's padding and end gap are removed, clears both. A
		/// zero step leaves them untouched.
		/// </summary>
		private void UpdateScroll(ScaleInfoBase info, int size, bool scrollBarVisible)
		{
			double step;
			int previousSize;

			if (scrollBarVisible)
				size -= this.bottomPadding + this.endGap;

			if (size <= 0)
			{
				scrollOffset = pixelSize = 0;
				return;
			}

			step = this.GetAbsoluteStep();
			if (step == 0)
				return;

			previousSize = pixelSize;

            if (calculateScrollFromMinMaxFlag == false)
            {
                pixelSize = CountVisibleLabels(info, size, step);
                scrollOffset = Math.Min(scrollOffset, pixelSize);
            }
            else
            {
                // Counts the whole steps between the data ends and the rounded ends, in ToLogValue
                // units. If ToLogValue leaves values unchanged, a minimum of 0, a rounded minimum
                // of 20 and a step of 5 give an offset of 4. A maximum of 100 and a rounded
                // maximum of 70 add 6, for a pixelSize of 10.
                scrollOffset = (int)GeometryHelper.FloorWithTolerance(Math.Abs((roundedMinimum - this.ToLogValue(dataMinimum)) / this.ToLogValue(step)));
                pixelSize = scrollOffset + (int)GeometryHelper.CeilingWithTolerance(Math.Abs(this.ToLogValue(dataMaximum) - roundedMaximum) / this.ToLogValue(step));
                // With a size of 408, (408-8)/|70-20| gives 8 pixels per unit.
                autoScrollSize = (size - 8) / Math.Abs(roundedMaximum - roundedMinimum);
            }

            // A repaint is needed only when scrolling switches on or off, that is, when pixelSize
            // crosses zero.
            if ((pixelSize != 0) != (previousSize != 0))
                this.Repaint(repaintFlags);
		}

		/// <summary>
		/// The inverse of UpdateScroll: it turns the step counts back into visible bounds. With a
		/// minimum of 0, a step of 5, an offset of 4, a pixelSize of 10 and a maximum of 100, it
		/// yields 20 and 100-30=70. The step is negated for inverted ranges so the bounds move
		/// along the axis direction.
		/// </summary>
		private void UpdateScrollPosition(ScaleInfoBase info)
		{
			double step = this.GetAbsoluteStep();

			if (dataMinimum > dataMaximum)
				step = -step;

			if (step == 0)
			{
				roundedMinimum = this.ToLogValue(dataMinimum);
				roundedMaximum = this.ToLogValue(dataMaximum);
				return;
			}

			roundedMinimum = this.ToLogValue(dataMinimum) + scrollOffset * this.ToLogValue(step);
			roundedMaximum = this.ToLogValue(dataMaximum) - (pixelSize - scrollOffset) * this.ToLogValue(step);

			// The first non-Y axis that isn't using X data also moves the scale's data by the
			// whole-number offset.
			if (this.CanUseScaleData(info.m_bUseXData))
				info.ScrollDataTo((int)(roundedMinimum - dataMinimum));
		}

		/// <summary>
		/// The minor step is preferred and the major step is the fallback, both as magnitudes.
		/// </summary>
		private double GetAbsoluteStep()
		{
			double step = Math.Abs(minorStepValue);
			if (step == 0)
				step = Math.Abs(stepValue);
			return step;
		}

		/// <summary>
		/// The order matters, because UpdateScrollPosition reads the pixelSize and scrollOffset
		/// that UpdateScroll has just set.
		/// </summary>
		internal void RefreshScroll(ScaleInfoBase info, int size, bool scrollBarVisible)
		{
			this.UpdateScroll(info, size, scrollBarVisible);
			this.UpdateScrollPosition(info);
		}

		/// <summary>
		/// Shows the full data range without applying ToLogValue.
		/// </summary>
		private void ResetScrollRange()
		{
			roundedMaximum = dataMaximum;
			roundedMinimum = dataMinimum;
		}

		#endregion
	}
	#endregion
}
