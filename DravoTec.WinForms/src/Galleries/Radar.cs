/*
 * Draws a radar or polar chart and saves or loads its six display options. Paint shrinks the chart
 * rectangle to make room for labels and finds the centre and radii. PaintBackground then draws the
 * sectors, spokes and category labels and returns the spoke count, which PaintValueAxis uses to
 * draw the value rings. Paint then walks each series point by point, turning values into screen
 * positions and passing consecutive pairs to PaintPoint, which fills, draws lines and markers and
 * runs hit testing. The single options bitmask is shared by the properties, serialization and
 * painting, and each setter asks the ambient object set through SetAmbient for a repaint. When
 * paint.m_bDetecting is set, the same drawing passes act as hit tests and the series and point
 * that were found are written back to paint.
 */
using System.ComponentModel;	
using System.ComponentModel.Design.Serialization;
using System.Drawing;

using DravoTec.WinForms.Internal;

#pragma warning disable 1591

namespace DravoTec.WinForms.Galleries
{
	/// <summary>
	///	Represents a radar or polar chart.
	///	Radar charts plot categorized data starting in the center of the chart that forms a sort of spider web.
	///	Polar charts plot data using an angle and distance measure. The magnitude of the point is plotted using the distance from the origin.  
	/// Points can be connected to form sectors in both these chart types.
	/// </summary>
	[DesignerSerializer("DravoTec.Designer.GalleryObjSerializer,DravoTec.Designer, Version=7.0.4770.21933", "System.ComponentModel.Design.Serialization.CodeDomSerializer")]
	public sealed class Radar : IGalleryType, IRequiresAmbient, IPersistable
	{
		public Radar()
		{
			InitializeDefaults();
		}

		private void InitializeDefaults()
		{
			// Runs at construction and again on GalleryAttribute.Reset, so every option goes back
			// to RadarOptions.Default.
			options = RadarOptions.Default;
		}

		void IPersistable.Serialize(bool reading, DravoTec.WinForms.Internal.IPersistBase persist)
		{
			// With bit 2 of persist.Flags set, each option is stored as its own named boolean;
			// otherwise the whole enum is stored as one value. The masks must match the
			// RadarOptions bits because the result is cast straight back, and the defaults passed
			// here match each property's DefaultValue attribute.
			if (((int)persist.Flags & 2) != 0)
			{
				uint flags = (uint)options;
				flags = PersistenceHelper.SerializeFlag(persist, "ShowLines", flags, 1u, true, true);
				flags = PersistenceHelper.SerializeFlag(persist, "FillArea", flags, 2u, false, true);
				flags = PersistenceHelper.SerializeFlag(persist, "Circular", flags, 4u, false, true);
				flags = PersistenceHelper.SerializeFlag(persist, "Closed", flags, 8u, true, true);
				flags = PersistenceHelper.SerializeFlag(persist, "Clockwise", flags, 32u, true, true);
				flags = PersistenceHelper.SerializeFlag(persist, "Shadows", flags, 16u, false, true);
				options = (RadarOptions)flags;
			}
			else
			{
				options = (RadarOptions)persist.Serialize(null, options, RadarOptions.Default);
			}
		}

		/// <summary>
		/// Nothing to clear here; option defaults are restored through GetAttr with
		/// GalleryAttribute.Reset.
		/// </summary>
		void IGalleryType.Reset()
		{
		}

		int IGalleryType.GetNumSeries(int index)
		{
			return 1;
		}

		GalleryProp IGalleryType.GetProperties(int index)
		{
			return GalleryProp.NeedPen | GalleryProp.Connected | GalleryProp.Marker | GalleryProp.XY | GalleryProp.No3D | GalleryProp.NoCluster | GalleryProp.NoCrossTab;
		}

		object IGalleryType.GetAttr(int index, GalleryAttribute attribute, object value, PaintMarkBase paint)
		{
			switch (attribute)
			{
			case GalleryAttribute.Reset:
				InitializeDefaults();
				break;
			case GalleryAttribute.Highlight:
				// Highlight attributes are borrowed from the Lines gallery.
				return Chart.GetPointAttributes(Gallery.Lines, value);
			}
			return null;
		}

