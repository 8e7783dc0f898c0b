/*
 * Paints one section of an axis: tick marks, grid lines, interlaced bands and labels between
 * paintMin and paintMax. When a distinct minor step exists, a minor pass runs first, then a major
 * pass that may draw labels. Each pass starts at zero when HasPositiveUpperBound returns true,
 * otherwise at paintMin, and walks upward. In the zero-start case, once past paintMax it restarts
 * at minus one step and walks downward until it falls below paintMin. Gaps, offsets and the last
 * drawn x/y positions are written into api for the caller, and sa carries grid attributes between
 * steps.
 */
using DravoTec.WinForms.Internal;
namespace DravoTec.WinForms
{
	using Internal;
	using System;
	using System.Drawing;

	public abstract partial class Axis
	{
		private void PaintAxisSection(PaintMarkBase pm, Rectangle[] rcs, RepaintFlags rf, AxisPaint ap, ref SectionAttributes sa, ref AxisPaintInfo api, double paintMin, double paintMax)
		{
			// pm is expected to be a MarkerPainter, since its fields are read straight after the
			// cast.
			MarkerPainter g = pm as MarkerPainter;
			IGraphicsEx gg = g.m_gx;
			ScaleInfoBase si = g.m_scaleInfo;
			bool b3D = g.IsFlag(AttributesFlags.Show3D);
			SmoothFlags sf = gg.Smooth;

			// bMath lets ticks and grid lines be drawn at the low edge of the rectangle: always
			// with no axes style, never in 2D unless repaint flags below force it, and in 3D only
			// for the Math style.
			bool bMath;
			if (g.m_axesStyle == AxesStyle.None)
				bMath = true;
			else if (!b3D)
				bMath = false;
			else
				bMath = g.m_axesStyle == AxesStyle.Math;

			int xPos = 0, yPos = 0;

			if (api.bHorz)
			{
				if (api.bAxis2)
				{
					if ((rf & RepaintFlags.Axis2) != 0)
						bMath = true;
				}
				else if ((rf & RepaintFlags.Axis1) != 0)
					bMath = true;

				yPos = api.xyAxis;
				api.yGap = api.nGap;
				// In 3D, the first axis of a group that is off the z wall is offset by the wall
				// thickness instead of the tick length; the vertical case applies it with the sign
				// of m_x3DSig.
				if (b3D && api.zAxis != si.m_zWall && api.bFirstInGroup && api.nWall != 0)
					api.yGap += api.nWall;
				else
					api.yGap += api.nTick;
			}
			else
			{
				if (api.bAxis2)
				{
					if ((rf & RepaintFlags.Axis2_3) != 0)
						bMath = true;
				}
				else if ((rf & RepaintFlags.Axis1_3) != 0)
					bMath = true;

				xPos = api.xyAxis;
				api.xGap = api.nGap;
				if (b3D && api.zAxis != si.m_zWall && api.bFirstInGroup && api.nWall != 0)
					api.xGap -= si.m_x3DSig * api.nWall;
				else
					api.xGap += api.nTick;
			}

			// bExtremities allows drawing at the high edge; NoBorder turns off both edge
			// allowances, and grid lines further down.
			bool bExtremities = bMath || g.m_axesStyle == AxesStyle.Math;
			if ((ap & AxisPaint.NoBorder) != 0)
			{
				bMath = false;
				bExtremities = false;
			}

			bool bRealTime = CanUseScaleData(si.m_bUseXData);
			double gridOffset = 0.0;
			// Real-time data moves the grid half a unit, and paintMax shrinks by the same 0.5 so
			// the last line stays inside.
			if (bRealTime)
			{
				gridOffset = 0.5;
				paintMax -= gridOffset;
			}

			bool bIsMajor = minorStepValue == stepValue || minorStepValue == 0;
			bool bMore = true;
			while (bMore)
			{
				bool bLabels;
				int nFirst;
				double dStep;
				GridLine glPoint;
				if (bIsMajor)
				{
					bLabels = (styles & AxisStyles.HideText) == 0 && (ap & AxisPaint.Labels) != 0;
					nFirst = firstLabelIndex;
					dStep = stepValue;
					glPoint = Grids.Major;
					bMore = false;
				}
				else
				{
					bLabels = false;
					nFirst = 0;
					dStep = minorStepValue;
					glPoint = Grids.Minor;
				}

				sa.ReadGridInfo(g, glPoint, api.highlightGridState);
				sa.major = bIsMajor;
				if (g.m_bDetecting)
					sa.showGrid = false;
				// The grid belongs to one layer: the back pass unless GridFront is set, the front
				// pass only when it is.
				if (api.back)
				{
					if ((styles & AxisStyles.GridFront) != 0)
						sa.showGrid = false;
				}
				else if ((styles & AxisStyles.GridFront) == 0)
					sa.showGrid = false;

				api.lastLabelIndex = -1;
				api.labelOffset = 0;
				if ((ap & AxisPaint.NoBorder) != 0)
					sa.showGrid = false;

				int dataOffset = 0;
				double dataOffset2 = 0.0;
				if (bRealTime)
				{
					dataOffset2 = gridOffset;
					dataOffset = si.m_data.RealTimeDataOffset;
					api.labelOffset = si.m_data.RealTimeLabelOffset;
				}

				bool bNormal = HasPositiveUpperBound();
				double dValue = bNormal ? 0.0 : paintMin + gridOffset;
				bool bCentered = bIsMajor && (styles & AxisStyles.Centered) != 0;
				double dFrom = ToLogValue(bNormal ? 0.0 : api.paintMin + gridOffset);
				// AdjustStep may alter both the step and bCentered; a negative result is clamped
				// to zero.
				dStep = Math.Max(axisScale.AdjustStep(ToLogValue(dValue), dFrom, dStep, ref bCentered), 0.0);
				bool bShowEnds = (styles & AxisStyles.ShowEnds) != 0 || bCentered;

				int nTickLen = api.nTick;
				if (!bIsMajor)
					nTickLen /= 2;

				api.gridOffset = 0.0;
				if (bCentered)
				{
					if (bRealTime)
						api.gridOffset = gridOffset;
					if ((styles & AxisStyles.LongTick) != 0 && bIsMajor && !g.m_rotatedView)
					{
						if (api.nTick < 0)
							nTickLen -= api.labelPixels;
						else
							nTickLen += api.labelPixels;
					}
				}

				// On a linear scale with a first label index, the first step spans nFirst units,
				// scaled by a positive minor step: nFirst 3 and minor step 2 give 6, or 5 in real
				// time.
				if (logBaseValue == 0 && nFirst != 0)
				{
					double dLabelStep = nFirst;
					if (minorStepValue > 0)
						dLabelStep *= minorStepValue;
					dStep = bRealTime ? dLabelStep - 1 : dLabelStep;
				}

				api.dataOffset = 0.0;
				// Aligns the first step with the data offset: with step 10 and offset 23, off is 3
				// and dStep grows by 7.
				if (bRealTime && dataOffset != 0)
				{
					double per = Math.Abs(stepValue);
					api.dataOffset = dataOffset - api.labelOffset - GeometryHelper.FloorWithTolerance((dataOffset - api.labelOffset) / per) * per;
					int off = (int)(dataOffset - GeometryHelper.FloorWithTolerance(dataOffset / per) * per);
					if (off != 0)
						dStep += per - off;
				}

				dValue += dStep;
				int index = (int)(paintMin + gridOffset);
				if (sections != null)
					sections.BeginScan(false);

				int pixel = 0;
				int firstPixel = bCentered ? ValueToPixel(paintMin) : 0;
				int lastPixel = firstPixel;
				bool bMinReached = false, bMaxReached = false;
				int direction = 1;
				bool bFirst = true;

				while (true)
				{
					// The tolerance is a thousandth of the step, signed by direction, so rounding
					// does not drop a tick at an end.
					double tolerance = direction * (dStep / 1000.0);
					bool bForce = false;
					if (dValue > paintMax + tolerance)
					{
						// ShowEnds clamps one final partial step to paintMax; otherwise a
						// zero-start scan turns around to walk downward from -dStep with index 1,
						// rescanning sections in reverse.
						if (bShowEnds && !bMaxReached && dValue != paintMax + dStep)
						{
							dStep = paintMax - (dValue - dStep);
							bMaxReached = true;
							dValue = paintMax;
							lastPixel = pixel;
							bForce = true;
						}
						else
						{
							if (!bNormal)
								break;
							dValue = -dStep;
							dStep = -dStep;
							direction = -1;
							index = 1;
							if (sections != null)
							{
								sections.ReleaseAttributes(ref sa);
								sections.BeginScan(true);
							}
							continue;
						}
					}
					// Below paintMin the scan ends, unless ShowEnds clamps a single step to
					// paintMin first.
					if (dValue < paintMin - tolerance)
					{
						if (!bShowEnds || bMinReached || dValue == paintMin + dStep)
							break;
						dValue = paintMin;
						bMinReached = true;
						lastPixel = pixel;
						bForce = true;
					}

					double labelShift = api.dataOffset;
					double labelValue = dValue + api.labelOffset + api.dataOffset;
					bool bIsLabel, bShowLabel;
					double dNext = direction * Math.Max(axisScale.GetNextStep(dValue, paintMax, out bIsLabel, out bShowLabel, ref labelValue), 0.0);
					labelValue = labelValue * labelValueScale / scaleUnitValue;
					if (sections != null)
						api.axisSection = sections.GetNextSection(g, this, bIsMajor, labelValue, ref sa);

					bool bTick = sa.tickMark != TickMark.None;
					bool bInterlace = bIsMajor && sa.interlaced && api.back && !g.m_bDetecting;
					// Bands fill every other index, with parity matched to dataOffset; the range
					// is passed low-to-high for either direction.
					if (bInterlace && (index & 1) != (dataOffset & 1))
					{
						Brush brush = new SolidBrush(sa.colorInterlaced);
						if (direction >= 0)
							g.FillAxisRange(brush, sa.colorInterlaced, dValue + api.gridOffset, dValue + api.gridOffset + dNext, this);
						else
							g.FillAxisRange(brush, sa.colorInterlaced, dValue + dNext + api.gridOffset, dValue + api.gridOffset, this);
						brush.Dispose();
					}

					// CurrentObject is cleared while ticks and grid are drawn and restored before
					// labels.
					object prevObject = gg.CurrentObject;
					gg.CurrentObject = null;
					pixel = ValueToPixel(si, dValue + api.gridOffset);
					// Dashed grid lines are drawn without smoothing; the saved mode is restored
					// afterwards.
					if (sa.dashLine)
						gg.Smooth = SmoothFlags.None;

					if (api.bHorz)
					{
						xPos = pixel;
						if ((bTick || sa.showGrid)
							&& (bExtremities || xPos < rcs[api.nRectangleIndex].Right - 1)
							&& (bMath || xPos > rcs[api.nRectangleIndex].Left + 1))
							DrawOppositeTickGrid(g, ref api, xPos, ref sa, nTickLen);
					}
					else
					{
						yPos = pixel;
						if ((bTick || sa.showGrid)
							&& (bExtremities || yPos > rcs[api.nRectangleIndex].Top + endGap + 1)
							&& (bMath || yPos < rcs[api.nRectangleIndex].Bottom - bottomPadding - 1))
							DrawTickGrid(g, ref api, yPos, ref sa, nTickLen);
					}

					if (sa.dashLine)
						gg.Smooth = sf;

					if (bCentered)
					{
						// Centered labels move back half a step so they sit between ticks; the
						// first one is forced, or hidden if the step is zero.
						labelShift -= dStep / 2.0 - dataOffset2;
						if (bFirst)
						{
							if (bRealTime)
								labelShift -= gridOffset;
							else if (dStep != 0)
								bForce = true;
							else
								bShowLabel = false;
						}
					}
					gg.CurrentObject = prevObject;

					if (bLabels && bShowLabel && (labelShift == 0 || dValue + labelShift <= paintMax || dValue + labelShift >= paintMin))
					{
						if (api.clipped && customSteps != null)
						{
							Size szLabel = ComputeAxisSize(dStep, api.clipped, api.bHorz, api.useTwoLevels, api.szLabel);
							api.rcLabel = AlignLabelRect(api.alignment, api.lineAlignment, szLabel);
						}
						PaintLabelText(g, ref api, xPos, yPos, ref sa, dValue, index, pixel, ref lastPixel, ref firstPixel, bForce, labelShift, labelValue, bIsLabel);
						// In detection mode the first hit ends the scan and sets Detected.
						if (g.m_bDetecting && g.DetectCheck())
						{
							api.axisPaintRet |= AxisPaint.Detected;
							break;
						}
					}

					index++;
					dStep = dNext;
					dValue += dStep;
					bFirst = false;
				}

				if (sections != null)
					sections.ReleaseAttributes(ref sa);
				// The grid pen read for this pass is disposed before the next pass reads its own.
				if (sa.penGrid != null)
					sa.penGrid.Dispose();
				bIsMajor = true;
			}

			// The last tick position is handed back through api.
			api.xAct = xPos;
			api.yAct = yPos;
		}
	}
}
