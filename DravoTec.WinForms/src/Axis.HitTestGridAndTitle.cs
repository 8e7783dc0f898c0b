/*
 * Part of the Axis class covering the Min setter, section backgrounds, hit testing, title
 * placement and the tick and grid drawing helpers. HitTest runs PaintAxis in detection mode and
 * reads the returned AxisPaint flags: Detected yields the axis or a section with a snapped hit
 * value, After yields the title, and Before yields the axis and marks hasCachedLayout. The tick
 * helpers either draw flat lines on painter.m_gx or hand off to the 3D engine when Show3D is set.
 * GetTitleBounds lays out the band that PaintTitle either paints or fills for detection.
 */
namespace DravoTec.WinForms
{
	using DravoTec.WinForms.Internal;
	using DravoTec.WinForms.Internal.Highlight;
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.Windows.Forms;
	
	public abstract partial class Axis : AxisSectionBase, IPersistable, ILegendItemCollection, IScrollBarContainer, IUIObjPaint, IUIObjectTrack, IHighlightObject, IRequiresAmbient, IRequiresIndex, IDisposable
	{
		[EldevexDescription("Axis.Min")]
		[RefreshProperties(RefreshProperties.All)]
		[TypeConverter(typeof(MinMaxConverter))]
		[NotifyParentProperty(true)]
		public double Min
		{
			get
			{
				return minValue;
			}
			set
			{
				// Plus or minus double.MaxValue acts as an "unset" sentinel, so the axis falls
				// back to auto-scaling; any other value fixes the minimum and turns AutoScale off.
				if (!IsValidValue(value))
				{
					minValue = double.MaxValue;
					styles |= AxisStyles.AutoScale;
				}
				else 
				{
					minValue = value;
					styles &= ~AxisStyles.AutoScale;
				}
				// The DataMinMax repaint happens only in design mode; the margin repaint below
				// runs on every set.
				if (Ambient != null && Ambient.DesignMode)
					Repaint(RepaintFlags.DataMinMax);
				RequestMarginRepaint();
			}
		}

		internal void PaintSections(MarkerPainter painter)
		{
			// Section backgrounds are skipped during detection passes and when the sections have
			// been disposed.
			if (painter.m_bDetecting || sections == null)
				return;
			foreach (AxisSection axisSection in sections)
			{
				HighlightState highlight;
				HighlightState unused;
				// Only the first highlight state is used for the background; the second is
				// discarded.
				axisSection.GetHighlightState(painter, out highlight, out unused);
				axisSection.PaintBack(painter, this, highlight);
			}
		}

		internal IUIObject HitTest(MarkerPainter painter, int x, int y, Rectangle[] rects, ref RepaintFlags flags, bool customGridOnly)
		{
			// Reset on every call; only the Before branch below sets it back to true.
			hasCachedLayout = false;
			if (customGridOnly)
			{
				// With customGridOnly, only the custom grid lines are tested and no axis painting
				// happens.
				if (customGridLines == null)
					return null;
				return customGridLines.HitTestLines(painter, this, false);
			}
			AxisSection section;
			AxisPaint axisPaint = PaintAxis(painter, rects, ref flags, AxisPaint.Axis | AxisPaint.Grid | AxisPaint.Labels | AxisPaint.Title | AxisPaint.CustomGrid | AxisPaint.Before, out section);
			if ((axisPaint & AxisPaint.Detected) != 0)
			{
				// The pixel is snapped down to a step boundary, but only when that boundary maps
				// to the same pixel. With dataMinimum 0, step 2 and value 5.3: 5.3/2 = 2.65,
				// truncated to 2, times 2 gives 4, so hitValue becomes 4 if ValueToPixel(4) equals
				// the pixel. The int cast truncates toward zero, so values below dataMinimum round
				// up toward it.
				int pixel = IsHorizontal(painter.m_scaleInfo) ? x : y;
				double value = PixelToValue(pixel);
				// When scale data is in use, half a unit is subtracted before snapping.
				if (CanUseScaleData(painter.m_scaleInfo.m_bUseXData))
					value -= 0.5;
				double step = minorStepValue != 0.0 ? minorStepValue : stepValue;
				double snapped = (int)((value - dataMinimum) / step);
				snapped *= step;
				snapped += dataMinimum;
				if (ValueToPixel(snapped) == pixel)
					value = snapped;
				hitValue = value;
				if (section == null)
					return this;
				return section;
			}
			// During detection, After is set only by PaintTitle, so this branch means the title
			// was hit.
			if ((axisPaint & AxisPaint.After) != 0)
				return title;
			if ((axisPaint & AxisPaint.Before) != 0)
			{
				hasCachedLayout = true;
				return this;
			}
			return null;
		}