		void IGalleryType.Paint(int index, DravoTec.WinForms.Internal.PaintMarkBase paint, out int seriesStep, out int extra)
		{
			// These defaults stand unless a hit is detected, in which case both are set to zero
			// below.
			seriesStep = 1;
			extra = 0;
			IData data = paint.m_scaleInfo.m_data;
			int points = data.Points;
			Rectangle rc = paint.m_rcChart;
			// Each side of the rectangle is shrunk by the width and height of the largest X label.
			// With no labels, the point count is measured as text instead, so 12 points reserves
			// the size of "12".
			if (paint.m_axisX.Visible)
			{
				Size labelSize;
				ILabelCollection labels = paint.m_axisX.GetLabels();
				int labelCount = labels.Count;
				if (labelCount != 0)
				{
					bool multiLine;
					labelSize = labels.GetTextExtent(paint.m_gx, paint.m_axisX.Font, false, out multiLine);
				}
				else
				{
					string text = string.Format(paint.m_culture, "{0}", points);
					SizeF textSize = paint.m_gx.MeasureString(text, paint.m_axisX.Font);
					labelSize = textSize.ToSize();
				}

				rc.Inflate(-labelSize.Width, -labelSize.Height);
			}

			int centerX;
			int centerY;
			int radiusX;
			int radiusY;
			PersistenceHelper.GetCenterAndRadius(ref rc, out centerX, out centerY, out radiusX, out radiusY, true);
			// Keeps at least one pixel of radius when the label margin has collapsed the
			// rectangle.
			radiusX = System.Math.Max(radiusX, 1);
			radiusY = System.Math.Max(radiusY, 1);
			bool useXData = 0 != (paint.m_flags & PaintMarkFlags.UseXData);
			double angleStep = 360d / points;
			double labelStep;
			// With an automatic step, polar data (X values) gets a spoke every 45 degrees and
			// categorical data gets one spoke per point; for example, 8 points gives 45 degrees.
			if (paint.m_axisX.IsAutoStep)
			{
				labelStep = useXData ? 45d : angleStep;
			}
			else
			{
				labelStep = paint.m_axisX.Step;
			}

			// Counter-clockwise drawing negates both steps, so the spokes and the points advance
			// the same way.
			if (!Clockwise)
			{
				angleStep = -angleStep;
				labelStep = -labelStep;
			}

			int spokes = PaintBackground(paint, centerX, centerY, radiusX, radiusY, rc, labelStep);
			// A false result means the value range is empty (min >= max), and no series is drawn.
			if (!PaintValueAxis(paint, centerX, centerY, radiusX, radiusY, labelStep, spokes, Circular))
			{
				return;
			}

			// -90 is the same direction as the 270 that PaintBackground uses for its first spoke,
			// so category 0 sits on the first spoke.
			double angle = useXData ? 0d : -90d;
			// detected records a hit; stop ends the loops, and it is seeded from detected on each
			// point so that a line hit can still be replaced by a later marker hit.
			bool detected = false;
			bool stop = false;
			int detectedSeries = 0;
			int detectedPoint = 0;
			for (int series = paint.m_firstSeries; series <= paint.m_lastSeries; series++)
			{
				paint.m_currentSeries = series;
				paint.SelectSeries(series);
				if (paint.IsFlag(AttributesFlags.HideSeries))
				{
					continue;
				}

				// x and y start at the centre and hold the last placed point; firstX and firstY
				// keep point 0's position for the closing segment.
				bool firstHidden = false;
				int x = centerX;
				int y = centerY;
				int prevX = 0;
				int prevY = 0;
				int firstX = centerX;
				int firstY = centerY;
				double prevValue = 0d;
				double min = paint.m_minY;
				double max = paint.m_maxY;
				// Maps the value range onto radiusX pixels and is used for both directions, so
				// points lie on circles. Example: min 0, max 50, radius 100 gives 2 px per unit,
				// and a value of 20 lands 40 px out.
				double scale = radiusX / (max - min);
				for (int point = 0; point < points; point++)
				{
					paint.m_currentPoint = point;
					paint.BeginLoop();
					paint.CreateGDIObjects(true);
					stop = detected;
					double value = paint.m_dValue;
					if (useXData)
					{
						// In polar mode each point's own X value is its angle, mirrored when
						// drawing counter-clockwise.
						angle = Clockwise ? paint.m_dXValue : -paint.m_dXValue;
					}

					GeometryHelper.NormalizeAngle(ref angle);
					// A hidden value breaks the line: only the previous point's marker is drawn
					// (skipLine true). A hidden first point is remembered so the series is not
					// closed back to it.
					if (DataValues.IsHiddenValue(value))
					{
						if (point == 0)
						{
							firstHidden = true;
						}
						else if (!DataValues.IsHiddenValue(prevValue) && !PaintPoint(paint, prevX, prevY, x, y, series, point, point - 1, true, centerX, centerY, ref detectedSeries, ref detectedPoint))
						{
							detected = true;
							// PaintPoint sets InBetween when the hit was on a line and clears it
							// when the hit was on a marker, so only a marker hit stops the scan at
							// once.
							if ((paint.m_flags & PaintMarkFlags.InBetween) == 0)
							{
								stop = true;
							}

							if (stop)
							{
								break;
							}
						}
					}
					else
					{
						// A value outside [min, max] is not placed, so x and y keep the last
						// placed position and that position is carried on as the previous point.
						if (value <= max && value >= min)
						{
							value -= min;
							int radius = (int)(value * scale);
							GeometryHelper.PointOnEllipse(angle, radius, radius, centerX, centerY, out x, out y);
							// Point 0 is only recorded here; each later point draws the segment
							// from the previous point, and that call also draws the previous
							// point's marker.
							if (point == 0)
							{
								firstX = x;
								firstY = y;
							}
							else if (!DataValues.IsHiddenValue(prevValue) && !PaintPoint(paint, prevX, prevY, x, y, series, point, point - 1, false, centerX, centerY, ref detectedSeries, ref detectedPoint))
							{
								detected = true;
								if ((paint.m_flags & PaintMarkFlags.InBetween) == 0)
								{
									stop = true;
								}

								if (stop)
								{
									break;
								}
							}
						}

						prevX = x;
						prevY = y;
						if (stop)
						{
							break;
						}
					}

					prevValue = value;
					// The angle advances even for hidden or out-of-range values, so later points
					// stay on their own spokes.
					angle += angleStep;
					paint.EndLoop(0, 0);
				}

				if (stop)
				{
					break;
				}

				// A series whose last value is hidden gets no closing segment and no final marker.
				if (DataValues.IsHiddenValue(prevValue))
				{
					continue;
				}

				paint.m_bConnected = false;
				paint.BeginLoop();
				paint.CreateGDIObjects(true);
				// For an open series the closing target is the last point itself, so this call
				// only draws the last point's marker and label.
				if (!Closed)
				{
					firstX = x;
					firstY = y;
				}

				// When the first point is hidden, skipLine suppresses the segment back to it.
				if (!PaintPoint(paint, x, y, firstX, firstY, series, paint.m_currentPoint, paint.m_currentPoint, firstHidden, centerX, centerY, ref detectedSeries, ref detectedPoint))
				{
					detected = true;
					break;
				}

				paint.EndLoop(0, 0);
				// Redraws point 0's marker on top of the closing segment. A markerPoint of -1
				// stops PaintPoint from drawing its label a second time; this step is skipped
				// during hit testing.
				if (!firstHidden && !paint.m_bDetecting && Closed)
				{
					paint.m_currentPoint = 0;
					paint.m_bConnected = false;
					paint.BeginLoop();
					paint.CreateGDIObjects(true);
					PaintPoint(paint, firstX, firstY, firstX, firstY, series, 0, -1, true, centerX, centerY, ref detectedSeries, ref detectedPoint);
					paint.EndLoop(0, 0);
				}
			}

			// A hit reports its series and point through paint and returns a series step of 0.
			if (detected)
			{
				paint.m_currentSeries = detectedSeries;
				paint.m_currentPoint = detectedPoint;
				extra = 0;
				seriesStep = 0;
				return;
			}

			paint.m_nValues -= points - 1;
			paint.m_currentPoint = paint.m_lastPoint;
		}

