/*
 * Draws the chart's background and decorations: per-pane wall faces and a 3D floor, a centered
 * message, the backdrop around the plot area, Z-axis series labels, the real-time loop marker and
 * a watermark with version and serial text, then hit-tests through a detection bitmap. Drawing
 * goes through the shared m_gx surface and the m_engine3D projector, with positions from
 * m_scaleInfo. DrawScrollMarkers sets the shared current point and series fields before it asks
 * for a marker position. HitTest swaps in black drawing tools, runs a marker or series test, then
 * releases resources.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	internal sealed partial class MarkerPainter : PaintMarkBase
	{
		// Background
		// -------------------------------------------------------
		private void DrawWallFaces(Brush brush, int x0, int x1)
		{
			Point3D[] floor = new Point3D[4];
			Point3D[] wall = new Point3D[4];
			// The per-pane quad sits at the fixed depth m_zWall; its y values are filled in per
			// pane inside the loop.
			floor[0].z = floor[1].z = floor[2].z = floor[3].z = m_scaleInfo.m_zWall;

			// The second quad lies flat along the chart's bottom edge and runs from the front (z
			// 0) to the back (m_zMax).
			wall[0].y = wall[1].y = wall[2].y = wall[3].y = m_rcChart.Bottom;

			wall[0].z = wall[1].z = 0;
			wall[2].z = wall[3].z = m_scaleInfo.m_zMax;

			// Corners 0 and 3 take x0 and corners 1 and 2 take x1, so the corners go round the
			// rectangle: top-left, top-right, bottom-right, bottom-left.
			wall[0].x = floor[0].x = wall[3].x = floor[3].x = x0;
			wall[1].x = floor[1].x = wall[2].x = floor[2].x = x1;

			Pen pen = new Pen(brush);

			using (pen)
			{
				// In horizontal mode the enumerator is given no pane collection.
				PaneCollection panes = m_scaleInfo.m_bHorizontal ? null : PaintedChart.Panes;
				foreach (Rectangle rect in new PaneEnumerator(panes, m_scaleInfo))
				{
					// The 1-pixel inset keeps each face just inside its pane's top and bottom
					// edges.
					floor[0].y = floor[1].y = rect.Top + 1;
					floor[2].y = floor[3].y = rect.Bottom - 1;
					m_engine3D.Polygon3D(m_gx, floor, 4, brush, pen);
				}
			}

			// The bottom quad is drawn with no outline pen, and only in 3D when the scale reports
			// a floor.
			if (IsFlag(AttributesFlags.Show3D) && m_scaleInfo.HasFloor)
				m_engine3D.Plane(m_gx, wall, 4, brush, null);
		}
		
		public override int GetReqSeries(int series)
		{ return PaintedChart.GetSeriesAttributes(series).RequiredSeries; }
	
		public void DrawCenteredText(Font font, string text)
		{
			Rectangle rectangle = m_scaleInfo.m_rcControl;
			// Inflate(-10, 10) narrows the box by 10 on each side but makes it 10 taller at top
			// and bottom, e.g. 400x300 becomes 380x320.
			rectangle.Inflate(-10, 10);
			DrawText dt = new DrawText(ResolveElementColor(ElementColor.AmbientText, m_attributesThis.pointLabels.textColor), StringAlignment.Center, StringAlignment.Center, DrawTextStyles.WordBreak);
			dt.DrawString(m_gx, font, text, ref rectangle);
			dt.Dispose();
		}

		// Monochrome backdrop
		// -------------------------------------------------------
		public override Color WallColor
		{
			// Monochrome forces both wall and floor to white; otherwise the wall uses the ambient
			// background colour and the floor the foreground colour.
			get { return IsStyle(ChartStyles.Monochrome) ? Color.White : ((IAmbientDisplay) DataAmbient).GetElementColor(ElementColor.Background); }
		}
		public override Color FloorColor
		{
			get { return IsStyle(ChartStyles.Monochrome) ? Color.White : ((IAmbientDisplay) DataAmbient).GetElementColor(ElementColor.Foreground); }
		}

		public void PaintBarAdornment(PaintBar paintBar, IAdornment background, bool valid, Point origin)
		{
			// Erasing happens only for a valid paint, outside chart-only style, in a gallery with
			// axes, with a non-empty plot area and no background adornment.
			bool erase = valid && !IsStyle(ChartStyles.OnlyChart) && ((m_dwTypeProp & GalleryProp.Axis) != 0) && !m_scaleInfo.m_rcChart.IsEmpty() && (object) background == null;
			Color backColor = BackColor;

			if (backColor != Color.Transparent)
			{
				Rectangle rectangle = m_scaleInfo.m_rcControl;
				Color insideColor = InsideColor;

				// The fast path fills four bands around the plot area instead of the whole
				// control, which leaves the opaque plot area untouched.
				if (erase && !IsFlag(AttributesFlags.Show3D) && insideColor.A == 255 && backColor != insideColor)
				{
					SolidBrush brush = new SolidBrush(backColor);
					// The +1 makes the top band overlap the plot edge by a pixel: control top 0
					// and chart top 40 give a height of 41. The left band does the same.
					rectangle.Height = m_scaleInfo.m_rcChart.top - m_scaleInfo.m_rcControl.top + 1;
					m_gx.FillRectangle(brush, rectangle);
					rectangle.Y = m_scaleInfo.m_rcChart.bottom;
					rectangle.Height = m_scaleInfo.m_rcControl.bottom - m_scaleInfo.m_rcChart.bottom;
					m_gx.FillRectangle(brush, rectangle);
					rectangle.Y = m_scaleInfo.m_rcControl.top;
					rectangle.Height = m_scaleInfo.m_rcControl.bottom - m_scaleInfo.m_rcControl.top;
					rectangle.X = m_scaleInfo.m_rcChart.right;
					rectangle.Width = m_scaleInfo.m_rcControl.right - m_scaleInfo.m_rcChart.right;
					m_gx.FillRectangle(brush, rectangle);
					rectangle.X = m_scaleInfo.m_rcControl.left;
					rectangle.Width = m_scaleInfo.m_rcChart.left - m_scaleInfo.m_rcControl.left + 1;
					m_gx.FillRectangle(brush, rectangle);
					brush.Dispose();
				}
				else
				{
					// Otherwise the whole control rectangle is filled through the background
					// adornment, offset by origin.
					PaintInfo paintInfo = new PaintInfo();
					paintInfo.gx = m_gx;
					paintInfo.adornmentInfo.ptOffset = origin;
					paintInfo.adornmentInfo.host = PaintedChart;
					paintInfo.paintBar = paintBar;
					PersistenceHelper.Fill(ref paintInfo, ref rectangle, background, backColor);
				}
			}

			// This runs on every path, even when the back colour is transparent.
			m_engine3D.EraseBkgnd(m_gx, BackColor);
		}
	
		// Points
		// -------------------------------------------------------
		internal ILabelCollection GetLabelCollection()
		{
			if (!IsFlag(AttributesFlags.Cluster))
				return null;

			if (m_scaleInfo.m_nDepth <= 1)
				return null;

			if (IsStyle(ChartStyles.HideZLabels))
				return null;

			// Is the legend shown ?
			if ((ChartAttributes.typeProp & GalleryProp.CustomLegend) == 0 && LegendVisible)
				return null;

			// The series list is used only when multi flags are active; an empty list is treated
			// like none.
			ILabelCollection cc = null;
			if (PaintedChart.HasActiveMultiFlags())
				cc = PaintedChart.Series;

			if (cc == null || cc.Count == 0)
				return null;

			return cc;
		}

		private bool LegendVisible
		{
			// The legend counts as visible only when the legend box is both worth serializing and
			// visible.
			get { return PaintedChart.ShouldSerializeLegendBox() && PaintedChart.LegendBox.Visible; }
		}

		private void DrawZAxisLabels()
		{
			ILabelCollection cc = GetLabelCollection();
			if (cc != null)
			{
				int temp = m_scaleInfo.LogicalToPhysical(m_scaleInfo.m_wallWidth);
				Point3D point = new Point3D();
				// The wall width is converted to pixels. Labels go past the wall on the right when
				// m_x3DSig is negative, and on the left otherwise.
				point.x = (m_scaleInfo.m_x3DSig < 0) ? m_scaleInfo.m_rcChart.right + temp : m_scaleInfo.m_rcChart.left - temp;
				point.y = m_scaleInfo.m_rcChart.bottom;
				point.z = 0;

				bool isZSpanning = ((m_dwTypeProp & GalleryProp.ConnectedZAxis) != 0);
				// Each series gets one depth slice, e.g. zMax 300 and depth 3 give step 100.
				// Without Z spanning, series 1 is placed at the slice centre, 150.
				int step = m_scaleInfo.m_zMax / m_scaleInfo.m_nDepth;

				StringFormat format = new StringFormat();
				// Text runs from its far edge when the view is rotated and the z and x signs
				// agree.
				format.Alignment = (m_rotatedView && m_scaleInfo.m_zSig == m_scaleInfo.m_x3DSig) ? StringAlignment.Far : StringAlignment.Near;
				format.LineAlignment = isZSpanning && m_engine3D.AngleX == 90 ? StringAlignment.Center : StringAlignment.Near;

				Font font = m_axisX.Font;
				Brush brush = new SolidBrush(ResolveElementColor(ElementColor.AxisText, Color.Empty));

				// Loop through the series
				int numSeries = m_scaleInfo.m_data.Series;
				for (int nSer = 0; nSer < numSeries; ++nSer)
				{
					// Hidden series get no label but still keep their slice, because nSer picks
					// both the name and the depth.
					if (!PaintedChart.GetSeriesAttributes(nSer).Visible)
						continue;
                    
					// Obtain the series name
					string name = cc[nSer];

					// Calculate its position
					if (isZSpanning)
						point.z = step * nSer + PersistenceHelper.MulDiv(step, nSer, numSeries);
					else
						point.z = step * nSer + step / 2;

					// Print it
					Point p = m_engine3D.Project(ref point);
					m_gx.DrawString(name, font, brush, p.X, p.Y, format);
				}
				// The font is the axis font and is not disposed here.
				brush.Dispose();
				format.Dispose();
			}
		}

		private void DrawScrollMarkers()
		{
			// The marker is drawn only on screen and only in loop real-time mode.
			if (m_scaleInfo.IsPrinting)
				return;

			if (PaintedChart.RealTime.Mode != RealTimeMode.Loop)
				return;

			int point;
			// A head position of 0 places the marker on the last point; otherwise it goes one
			// before the head, e.g. head 5 gives point 4.
			if (m_scaleInfo.m_data.RealTimeHeadPosition != 0)
				point = m_scaleInfo.m_data.RealTimeHeadPosition - 1;
			else
				point = m_scaleInfo.m_pointCount - 1;

			// Points outside the visible window are skipped: scroll position 10 and 20 marks show
			// points 10 through 29.
			if (point < m_scaleInfo.m_nScrollPos)
				return;
			if (point - m_scaleInfo.m_nScrollPos >= m_scaleInfo.m_nNumMark)
				return;

			// GetMarkerPos and the wall-line drawing read these shared fields; series 0 is the
			// reference.
			m_currentPoint = point;
			m_currentSeries = 0;
			m_xyIndex = GetMarkerPos(m_currentSeries, m_currentPoint, out m_dXValue);
			// Non-centered galleries shift the marker by half the point spacing, in the x
			// direction.
			if ((m_scaleInfo.m_dwTypeProp & GalleryProp.Centered) == 0)
				m_xyIndex += m_scaleInfo.m_xSign * m_scaleInfo.m_xyDist / 2;

			// Open the pen used for the marker
			Pen pen = CreatePen(PaintedChart.RealTime.LoopMarker, ElementColor.MarkerLine);

			// Draw the marker
			if (m_scaleInfo.m_bHorizontal)
				DrawWallLine(pen, m_xyIndex, false);
			else
				DrawBackWallLine(pen, m_xyIndex, false);

			pen.Dispose();
		}

		public static void DrawWatermark(IGraphicsEx A_0, Chart A_1, float A_2)
		{
			// The image is stored in uz and reloaded only while uz is null, so a missing resource
			// is looked up on every call.
			if (uz == null)
				uz = (Image) Chart.GetResource("Watermark.png", true);

			Image image = uz;
			if (image == null)
				return;

			IAmbient ambient = A_1;
			ScaleInfoBase scaleInfo = ambient.ScaleInfo;
			Rectangle rectangle = scaleInfo.m_rcChart;
			PersistenceHelper.a(A_0, ref rectangle, image, PersistenceHelper.de.e, A_1.PlotAreaColor, A_2);

			Version version = PersistenceHelper.a();
			string chartVersion = string.Format(ambient.Culture, "DravoTec {0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision);
			version = Environment.Version;
			// The framework text comes from Environment.Version; it is printed before the
			// component version.
			string frameworkVersion = string.Format(ambient.Culture, "Framework {0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision);

			rectangle = scaleInfo.m_rcControl;
			// Both texts use the control rectangle and far horizontal alignment: versions along
			// the bottom, serial along the top. A_2 is scaled by 255 and truncated, so 0.5 gives
			// 127.
			DrawText dt = new DrawText(PersistenceHelper.a((int) (A_2 * 255f), 0, 0, 0), StringAlignment.Far, StringAlignment.Far);
			dt.DrawString(A_0, ((IAmbientDisplay) ambient).AmbientFont, frameworkVersion + " - " + chartVersion, ref rectangle);
			dt.Dispose();

			string serial = ambient.GetStringFromTable("Serial");
			// The table string is the format pattern, and the computed serial fills its {0}.
			serial = string.Format(ambient.Culture, serial, A_1.License.ComputeSerial());
			dt = new DrawText(PersistenceHelper.a((int) (A_2 * 255f), 0, 0, 0), StringAlignment.Far, StringAlignment.Near);
			dt.DrawString(A_0, ((IAmbientDisplay) ambient).AmbientFont, serial, ref rectangle);
			dt.Dispose();
		}

		// Detect marker
		// -------------------------------------------------------
		public override bool DetectCheck()
		{
			// ResetDetect paints this pixel white; any other RGB value counts as a hit, and alpha
			// is not compared.
			Color c = m_bitmapDetect.GetPixel(0, 0);
			if (c.R == 255 && c.G == 255)
				return c.B != 255;
			return true;
		}
		public override void ResetDetect()
		{ m_bitmapDetect.SetPixel(0, 0, Color.White); }

		private Brush CreateHatchBrush(Color color, Color alternateColor)
		{
			// An image takes precedence over any hatch pattern.
			Image image = m_attributesThis.image;
			if (image != null)
				return new TextureBrush(image);

			int pattern = (int) m_attributesThis.pattern;
			// A negative pattern takes the current series index instead. Modulo 53 keeps the value
			// within the hatch styles, so series 60 gives style 7.
			if (pattern < 0)
				pattern = m_currentSeries;

			pattern %= 53;
			return new HatchBrush((HatchStyle) pattern, color, alternateColor);
		}

		private Brush CreateGradientBrush(Color color, Color alternateColor, Rectangle bounds, bool gradientOption)
		{
			if (gradientOption)
			{
				// In unrotated 3D the bounds move to the projected depth of the current cluster
				// and grow by a share of m_zWidth: width 40 gives 14, added to width and height,
				// with the top raised by 14.
				bounds.Inflate(1, 1);
				if (IsFlag(AttributesFlags.Show3D) && !m_rotatedView)
				{
					Point3D point3D;
					point3D.x = 0;
					point3D.y = 0;
					point3D.z = m_nCluster * m_zDist;
					Point point = m_engine3D.Project(ref point3D);
					bounds.Offset(point.X, point.Y);
					int num = (int) (m_zWidth * 0.35355);
					bounds.Width += num;
					bounds.Y -= num;
					bounds.Height += num;
				}
			}
			// The second gradient colour always comes from the attributes, not from the parameter.
			alternateColor = m_attributesThis.alternateColor;
			LinearGradientMode mode = m_scaleInfo.m_bHorizontal ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical;
			return new LinearGradientBrush(bounds, color, alternateColor, mode);
		}

		public IUIObject HitTest(int x, int y, out HitType hitType)
		{
			hitType = HitType.None;
			// When CheckGallery fails, the method returns before any detection graphics are
			// created.
			if (!CheckGallery())
				return null;

			Rectangle rectangle = new Rectangle(m_scaleInfo.m_rcChart.left, m_scaleInfo.m_rcChart.top, m_scaleInfo.m_rcChart.Width, m_scaleInfo.m_rcChart.Height);
			// The plot area is widened rightward and raised by m_zDesp to cover 3D depth: 12 adds
			// 12 to width and height and moves the top up 12.
			rectangle.Width += m_scaleInfo.m_zDesp;
			rectangle.Height += m_scaleInfo.m_zDesp;
			rectangle.Y -= m_scaleInfo.m_zDesp;
			bool inside = rectangle.Contains(x, y);
			// ReleaseResources follows this on every later path, even when InitializeRange fails.
			CreateDetectGraphics(x, y);

			if (inside && (m_scaleInfo.m_dwTypeProp & GalleryProp.Axis) != 0)
				hitType = HitType.IsPlotArea;

			IUIObject ret = null;
			if (InitializeRange(true))
			{
				// Solid black tools mark the detection bitmap, and a border of at least 3 pixels
				// widens the hit area for thin borders.
				m_penBorder = PersistenceHelper.CreatePen(Color.Black, (float) Math.Max(3, (int) ChartAttributes.border.width));
				m_brushFill  = Brushes.Black;
				m_penMarker = Pens.Black;
				m_penMarkerLeft = Pens.Black;
				// Galleries with axes test individual markers; the others test whole series.
				if ((m_dwTypeProp & GalleryProp.Axis) != 0)
					ret = HitTestMarker(inside, x, y);
				else
					ret = HitTestSeries(inside, x, y);
				m_penBorder.Dispose();
			}

			ReleaseResources();
			return ret;
		}
		// -------------------------------------------------------
	}
}