		internal double ValidatedMin
		{
			get
			{
				return dataMinimum;
			}
		}

		internal double ValidatedMax
		{
			get
			{
				return dataMaximum;
			}
		}

		internal double LastHitValue
		{
			get
			{
				return hitValue;
			}
		}

		internal void SwapLabels(ref ILabelCollection labels, ref ILabelCollection keyLabels)
		{
			// The caller's collections are stored in the axis fields, and the caller's refs
			// receive what Labels and KeyLabels return.
			ILabelCollection labelCollection1 = labels;
			ILabelCollection labelCollection2 = keyLabels;
			labels = this.Labels;
			keyLabels = this.KeyLabels;
			labelCollection = labelCollection1;
			keyLabelCollection = labelCollection2;
		}

		internal void DisposeSections()
		{
			if (sections != null)
			{
				((IDisposable)sections).Dispose();
				// Nulling makes later calls no-ops, and PaintSections skips painting.
				sections = null;
			}
		}

		internal bool YAxis
		{
			get
			{
				return isYAxis;
			}
		}

		internal void ResetLabels()
		{
			if (labelCollection != null)
			{
				labelCollection.Clear();
				labelCollection = null;
			}
			if (keyLabelCollection != null)
			{
				keyLabelCollection.Clear();
				keyLabelCollection = null;
			}
			RepaintFlags repaintFlags = RepaintFlags.Paint;
			// A plain Paint repaint is enough unless IsPrimaryNonY holds, in which case the layout
			// and shared data are refreshed too.
			if (IsPrimaryNonY())
				repaintFlags |= RepaintFlags.Redim | RepaintFlags.CommonData | RepaintFlags.Update;
			Repaint(repaintFlags);
		}

		private static bool IsValidValue(double value)
		{
			// NaN and the infinities pass as valid; only the two MaxValue sentinels are rejected.
			return value != double.MaxValue && value != -double.MaxValue;
		}

		private static void DrawTickGrid(MarkerPainter painter, ref AxisPaintInfo info, int position, ref SectionAttributes attributes, int tickSize)
		{
			if (painter.IsFlag(AttributesFlags.Show3D))
			{
				DrawWallGrid(painter, attributes.penGrid, position, attributes.showGrid, ref info, tickSize);
				return;
			}
			// A horizontal tick at row position. With xyAxis 100, tickSize 4 and iDir 1: Outside
			// spans 97..100, Inside spans 101..105, and any other non-None mark spans 97..105.
			if (attributes.tickMark != TickMark.None)
				painter.m_gx.DrawLine(attributes.penGrid, attributes.tickMark != TickMark.Inside ? info.xyAxis - tickSize + info.iDir : info.xyAxis + info.iDir, position, attributes.tickMark != TickMark.Outside ? info.xyAxis + tickSize + info.iDir : info.xyAxis, position);
			if (attributes.showGrid)
				painter.DrawWallLine(attributes.penGrid, position, true);
		}

		private static void DrawOppositeTickGrid(MarkerPainter painter, ref AxisPaintInfo info, int position, ref SectionAttributes attributes, int tickSize)
		{
			if (painter.IsFlag(AttributesFlags.Show3D))
			{
				DrawSideWallGrid(painter, attributes.penGrid, position, attributes.showGrid, ref info, tickSize);
				return;
			}
			// A vertical tick at column position. With xyAxis 200, tickSize 4 and iDir 1: Outside
			// spans 203..200, Inside spans 199..195, and any other non-None mark spans 203..195.
			if (attributes.tickMark != TickMark.None)
				painter.m_gx.DrawLine(attributes.penGrid, position, attributes.tickMark == TickMark.Inside ? info.xyAxis - info.iDir : info.xyAxis + tickSize - info.iDir, position, attributes.tickMark != TickMark.Outside ? info.xyAxis - tickSize - info.iDir : info.xyAxis);
			if (attributes.showGrid)
				painter.DrawBackWallLine(attributes.penGrid, position, true);
		}