		/// <summary>
		/// Draws the category background: fill, outline, spokes and X labels. It returns the sector
		/// count, |360 / step| truncated, so a step of 45 or -45 gives 8 and a step of 7 gives 51.
		/// </summary>
		private int PaintBackground(PaintMarkBase paint, int centerX, int centerY, int radiusX, int radiusY, Rectangle rc, double step)
		{
			Axis axisX = paint.m_axisX;
			bool monochrome = paint.IsStyle(ChartStyles.Monochrome);
			Point[] sector = new Point[3];
			sector[0].X = centerX;
			sector[0].Y = centerY;
			bool circular = Circular;
			bool shadows = Shadows;
			Color insideColor = paint.InsideColor;
			int count = (int)System.Math.Abs(360d / step);
			int stepR;
			int stepG;
			int stepB;
			// Shading splits each colour channel into count + 1 steps; for example, red 200 with 8
			// sectors gives a step of 22. Monochrome charts and transparent colours turn shading
			// off.
			if (shadows && insideColor.A != 0 && !monochrome)
			{
				stepR = insideColor.R / (count + 1);
				stepG = insideColor.G / (count + 1);
				stepB = insideColor.B / (count + 1);
			}
			else
			{
				shadows = false;
				stepR = 0;
				stepG = 0;
				stepB = 0;
			}

			Brush insideBrush = new SolidBrush(insideColor);
			Pen penX = paint.m_axisX.Line.CreatePen(Color.Empty);
			Pen penY = paint.m_axisY.Line.CreatePen(Color.Empty);
			// A circular background is filled as one ellipse unless shading is on, in which case
			// each sector is filled as its own pie slice below.
			if (circular && !paint.m_bDetecting)
			{
				if (!shadows)
				{
					paint.m_gx.FillEllipse(insideBrush, rc.Left, rc.Top, radiusX * 2, radiusY * 2);
				}

				paint.m_gx.DrawEllipse(penX, rc.Left, rc.Top, radiusX * 2, radiusY * 2);
			}

			GridLine grid = axisX.Grids.Major;
			bool gridVisible = grid.Visible;
			Pen gridPen = null;
			if (gridVisible)
			{
				gridPen = paint.CreatePen(grid, ElementColor.Large);
			}

			ILabelCollection labels = axisX.GetLabels();
			int labelCount = labels.Count;
			Font font = axisX.Font;
			Color textColor;
			if (monochrome)
			{
				textColor = Color.Black;
			}
			else
			{
				textColor = axisX.TextColor;
			}

			// Spokes start at 0 degrees for polar data and at 270 for categories, matching the
			// first point in Paint.
			double angle = (paint.m_flags & PaintMarkFlags.UseXData) != 0 ? 0d : 270d;
			Color color = insideColor;
			Brush brush = insideBrush;
			paint.m_gx.CurrentObject = null;
			int x;
			int y;
			GeometryHelper.PointOnEllipse(angle, radiusX, radiusY, centerX, centerY, out x, out y);
			for (int index = 0; index < count; index++)
			{
				bool drawAxis = !paint.m_bDetecting && axisX.Visible;
				if (drawAxis)
				{
					PaintLabel(paint, count, labels, labelCount, font, textColor, x, y, angle, index);
				}

				angle += step;
				GeometryHelper.NormalizeAngle(ref angle);
				int nextX;
				int nextY;
				GeometryHelper.PointOnEllipse(angle, radiusX, radiusY, centerX, centerY, out nextX, out nextY);
				sector[1].X = x;
				sector[1].Y = y;
				sector[2].X = nextX;
				sector[2].Y = nextY;
				// The swap keeps the two rim vertices in the same order whichever way the angle
				// advances.
				if (Clockwise)
				{
					PersistenceHelper.Swap(ref sector[1], ref sector[2]);
				}

				x = nextX;
				y = nextY;
				if (!paint.m_bDetecting)
				{
					if (shadows)
					{
						brush = new SolidBrush(color);
					}

					if (circular)
					{
						if (shadows)
						{
							// angle has already advanced, so the slice runs from the previous
							// spoke across one step.
							paint.m_gx.FillPie(brush, rc, angle - step, step);
						}
					}
					else
					{
						// Polygon sectors also draw their outer edge with the X axis pen.
						paint.m_gx.FillPolygon(brush, sector);
						paint.m_gx.DrawLine(penX, sector[1].X, sector[1].Y, sector[2].X, sector[2].Y);
					}

					if (shadows)
					{
						brush.Dispose();
					}

					// The first spoke always uses the Y axis pen; the others are drawn only when
					// the X grid is visible.
					if ((index == 0 || gridVisible) && drawAxis)
					{
						Pen spokePen = index == 0 ? penY : gridPen;
						paint.m_gx.DrawLine(spokePen, centerX, centerY, x, y);
					}
				}

				if (shadows)
				{
					// The first half of the sectors darken and the rest lighten back. With 8
					// sectors and red 200 at step 22, sectors 0 to 4 go 200, 178, 156, 134, 112,
					// then the colour rises again.
					if (index < (count + 1) / 2)
					{
						color = PersistenceHelper.MakeColor(insideColor.A, color.R - stepR, color.G - stepG, color.B - stepB);
					}
					else if (index != count)
					{
						color = PersistenceHelper.MakeColor(insideColor.A, color.R + stepR, color.G + stepG, color.B + stepB);
					}
					else
					{
						color = insideColor;
					}
				}
			}

			penX.Dispose();
			penY.Dispose();
			if (gridPen != null)
			{
				gridPen.Dispose();
			}

			insideBrush.Dispose();
			return count;
		}

