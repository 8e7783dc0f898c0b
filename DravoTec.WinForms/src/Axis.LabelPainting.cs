/*
 * Paints an axis's labels in a WinForms chart. It draws one highlighted value as a boxed label
 * with its tick and grid line, and places each tick label with overlap suppression, two-row
 * staggering and 3D projection. It also carves the label strip out of a shared layout rectangle,
 * resolves highlight state and dims colors, works out label rotation and alignment, and draws the
 * axis line. Most state travels through the ref AxisPaintInfo: GetLabelAngle writes alignment and
 * lineAlignment and may clear useTwoLevels, which PaintLabelText reads, and PaintLabelText updates
 * lastLabelIndex.
 */
namespace DravoTec.WinForms
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;

	using DravoTec.WinForms;
	using DravoTec.WinForms.Internal;

	using DravoTec.WinForms.Adornments;
	using DravoTec.WinForms.Internal.Highlight;

	public abstract partial class Axis : AxisSectionBase, IPersistable, ILegendItemCollection,
		IScrollBarContainer, IUIObjPaint, IUIObjectTrack,
		IRequiresAmbient, IRequiresIndex, IHighlightObject, IDisposable
	{
		/// <summary>
		/// Draws nothing unless the painter's highlight mode has the On bit, the resolver reports
		/// the axis as Highlighted, and the AxisValue is highlightable. The tick and grid line are
		/// drawn first; on the back pass it only sets flags and returns, so the boxed label is
		/// drawn only on a non-back pass.
		/// </summary>
		private void PaintLabel(MarkerPainter painter, ref AxisPaintInfo info, ref SectionAttributes attributes, int x, int y)
		{
			if ((painter.m_modeHighlight & HighlightModes.On) == 0)
				return;

			IGraphicsEx gx = painter.m_gx;
			AxisValue highlightElement = new AxisValue(this);
			IHighlightResolver resolver = painter.m_highlightManager.Resolver;
			bool isHighlightable = false;
			// CanHighlight is asked only when the axis state is Highlighted; otherwise
			// isHighlightable stays false and the method returns.
			if (resolver.GetState(HighlightType.Axis, highlightElement) == HighlightState.Highlighted)
			{
				isHighlightable = resolver.CanHighlight(HighlightType.AxisValue, highlightElement) != Highlightable.No;
			}
			if (!isHighlightable)
				return;

			attributes.ReadLineInfo(painter, Grids.Major, Grids.Major.TickMark, true, HighlightState.Always);
			double elementValue = highlightElement.Value;
			int pixel = ValueToPixel(elementValue + info.gridOffset);
			SmoothFlags smoothFlags = gx.Smooth;

			// Smoothing is switched off while a dashed line is drawn and restored afterwards from
			// the saved flags.
			if (attributes.dashLine)
			{
				gx.Smooth = SmoothFlags.None;
			}

			// The value's pixel replaces x on a horizontal axis and y on a vertical one, and the
			// matching tick and grid routine draws the line there.
			if (info.bHorz)
			{
				x = pixel;
				DrawOppositeTickGrid(painter, ref info, x, ref attributes, info.nTick);
			}
			else
			{
				y = pixel;
				DrawTickGrid(painter, ref info, y, ref attributes, info.nTick);
			}

			if (attributes.dashLine)
			{
				gx.Smooth = smoothFlags;
			}

			if (info.back)
			{
				info.axisPaintRet |= AxisPaint.Grid | AxisPaint.After;
				return;
			}

			double labelValue = elementValue + info.labelOffset + info.dataOffset;
			string label = axisScale.FormatLabel(labelValue, GetValueFormat());
			Size measure = info.gx.MeasureString(label, Font).ToSize();

			// The box sits 6 pixels off the line. On a horizontal secondary axis with a 40x12
			// label, x=100 and y=50, it becomes x=54 and y=56, left of and below the point; the
			// primary axis puts it right of and above the point.
			if (info.bHorz)
			{
				if (info.bAxis2)
				{
					x -= measure.Width + 6;
					y += 6;
				}
				else
				{
					x += 6;
					y -= measure.Height + 6;
				}
			}
			else
			{
				if (info.bAxis2)
					x -= measure.Width + 6;
				else
					x += 6;
				y += 4;
			}

			Rectangle rectangle = new Rectangle(new Point(x, y), measure);
			// Inflating by 2,1 adds padding for the fill and border, and deflating afterwards
			// returns the text origin to the measured corner.
			rectangle.Inflate(2, 1);
			info.gx.FillRectangle(SystemBrushes.Info, rectangle);
			info.gx.DrawRectangle(Pens.Black, rectangle);
			rectangle.Inflate(-2, -1);
			info.gx.DrawString(label, Font, Brushes.Black, rectangle.X, rectangle.Y, StringFormat.GenericDefault);
		}

		private void PaintLabelText(MarkerPainter painter, ref AxisPaintInfo info, int x, int y, ref SectionAttributes attributes, double value, int index, int position, ref int lastPosition, ref int lastSecondPosition, bool checkOverlap, double offset, double labelValue, bool checkUnclipped)
		{
			Point point;

			// x or y is recomputed only when the label offset differs from the grid offset;
			// otherwise the incoming coordinates already sit on the grid position.
			if (offset != info.gridOffset)
			{
				int pixel = ValueToPixel(value + offset);
				if (info.bHorz)
					x = pixel;
				else
					y = pixel;
			}

			x -= info.xGap;
			y += info.yGap;

			if (info.is3D)
			{
				Point3D p = new Point3D();
				p.x = x;
				p.y = y;
				p.z = info.zAxis;
				ScaleInfoBase scaleInfo = painter.m_scaleInfo;
				// A label lying on the wall plane is moved nWall units further along the m_zSig
				// direction before projection.
				if (info.zAxis == scaleInfo.m_zWall)
				{
					p.z = p.z + scaleInfo.m_zSig * info.nWall;
				}
				point = painter.m_engine3D.Project(ref p);
			}
			else
			{
				point = new Point(x, y);
			}

			// With two levels, indexes whose parity matches labelOffset move to a second row
			// shifted by one label size in the iDir direction. For example, with labelOffset 0,
			// index 2 is staggered and index 1 is not.
			bool secondLevel = info.useTwoLevels && (index & 1) == (info.labelOffset & 1);
			if (secondLevel)
			{
				if (info.bHorz)
					point.Y += info.iDir * info.szLabel.Height;
				else
					point.X -= info.iDir * info.szLabel.Width;
			}

			if (info.rightAligned && info.alignment == StringAlignment.Far)
			{
				point.X += info.szLabel.Width;
			}

			string label = string.Empty;
			// Maps the value to a slot in pLabel. With value 7, paintMin 1, dataOffset 0 and
			// labelValueScale 2, the quotient is 3.0; adding 0.1 lifts a quotient like 2.999 to
			// 3.099 so it floors to 3.
			int labelIndex = (int)GeometryHelper.FloorWithTolerance((value - info.paintMin + info.dataOffset) / labelValueScale + 0.1);

			if (info.hasLabels)
			{
				// A slot equal to the previous one yields an empty string, so consecutive ticks in
				// the same slot draw its text once.
				if (labelIndex != info.lastLabelIndex)
				{
					label = info.pLabel[labelIndex];
					info.lastLabelIndex = labelIndex;
				}
			}
			else
			{
				label = axisScale.FormatLabel(labelValue, valueFormat);
				// The label's extent along the axis, rotated first if needed, must fit in the gap
				// since the last drawn label on the same row. With position 120 and last 100, the
				// space is 20, so a 30-pixel label is blanked and last stays at 100.
				if (checkOverlap || (!info.clipped && checkUnclipped))
				{
					int space = Math.Abs(position - (secondLevel ? lastSecondPosition : lastPosition));
					Size measure = info.gx.MeasureString(label, attributes.font).ToSize();
					if (labelAngleValue != 0)
					{
						RotateSize(info.bHorz, ref measure, labelAngleValue);
					}

					if ((info.bHorz ? measure.Width : measure.Height) > space)
						label = string.Empty;
					else if (secondLevel)
						lastSecondPosition = position;
					else
						lastPosition = position;
				}
			}

			Rectangle labelBounds = new Rectangle(info.rcLabel.Left + point.X, info.rcLabel.Top + point.Y, info.rcLabel.Width, info.rcLabel.Height);

			// In detecting mode the label rectangle is filled solid black and no text is drawn.
			if (painter.m_bDetecting)
			{
				info.gx.FillRectangle(Brushes.Black, labelBounds);
				return;
			}

			// The painter's event may replace the label text before drawing.
			label = painter.GetAxisLabelFromEvent(this, label);

			if (!info.clipped)
			{
				attributes.TextDrawing.DrawString(info.gx, attributes.font, label, point);
				return;
			}

			// When wrapping is allowed, the clip height becomes adjustedSize.
			if ((attributes.TextDrawing.FormatFlags & StringFormatFlags.NoWrap) == 0)
			{
				labelBounds.Height = info.adjustedSize;
			}
			attributes.TextDrawing.DrawString(info.gx, attributes.font, label, ref labelBounds);
		}

		/// <summary>
		/// Cuts the label strip from the rectangle at nRectangleIndex into this.bounds and shrinks
		/// that entry. Rectangle is a struct, so the write at the end is required. For example, a
		/// primary horizontal axis with rect Y=0, Height=300 and adjustedSize 40 gets bounds 0..40,
		/// leaving Y=40 and Height=260.
		/// </summary>
		private void SetLabelBounds(Rectangle[] rectangles, ref AxisPaintInfo info)
		{
			Rectangle rectangle = rectangles[info.nRectangleIndex];

			if (info.bHorz)
			{
				int height = Math.Min(info.adjustedSize, rectangle.Height);
				if (info.bAxis2)
				{
					this.bounds = new Rectangle(rectangle.Left, rectangle.Bottom - height, rectangle.Width, height);
				}
				else
				{
					this.bounds = new Rectangle(rectangle.Left, rectangle.Top, rectangle.Width, height);
					rectangle.Y += height;
				}
				rectangle.Height -= height;
				this.bounds.X += this.bottomPadding;
				this.bounds.Width -= this.bottomPadding + this.endGap;
			}
			else
			{
				// On a vertical axis the secondary side takes the left strip and the primary side
				// takes the right strip.
				int width = Math.Min(info.adjustedSize, rectangle.Width);
				if (info.bAxis2)
				{
					this.bounds = new Rectangle(rectangle.Left, rectangle.Top, width, rectangle.Height);
					rectangle.X += width;
				}
				else
				{
					this.bounds = new Rectangle(rectangle.Right - width, rectangle.Top, width, rectangle.Height);
				}
				rectangle.Width -= width;
				this.bounds.Y += this.endGap;
				this.bounds.Height -= this.bottomPadding + this.endGap;
			}

			rectangles[info.nRectangleIndex] = rectangle;
		}

		/// <summary>
		/// Never mode returns without consulting the resolver. A Dimmed result replaces both ref
		/// colors with dimmed versions.
		/// </summary>
		private HighlightState ResolveHighlightState(MarkerPainter painter, ref Color color, ref Color textColor)
		{
			if (painter.m_modeHighlight == HighlightModes.Never)
			{
				return HighlightState.Never;
			}

			AxisValue highlightable = new AxisValue(this);
			IHighlightResolver resolver = painter.m_highlightManager.Resolver;
			if (resolver.CanHighlight(HighlightType.Axis, highlightable) == Highlightable.No)
			{
				return HighlightState.Normal;
			}

			highlightable.Axis = this;
			HighlightState result = resolver.GetState(HighlightType.Axis, highlightable);
			if (result == HighlightState.Dimmed)
			{
				textColor = painter.DimmedColor(textColor);
				color = painter.DimmedColor(color);
			}
			return result;
		}

		/// <summary>
		/// Returns the label angle in tenths of a degree, so 45 becomes 450. It sets info
		/// alignments as a side effect, and textStyles is SingleLine only for non-centered
		/// horizontal labels.
		/// </summary>
		private int GetLabelAngle(MarkerPainter painter, Rectangle[] rectangles, ref AxisPaintInfo info, out DrawTextStyles textStyles)
		{
			int angle = this.labelAngleValue * 10;
			bool centered = info.bHorz;

			// For a rotated view with RotateText on a horizontal axis, it adds the screen angle of
			// the segment from the center of rectangles[5] to its right edge midpoint. The
			// segment's direction is reversed when AngleY lies strictly between 90 and 270.
			if (painter.m_rotatedView && info.bHorz && ((styles & AxisStyles.RotateText) != AxisStyles.None))
			{
				Point3D pt = new Point3D();
				int cx = (rectangles[5].Right + rectangles[5].Left) / 2;
				int cy = (rectangles[5].Bottom + rectangles[5].Top) / 2;

				pt.x = cx;
				pt.y = cy;
				pt.z = 0;
				painter.m_engine3D.Transform(ref pt);

				Point3D pt2 = new Point3D();
				pt2.x = rectangles[5].Right;
				pt2.y = cy;
				pt2.z = 0;
				painter.m_engine3D.Transform(ref pt2);

				if (painter.m_engine3D.AngleY < 270 && painter.m_engine3D.AngleY > 90)
				{
					angle += (int)(GeometryHelper.ToDegrees(Math.Atan2(pt2.y - (double)pt.y, pt.x - (double)pt2.x)) * 10);
				}
				else
				{
					angle += (int)(GeometryHelper.ToDegrees(Math.Atan2(pt.y - (double)pt2.y, pt2.x - (double)pt.x)) * 10);
				}
			}
			else if (painter.m_rotatedView)
			{
				centered = false;
				info.useTwoLevels &= !info.bHorz;
			}

			StringAlignment nearAlignment = StringAlignment.Near;
			StringAlignment farAlignment = StringAlignment.Far;
			StringAlignment lineNear = StringAlignment.Near;
			StringAlignment lineFar = StringAlignment.Far;
			StringAlignment sideLineAlignment = StringAlignment.Center;

			// A non-zero angle centers the line alignment. Vertical angles on a vertical axis
			// center the text and pick a side from bAxis2 compared with upward; downward angles on
			// a horizontal axis swap near and far.
			if (this.labelAngleValue != 0 && !painter.m_bDetecting)
			{
				bool upward = this.labelAngleValue <= 180;
				bool vertical = this.labelAngleValue == 90 || this.labelAngleValue == 270;
				centered = false;
				lineNear = StringAlignment.Center;
				lineFar = StringAlignment.Center;

				if (vertical && !info.bHorz)
				{
					nearAlignment = StringAlignment.Center;
					farAlignment = StringAlignment.Center;
					sideLineAlignment = (info.bAxis2 == upward) ? StringAlignment.Near : StringAlignment.Far;
				}
				else if (!upward && info.bHorz)
				{
					farAlignment = StringAlignment.Near;
					nearAlignment = StringAlignment.Far;
				}
			}

			textStyles = DrawTextStyles.None;

			if (info.bHorz)
			{
				info.lineAlignment = info.bAxis2 ? lineFar : lineNear;
				if (centered)
				{
					info.alignment = StringAlignment.Center;
					return angle;
				}

				// The z and x 3D signs agreeing, inverted when there is no floor, decides whether
				// the secondary axis gets far or near alignment.
				bool sameDirection = painter.m_scaleInfo.m_zSig == painter.m_scaleInfo.m_x3DSig;
				if (!painter.m_scaleInfo.HasFloor)
				{
					sameDirection = !sameDirection;
				}

				info.alignment = (info.bAxis2 == sameDirection) ? farAlignment : nearAlignment;
				textStyles |= DrawTextStyles.SingleLine;
				return angle;
			}

			info.lineAlignment = sideLineAlignment;
			if (this.labelAngleValue == 0)
			{
				info.alignment = ((styles & AxisStyles.LeftAligned) != AxisStyles.None) ? nearAlignment : farAlignment;
			}
			else
			{
				info.alignment = info.bAxis2 ? nearAlignment : farAlignment;
			}
			return angle;
		}

		private void DrawAxisLine(MarkerPainter painter, Rectangle[] rectangles, ref AxisPaintInfo info)
		{
			// The pen is created per call and disposed in finally. The line runs between the
			// padded ends of the layout rectangle, one iDir step off xyAxis, at depth zAxis.
			Pen pen = painter.CreatePen(axisLine, ElementColor.GridLineColor);
			try
			{
				if (info.bHorz)
				{
					painter.m_engine3D.DrawLine(painter.m_gx, pen, rectangles[info.nRectangleIndex].Left + bottomPadding, info.xyAxis - info.iDir, info.zAxis, rectangles[info.nRectangleIndex].Right - endGap - 1, info.xyAxis - info.iDir, info.zAxis);
				}
				else
				{
					painter.m_engine3D.DrawLine(painter.m_gx, pen, info.xyAxis + info.iDir, rectangles[info.nRectangleIndex].Top + endGap + 1, info.zAxis, info.xyAxis + info.iDir, rectangles[info.nRectangleIndex].Bottom - bottomPadding, info.zAxis);
				}
			}
			finally
			{
				if (pen != null)
				{
					pen.Dispose();
				}
			}
		}
	}
}