		private static void DrawWallGrid(MarkerPainter painter, Pen pen, int position, bool showGrid, ref AxisPaintInfo info, int length)
		{
			if (showGrid)
				painter.DrawWallLine(pen, position, info.back);
			ScaleInfoBase scaleInfo = painter.m_scaleInfo;
			// A nonzero nWall overrides the caller's tick length.
			if (info.nWall != 0)
				length = info.nWall;
			// When the axis sits at wall depth, the tick runs along z from the wall by m_zSig
			// times length; otherwise it runs along x at the axis depth, m_x3DSig giving its
			// direction.
			if (info.zAxis == scaleInfo.m_zWall && info.nWall != 0)
				painter.m_engine3D.DrawLine(painter.m_gx, pen, info.xyAxis - 1, position, scaleInfo.m_zWall, info.xyAxis - 1, position, scaleInfo.m_zWall + scaleInfo.m_zSig * length);
			else
				painter.m_engine3D.DrawLine(painter.m_gx, pen, info.xyAxis, position, info.zAxis, info.xyAxis + scaleInfo.m_x3DSig * (length - 1), position, info.zAxis);
		}

		private static void DrawSideWallGrid(MarkerPainter painter, Pen pen, int position, bool showGrid, ref AxisPaintInfo info, int length)
		{
			ScaleInfoBase scaleInfo = painter.m_scaleInfo;
			if (info.nWall != 0)
				length = info.nWall;
			// Without a floor, only the grid line from chart bottom to top at wall depth is drawn,
			// and no tick.
			if (!scaleInfo.HasFloor)
			{
				if (showGrid)
					painter.m_engine3D.DrawLine(painter.m_gx, pen, position, scaleInfo.m_rcChart.bottom, scaleInfo.m_zWall, position, scaleInfo.m_rcChart.top - 1, scaleInfo.m_zWall);
				return;
			}
			if (showGrid)
				painter.DrawBackWallLine(pen, position, info.back);
			if (info.zAxis == scaleInfo.m_zWall && info.nWall != 0)
				painter.m_engine3D.DrawLine(painter.m_gx, pen, position, info.xyAxis + 1, scaleInfo.m_zWall, position, info.xyAxis + 1, scaleInfo.m_zWall + scaleInfo.m_zSig * length);
			else
				painter.m_engine3D.DrawLine(painter.m_gx, pen, position, info.xyAxis, info.zAxis, position, info.xyAxis + length - 1, info.zAxis);
		}

		private void PaintCustomGrid(MarkerPainter painter, AxisPaint paint, ref AxisPaintInfo info)
		{
			// Custom lines are never drawn in detection passes; the Before flag tells PaintLines
			// which lines to draw in this pass.
			if (!painter.m_bDetecting && (paint & AxisPaint.CustomGrid) != AxisPaint.None && customGridLines != null)
			{
				customGridLines.PaintLines(painter, this, (paint & AxisPaint.Before) != AxisPaint.None);
				info.axisPaintRet |= AxisPaint.After | AxisPaint.CustomGrid;
			}
		}

		private void PaintTitle(MarkerPainter painter, Rectangle rect, ref AxisPaintInfo info, HighlightState state)
		{
			if (title == null)
				return;
			Rectangle rectangle = GetTitleBounds(painter, rect, ref info);
			if (!painter.m_bDetecting)
			{
				title.Paint(painter, null, ref rectangle, false, state);
				return;
			}
			// In detection the title band is filled solid and then DetectCheck decides whether the
			// hit point falls inside it.
			painter.m_gx.FillRectangle(Brushes.Black, rectangle);
			if (painter.DetectCheck())
			{
				info.axisPaintRet |= AxisPaint.After;
				// With the DetectArea style, a title hit clears DetectedArea so the area hit is
				// not reported as well.
				if ((styles & AxisStyles.DetectArea) != 0)
					info.axisPaintRet &= ~AxisPaint.DetectedArea;
			}
		}