		/// <summary>
		/// Aligns each label away from the centre: centred at 90 and 270 degrees, right-aligned
		/// between them, and left-aligned otherwise. The text comes from the label collection, or
		/// from degrees in polar mode (index 2 of 8 gives "90°"), or from index + 1 or index *
		/// CurrentStep, and the label event may replace it.
		/// </summary>
		private static void PaintLabel(PaintMarkBase paint, int count, ILabelCollection labels, int labelCount, Font font, Color textColor, int x, int y, double angle, int index)
		{
			StringAlignment horizontal = StringAlignment.Near;
			StringAlignment vertical;
			if (angle == 270d || angle == 90d)
			{
				horizontal = StringAlignment.Center;
			}
			else if (angle >= 90d && angle <= 270d)
			{
				horizontal = StringAlignment.Far;
			}

			vertical = angle >= 180d ? StringAlignment.Far : StringAlignment.Near;
			string text;
			if (labelCount != 0)
			{
				text = labels[index];
			}
			else if ((paint.m_flags & PaintMarkFlags.UseXData) != 0)
			{
				text = paint.m_axisX.LabelsFormat.FormatNumber(index * 360d / count) + "°";
			}
			else
			{
				ValueFormat format = paint.m_axisX.LabelsFormat;
				double value = paint.m_axisX.IsAutoStep ? index + 1 : index * paint.m_axisX.CurrentStep;
				text = format.FormatNumber(value);
			}

			text = paint.GetAxisLabelFromEvent(paint.m_axisX, text);
			DrawText drawText = new DrawText(textColor, horizontal, vertical);
			drawText.DrawString(paint.m_gx, font, text, new Point(x, y));
			drawText.Dispose();
		}

		/// <summary>
		/// Returns false only for an empty range (min &gt;= max). A hidden axis, hit testing or a
		/// non-positive or NaN step returns true without drawing anything.
		/// </summary>
		private static bool PaintValueAxis(PaintMarkBase paint, int centerX, int centerY, int radiusX, int radiusY, double step, int count, bool circular)
		{
			double min = paint.m_minY;
			double max = paint.m_maxY;
			if (min >= max)
			{
				return false;
			}

			Axis axisY = paint.m_axisY;
			AxisStyles style = axisY.Style;
			if ((style & AxisStyles.Hide) != 0 || paint.m_bDetecting)
			{
				return true;
			}

			if (axisY.IsAutoStep)
			{
				axisY.CalculateStep(paint.m_scaleInfo, paint.m_gx, radiusY, true);
			}

			double axisStep = axisY.CurrentStep;
			bool showText = (style & AxisStyles.HideText) == 0;
			if (!(axisStep > 0d))
			{
				return true;
			}

			ValueFormat format = axisY.LabelsFormat;
			Font font = axisY.Font;
			bool monochrome = paint.IsStyle(ChartStyles.Monochrome);
			ILabelCollection labels = axisY.GetLabels();
			int labelCount = labels.Count;
			Color textColor;
			if (monochrome)
			{
				textColor = Color.Black;
			}
			else
			{
				textColor = axisY.TextColor;
			}

			GridLine grid = axisY.Grids.Major;
			bool gridVisible = grid.Visible;
			Pen gridPen = paint.CreatePen(grid, ElementColor.Large);
			DrawText drawText = new DrawText(textColor, StringAlignment.Near, StringAlignment.Near);
			// Uses the same scale as Paint so the rings line up with the plotted values.
			double scale = radiusX / (max - min);
			SizeF textSize = paint.m_gx.MeasureString(format.FormatNumber(paint.m_maxY), font);
			int textHeight = textSize.ToSize().Height;
			int lastX = 0;
			int lastY = 0;
			// Rings start one step above min, since min itself is the centre. For min 0, max 50
			// and step 10, rings sit at 10 through 50 (20 to 100 px at radius 100).
			for (double value = min + axisStep; value <= max; value += axisStep)
			{
				// Value labels and tick marks go on the 270-degree spoke.
				double angle = 270d;
				int radius = (int)((value - min) * scale);
				if (gridVisible && circular)
				{
					paint.m_gx.DrawEllipse(gridPen, centerX - radius, centerY - radius, radius * 2, radius * 2);
				}

				// Running count + 1 times closes each polygon ring back onto the first spoke;
				// circular or grid-less charts break after the label and tick at index 0.
				for (int index = 0; index <= count; index++)
				{
					int x;
					int y;
					GeometryHelper.PointOnEllipse(angle, radius, radius, centerX, centerY, out x, out y);
					if (index == 0)
					{
						if (showText)
						{
							string text;
							if (labelCount == 0)
							{
								text = format.FormatNumber(value);
							}
							else
							{
								// Adding 0.1 absorbs floating error before flooring. For example,
								// value 20, min 0 and LabelValue 10 give 2.1, which floors to
								// label 2.
								int labelIndex = (int)GeometryHelper.FloorWithTolerance((value - min) / axisY.LabelValue + 0.1);
								text = labels[labelIndex];
							}

							text = paint.GetAxisLabelFromEvent(axisY, text);
							// Text is placed 4 px right of the spoke and centred vertically on the
							// height of the label for max.
							drawText.DrawString(paint.m_gx, font, text, new Point(x + 4, y - textHeight / 2));
						}

						paint.m_gx.DrawLine(gridPen, x - 2, y, x + 2, y);
					}
					else
					{
						if (!gridVisible || circular)
						{
							break;
						}

						paint.m_gx.DrawLine(gridPen, lastX, lastY, x, y);
					}

					angle += step;
					lastX = x;
					lastY = y;
				}
			}

			drawText.Dispose();
			gridPen.Dispose();
			return true;
		}