		private static Rectangle GetTitleBounds(MarkerPainter painter, Rectangle rect, ref AxisPaintInfo info)
		{
			ScaleInfoBase scaleInfo = painter.m_scaleInfo;
			// The secondary axis title is shifted right and up by m_zDesp.
			if (info.bAxis2)
				rect.Offset(scaleInfo.m_zDesp, -scaleInfo.m_zDesp);
			if (info.bHorz)
			{
				if (info.bAxis2)
					rect.Y += info.nSeparation;
				else
					rect.Y = rect.Bottom - info.sizeTitle - info.nSeparation + 1;
				rect.Height = info.sizeTitle;
				return rect;
			}
			// For a vertical axis in 3D, the axis top and bottom are projected at axis depth to
			// give the screen Y and Height. The common code after this block then recomputes X
			// from the X set here.
			if (painter.IsFlag(AttributesFlags.Show3D))
			{
				int width = rect.Width;
				rect.Width = info.sizeTitle;
				if (info.bAxis2)
				{
					rect.X = info.xyAxis;
					Point3D z1 = new Point3D(rect.X, rect.Y, info.zAxis);
					Point3D z2 = new Point3D(rect.X, rect.Bottom, info.zAxis);
					Point z1Point = painter.m_engine3D.Project(ref z1);
					Point z2Point = painter.m_engine3D.Project(ref z2);
					rect.X = z1Point.X + width - rect.Width;
					rect.Y = z1Point.Y;
					rect.Height = z2Point.Y - z1Point.Y;
				}
				else
				{
					rect.X = info.xyAxis - width;
					Point3D z1 = new Point3D(rect.X + width, rect.Y, info.zAxis);
					Point3D z2 = new Point3D(rect.X + width, rect.Bottom, info.zAxis);
					Point z1Point = painter.m_engine3D.Project(ref z1);
					Point z2Point = painter.m_engine3D.Project(ref z2);
					rect.X = z1Point.X - width;
					rect.Y = z1Point.Y;
					rect.Height = z2Point.Y - z1Point.Y;
				}
			}
			// The secondary title goes at the right edge inset by separation, and the primary
			// title at the left edge plus separation.
			if (info.bAxis2)
				rect.X = rect.Right - info.sizeTitle - info.nSeparation + 1;
			else
				rect.X += info.nSeparation;
			rect.Width = info.sizeTitle;
			return rect;
		}

		private void UpdateTitleDock(ScaleInfoBase scaleInfo)
		{
			if (title == null)
				return;
			// The flag is cleared while Dock is changed and set again afterward.
			title.Flags &= ~AdornmentFlags2.d;
			// Far-side axes dock the title Top or Right; near-side axes dock it Bottom or Left.
			if (IsOnFarSide(scaleInfo))
				title.Dock = IsHorizontal(scaleInfo) ? DockArea.Top : DockArea.Right;
			else
				title.Dock = IsHorizontal(scaleInfo) ? DockArea.Bottom : DockArea.Left;
			title.Flags |= AdornmentFlags2.d;
		}

		/// <summary>
		/// Conditional means calls to this method are compiled only when SERVER is defined.
		/// </summary>
		[Conditional("SERVER")]
		private void PaintHitArea(MarkerPainter painter, Rectangle[] rects, ref AxisPaintInfo info)
		{
			IGraphicsEx gx = painter.m_gx;
			// With no sections, the whole axis bounds are registered as a transparent area owned
			// by the axis. In 3D this area is a polygon at axis depth.
			if (sections == null || sections.Count == 0)
			{
				gx.CurrentObject = this;
				if (!painter.IsFlag(AttributesFlags.Show3D))
				{
					gx.FillRectangle(Brushes.Transparent, bounds);
				}
				else
				{
					Point3D[] aPoints = new Point3D[4]
					{
						new Point3D(bounds.X, bounds.Y, info.zAxis),
						new Point3D(bounds.Right, bounds.Y, info.zAxis),
						new Point3D(bounds.Right, bounds.Bottom, info.zAxis),
						new Point3D(bounds.X, bounds.Bottom, info.zAxis)
					};
					painter.m_engine3D.Polygon3D(painter.m_gx, aPoints, 4, Brushes.Transparent, null);
				}
				gx.CurrentObject = null;
			}
			// rects must hold at least six entries when the scroll bar is visible.
			if (info.scrollBarVisible)
			{
				gx.CurrentObject = this;
				PaintAxis(painter, rects[5], ref info);
				gx.CurrentObject = null;
			}
		}
	}
}