		/// <summary>
		/// Draws the segment from (x, y) to (nextX, nextY), with an optional filled triangle to the
		/// centre, then the marker at (x, y) for markerPoint. During hit testing a line hit is
		/// recorded and painting goes on, while a marker hit returns false at once; otherwise it
		/// returns true after drawing the point label.
		/// </summary>
		private bool PaintPoint(PaintMarkBase paint, int x, int y, int nextX, int nextY, int series, int point, int markerPoint, bool skipLine, int centerX, int centerY, ref int detectedSeries, ref int detectedPoint)
		{
			bool detected = false;
			bool detecting = paint.m_bDetecting;
			if (!skipLine)
			{
				if (FillArea)
				{
					Point[] triangle = new Point[3];
					triangle[0].X = x;
					triangle[0].Y = y;
					triangle[1].X = nextX;
					triangle[1].Y = nextY;
					triangle[2].X = centerX;
					triangle[2].Y = centerY;
					paint.m_gx.FillPolygon(paint.m_brushFill, triangle);
				}

				if (ShowLines)
				{
					paint.m_gx.DrawLine(paint.m_penBorder, x, y, nextX, nextY);
				}

				if (detecting && paint.DetectCheck())
				{
					detectedSeries = series;
					detectedPoint = markerPoint;
					paint.m_flags |= PaintMarkFlags.InBetween;
					detected = true;
					paint.ResetDetect();
				}
			}

			// A positive markerStep n puts a marker on every nth point from 0, with 0 treated as
			// 1. A negative one shifts the index, so -3 marks points 1, 4, 7 (point 1 becomes
			// index 3).
			int stepIndex = point;
			int markerStep;
			if (paint.m_attributesThis.markerStep >= 0)
			{
				markerStep = System.Math.Max(paint.m_attributesThis.markerStep, (short)1);
			}
			else
			{
				markerStep = -paint.m_attributesThis.markerStep;
				stepIndex += markerStep - 1;
			}

			if (paint.m_attributesThis.markerShape != MarkerShape.None && stepIndex % markerStep == 0)
			{
				// A highlighted point is selected and its pens and brushes are rebuilt before its
				// marker is drawn.
				if ((paint.m_flags & (PaintMarkFlags.HighlightPoint | PaintMarkFlags.HighlightMarker)) != 0 && paint.SelectPoint(paint.m_currentSeries, markerPoint, false))
				{
					paint.CreateGDIObjects(true);
				}

				paint.DrawMarker(x, y, 0);
				if (detecting && paint.DetectCheck())
				{
					paint.m_flags &= ~PaintMarkFlags.InBetween;
					detectedSeries = series;
					detectedPoint = markerPoint;
					return false;
				}
			}

			if (detecting)
			{
				return !detected;
			}

			paint.m_gx.CurrentObject = null;
			// The second argument is true when the label belongs to the previous point rather than
			// the current one.
			if (paint.m_attributesThis.pointLabels.visible && markerPoint != -1)
			{
				paint.PaintCurrentPointLabel(new Point(x, y), markerPoint != point);
			}

			return true;
		}

		void IRequiresAmbient.SetAmbient(DravoTec.WinForms.Internal.IAmbient value)
		{
			ambient = value;
		}

		/// <summary>
		/// Sets or clears one option bit, then asks for a repaint.
		/// </summary>
		private void SetOption(RadarOptions option, bool value)
		{
			if (value)
			{
				options |= option;
			}
			else
			{
				options &= ~option;
			}

			RequestRepaint();
		}

		private void RequestRepaint()
		{
			// Before SetAmbient has been called, changes are only stored.
			if (ambient != null)
			{
				ambient.Repaint(RepaintFlags.LabelPlacement | RepaintFlags.Invalidate);
			}
		}

		public override string ToString()
		{
			return "Radar / Polar";
		}

		/// <summary>
		/// Each option property reads and writes one bit of options through SetOption.
		/// </summary>
		[DefaultValue(true)]
		[EldevexDescription("Radar.ShowLines")]
		[NotifyParentProperty(true)]
		public bool ShowLines
		{
			get
			{
				return 0 != (options & RadarOptions.ShowLines);
			}
			set
			{
				SetOption(RadarOptions.ShowLines, value);
			}
		}

		[DefaultValue(false)]
		[EldevexDescription("Radar.FillArea")]
		[NotifyParentProperty(true)]
		public bool FillArea
		{
			get
			{
				return 0 != (options & RadarOptions.FillArea);
			}
			set
			{
				SetOption(RadarOptions.FillArea, value);
			}
		}

		[DefaultValue(false)]
		[NotifyParentProperty(true)]
		public bool Circular
		{
			get
			{
				return 0 != (options & RadarOptions.Circular);
			}
			set
			{
				SetOption(RadarOptions.Circular, value);
			}
		}

		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		public bool Closed
		{
			get
			{
				return 0 != (options & RadarOptions.Closed);
			}
			set
			{
				SetOption(RadarOptions.Closed, value);
			}
		}

		[DefaultValue(false)]
		[NotifyParentProperty(true)]
		public bool Shadows
		{
			get
			{
				return 0 != (options & RadarOptions.Shadows);
			}
			set
			{
				SetOption(RadarOptions.Shadows, value);
			}
		}

		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		public bool Clockwise
		{
			get
			{
				return 0 != (options & RadarOptions.Clockwise);
			}
			set
			{
				SetOption(RadarOptions.Clockwise, value);
			}
		}

		#region Implementation

		/// <summary>
		/// Bitmask behind all six option properties, also used by serialization.
		/// </summary>
		private RadarOptions options;
		private DravoTec.WinForms.Internal.IAmbient ambient;

		#endregion Implementation
	}
}
