/*
 * Keeps a cached fill brush and border and marker pens in step with the current attributes, and
 * draws marker shapes with them. Each update rebuilds its GDI+ object only when the attributes it
 * depends on differ from the ones recorded at the last build. It then disposes the previous object
 * and raises NewBrush or NewPen. While m_bDetecting is set, the updates and DrawMarker do nothing,
 * and the pen factories return a clone of the border pen. DrawMarker and DrawSeriesMarker read the
 * fields those updates set, pick a shape through ResolveMarkerShape, and pass the result to the
 * static drawing routines.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	internal sealed partial class MarkerPainter : DravoTec.WinForms.Internal.PaintMarkBase
	{
		/// <summary>
		/// Builds a new brush only on a cache miss; a null brush after the switch means the cached
		/// m_brushFill still matches.
		/// </summary>
		private void UpdateFillBrush(ref Rectangle bounds, bool gradientOption)
		{
			if (this.m_bDetecting)
			{
				return;
			}
			Color color = this.m_attributesThis.color;
			Color alternateColor = this.m_attributesThis.alternateColor;
			Color selectColor = color;
			Brush brush = null;
			FillMode fillMode = this.m_attributesThis.fillMode;
			// Monochrome maps to black on white, and the 3D engine is handed white as the
			// selection colour.
			if (fillMode == FillMode.Monochrome)
			{
				color = Color.Black;
				selectColor = (alternateColor = Color.White);
			}
			switch (fillMode)
			{
			case FillMode.Solid:
				if (this.m_lastFillMode != FillMode.Solid || color != this.m_lastColor)
				{
					brush = new SolidBrush(color);
				}
				break;
			case FillMode.Monochrome:
			// m_lastFillMode is stored as Monochrome, not Pattern, so in Monochrome mode this test
			// never matches and a new hatch brush is made on every call.
			case FillMode.Pattern:
				if (this.m_lastFillMode != FillMode.Pattern || color != this.m_lastColor || alternateColor != this.m_lastAlternateColor || !(this.m_attributesThis.pattern == this.m_lastPattern))
				{
					brush = this.CreateHatchBrush(color, alternateColor);
				}
				break;
			case FillMode.Gradient:
				// The cache key holds only the mode and both colours, so a change in bounds or
				// gradientOption alone keeps the old gradient brush.
				if (this.m_lastFillMode != FillMode.Gradient || color != this.m_lastColor || alternateColor != this.m_lastAlternateColor)
				{
					brush = this.CreateGradientBrush(color, alternateColor, bounds, gradientOption);
				}
				break;
			case FillMode.None:
				// None still installs a transparent brush, so m_brushFill stays non-null for later
				// fills.
				if (this.m_lastFillMode != FillMode.None)
				{
					brush = new SolidBrush(Color.Transparent);
				}
				break;
			}
			if (brush != null)
			{
				// The 3D engine sees the new brush before the old one is disposed and replaced.
				if (this.m_engine3D != null)
				{
					this.m_engine3D.SelectColor(this.m_gx, brush, selectColor, this.m_attributesThis.borderEffect);
				}
				if (this.m_brushFill != null)
				{
					this.m_brushFill.Dispose();
				}
				this.m_brushFill = brush;
				this.m_lastColor = color;
				this.m_lastAlternateColor = alternateColor;
				this.m_lastFillMode = fillMode;
				this.m_lastPattern = this.m_attributesThis.pattern;
				// NewBrush tells later painting that m_brushFill is a different object.
				this.m_flags |= DravoTec.WinForms.Internal.PaintMarkFlags.NewBrush;
			}
		}
		private void UpdatePens()
		{
			if (this.m_bDetecting)
			{
				return;
			}
			// Border must come first: UpdateMarkerPen reads m_bBorders, which UpdateBorderPen
			// sets.
			this.UpdateBorderPen();
			this.UpdateMarkerPen();
		}
		private void UpdateBorderPen()
		{
			bool needPen = (this.m_dwTypeProp & DravoTec.WinForms.Internal.GalleryProp.NeedPen) != 0L;
			this.m_bBorders = !this.IsFlag(DravoTec.WinForms.Internal.AttributesFlags.NoBorders);
			Pen pen = null;
			if (needPen || this.m_bBorders)
			{
				// NeedPen types take their style from the line settings; other types take it from
				// the border.
				DravoTec.WinForms.Internal.LineInfo line = needPen ? this.m_attributesThis.line : this.m_attributesThis.border;
				// For NeedPen types without UseBorderForLines, the stroke takes the fill colour;
				// otherwise it takes the border colour or the effect-derived one.
				line.color = this.GetBorderColor(needPen && !this.IsFlag(DravoTec.WinForms.Internal.AttributesFlags.UseBorderForLines));
				// The colour is patched into the copy before the comparison, so a colour change
				// alone also forces a new pen.
				if (!line.Equals(ref this.m_lastLine) || this.m_penBorder == null)
				{
					pen = line.CreatePen();
					pen.Alignment = PenAlignment.Right;
					this.m_lastLine = line;
				}
			}
			else
			{
				// With neither borders nor a needed pen, a transparent pen is made only if the
				// current pen is missing or visible (alpha not zero).
				if (this.m_penBorder == null || this.m_penBorder.Color.A != 0)
				{
					pen = new Pen(Color.Transparent);
				}
			}
			if (pen != null)
			{
				if (this.m_penBorder != null)
				{
					this.m_penBorder.Dispose();
				}
				this.m_penBorder = pen;
				this.m_flags |= DravoTec.WinForms.Internal.PaintMarkFlags.NewPen;
			}
		}
		private void UpdateMarkerPen()
		{
			if ((this.m_dwTypeProp & DravoTec.WinForms.Internal.GalleryProp.Marker) != 0L)
			{
				// The marker pen is rebuilt when none exists, when the per-point colour or border
				// colour varies, when a border effect is set, or when borders are off.
				if (this.m_penMarker == null || (this.m_dwMultiMask & (DravoTec.WinForms.Internal.MultiFlag.BorderColor | DravoTec.WinForms.Internal.MultiFlag.Color)) != 0 || this.m_attributesThis.borderEffect != BorderEffect.None || !this.m_bBorders)
				{
					// During detection the old pen is replaced without being disposed.
					if (this.m_penMarker != null && !this.m_bDetecting)
					{
						this.m_penMarker.Dispose();
					}
					// With borders off, the marker outline uses the fill colour.
					Color color = this.GetBorderColor(!this.m_bBorders);
					this.m_penMarker = PersistenceHelper.CreatePen(color, (float)this.m_attributesThis.border.width);
					// Sharing one object lets DrawMarkerShape see pen == lightPen and draw a plain
					// outline; Raised gives white highlight edges instead.
					if (this.m_attributesThis.borderEffect != BorderEffect.Raised)
					{
						this.m_penMarkerLeft = this.m_penMarker;
					}
					else
					{
						this.m_penMarkerLeft = Pens.White;
					}
				}
			}
		}
		/// <summary>
		/// Monochrome fill or chart style returns black. Otherwise useFillColor returns the fill
		/// colour, and a border effect derives the colour from the fill colour. With no effect, the
		/// explicit border colour is used.
		/// </summary>
		private Color GetBorderColor(bool useFillColor)
		{
			if (this.m_attributesThis.fillMode == FillMode.Monochrome || this.IsStyle(ChartStyles.Monochrome))
			{
				return Color.Black;
			}
			Color result = this.m_attributesThis.border.color;
			if (useFillColor)
			{
				result = this.m_attributesThis.color;
			}
			else
			{
				if (this.m_attributesThis.borderEffect != BorderEffect.None)
				{
					result = PersistenceHelper.BuildBorderColor(this.m_attributesThis.borderEffect, this.m_attributesThis.color);
				}
			}
			return result;
		}
		public override Pen CreatePen(Line line, DravoTec.WinForms.Internal.ElementColor elementColor)
		{
			// During detection callers receive a clone of the border pen rather than a styled pen.
			if (this.m_bDetecting)
			{
				return PersistenceHelper.ClonePen(this.m_penBorder);
			}
			// Color.Empty is passed unless Monochrome style forces black.
			Color color = Color.Empty;
			if (this.IsStyle(ChartStyles.Monochrome))
			{
				color = Color.Black;
			}
			if (line != null)
			{
				return line.CreatePen(color);
			}
			// With no line, the pen colour comes from the element colour resolved against
			// Color.Empty.
			return new Pen(this.ResolveElementColor(elementColor, Color.Empty));
		}
		public override Pen CreatePenWithDimming(Line line, HighlightState highlight)
		{
			if (this.m_bDetecting)
			{
				return PersistenceHelper.ClonePen(this.m_penBorder);
			}
			// line is dereferenced here, so it must not be null.
			Color color = line.Color;
			if (this.IsStyle(ChartStyles.Monochrome))
			{
				color = Color.Black;
			}
			color = this.GetHighlightedColor(color, highlight);
			Pen pen = line.CreatePen(color);
			// A highlighted line is drawn one unit wider than its style.
			if (highlight == HighlightState.Highlighted)
			{
				pen.Width += 1f;
			}
			return pen;
		}
		public override Pen CreateBorderPen(Color color, BorderEffect effect, out bool hasBorder)
		{
			Pen pen;
			// Pens.Transparent is a shared system pen, so callers should not dispose the NoBorders
			// result.
			if (this.IsFlag(DravoTec.WinForms.Internal.AttributesFlags.NoBorders))
			{
				pen = Pens.Transparent;
				hasBorder = false;
			}
			else
			{
				pen = new Pen(PersistenceHelper.BuildBorderColor(effect, color));
				hasBorder = true;
			}
			return pen;
		}
		/// <summary>
		/// The box spans size = 2*radius+1 starting one pixel up-left of centre-minus-radius; for
		/// x=10, radius=3: size 7, left 6, right 13.
		/// </summary>
		public static void DrawMarkerShape(DravoTec.WinForms.Internal.IGraphicsEx graphics, int x, int y, int radius, MarkerShape shape, Brush fillBrush, Pen pen, Pen lightPen, bool monochrome, Font font, Image image, Color color)
		{
			Brush brush = monochrome ? Brushes.Black : fillBrush;
			int size = 2 * radius + 1;
			int left = x - radius - 1;
			int top = y - radius - 1;
			int right = left + size;
			int bottom = top + size;
			Point[] points;
			// Picture with an image draws the image; Picture without one falls through to the Rect
			// case below.
			if (shape == MarkerShape.Picture && image != null)
			{
				RectangleF rectangle = new Rectangle(x - radius, y - radius, radius * 2 + 1, radius * 2 + 1);
				graphics.DrawImage(image, rectangle);
				return;
			}
			switch (shape)
			{
			case MarkerShape.None:
				return;
			case MarkerShape.Rect:
			case MarkerShape.Picture:
				graphics.FillRectangle(brush, left, top, size, size);
				// Distinct pens give a raised look: light top and left edges inset one pixel, dark
				// bottom and right edges.
				if (pen != lightPen)
				{
					graphics.DrawLine(lightPen, left + 1, top + 1, left + 1, bottom);
					graphics.DrawLine(lightPen, left + 1, top + 1, right, top + 1);
					graphics.DrawLine(pen, left, bottom, right, bottom);
					graphics.DrawLine(pen, right, top, right, bottom);
				}
				else
				{
					graphics.DrawRectangle(pen, left, top, size, size);
				}
				return;
			case MarkerShape.Circle:
				graphics.FillEllipse(brush, left, top, size, size);
				graphics.DrawEllipse(pen, left, top, size, size);
				return;
			case MarkerShape.Triangle:
				points = new Point[3];
				points[0].X = x;
				points[0].Y = y - radius;
				points[1].X = x - radius;
				points[1].Y = y + radius;
				points[2].X = x + radius;
				points[2].Y = y + radius;
				graphics.FillPolygon(brush, points);
				graphics.DrawPolygon(pen, points);
				// The light pen retraces the left edge, from the apex to the bottom-left.
				if (pen != lightPen)
				{
					graphics.DrawLine(lightPen, points[0].X, points[0].Y, points[1].X, points[1].Y);
				}
				return;
			case MarkerShape.Diamond:
				points = new Point[4];
				points[0].X = x;
				points[0].Y = y - radius;
				points[1].X = x + radius;
				points[1].Y = y;
				points[2].X = x;
				points[2].Y = y + radius;
				points[3].X = x - radius;
				points[3].Y = y;
				graphics.FillPolygon(brush, points);
				graphics.DrawPolygon(pen, points);
				if (pen != lightPen)
				{
					graphics.DrawLine(lightPen, points[0].X, points[0].Y + 1, points[3].X + 1, points[3].Y);
				}
				return;
			case MarkerShape.Marble:
				DravoTec.WinForms.Renderer3D.DrawSphereShape(graphics, left, top, size, size, brush, pen, true, color);
				return;
			case MarkerShape.HorizontalLine:
				graphics.FillRectangle(brush, left, y, size + 1, 1);
				// The fill is a one-pixel strip, and the pen draws a two-unit-tall rectangle
				// around it.
				graphics.DrawRectangle(pen, left - 1, y - 1, size + 2, 2);
				return;
			case MarkerShape.VerticalLine:
				graphics.FillRectangle(brush, x, top, 1, size + 1);
				graphics.DrawRectangle(pen, x - 1, top - 1, 2, size + 2);
				return;
			case MarkerShape.Cross:
				// Outlines come first so the one-pixel brush strips are painted over their
				// centres.
				graphics.DrawRectangle(pen, left - 1, y - 1, size + 2, 2);
				graphics.DrawRectangle(pen, x - 1, top - 1, 2, size + 2);
				graphics.FillRectangle(brush, left, y, size + 1, 1);
				graphics.FillRectangle(brush, x, top, 1, size + 1);
				return;
			case MarkerShape.InvertedTriangle:
				points = new Point[3];
				points[0].X = x;
				points[0].Y = y + radius;
				points[1].X = left;
				points[1].Y = top;
				points[2].X = x + radius;
				points[2].Y = top;
				graphics.FillPolygon(brush, points);
				graphics.DrawPolygon(pen, points);
				if (pen != lightPen)
				{
					graphics.DrawLine(lightPen, left + 1, top + 1, points[2].X - 1, top + 1);
				}
				return;
			case MarkerShape.X:
			{
				// Each diagonal is three parallel lines: the brush colour in the middle, outline
				// pens on both sides; the short lines cap the ends.
				Pen brushPen = PersistenceHelper.CreatePenFromBrush(brush);
				graphics.DrawLine(pen, left - 1, top, right - 1, bottom);
				graphics.DrawLine(brushPen, left, top, right, bottom);
				graphics.DrawLine(pen, left + 1, top, right + 1, bottom);
				graphics.DrawLine(pen, right - 1, top, left - 1, bottom);
				graphics.DrawLine(brushPen, right, top, left, bottom);
				graphics.DrawLine(pen, right + 1, top, left + 1, bottom);
				graphics.DrawLine(pen, left - 1, top, left + 1, top);
				graphics.DrawLine(pen, left - 1, bottom, left + 1, bottom);
				graphics.DrawLine(pen, right - 1, top, right + 1, top);
				graphics.DrawLine(pen, right - 1, bottom, right + 1, bottom);
				// brushPen is created here, so it is disposed here.
				brushPen.Dispose();
				return;
			}
			case MarkerShape.Many:
				// Draws three smaller shapes (gray rect, gray circle, filled triangle), each
				// offset by a pixel or two, as one composite icon.
				MarkerPainter.DrawMarkerShape(graphics, x - 1, y - 1, radius - 1, MarkerShape.Rect, Brushes.Gray, Pens.Black, lightPen, monochrome, font, image, color);
				MarkerPainter.DrawMarkerShape(graphics, x + 1, y + 1, radius - 1, MarkerShape.Circle, Brushes.Gray, Pens.Black, lightPen, monochrome, font, image, color);
				MarkerPainter.DrawMarkerShape(graphics, x, y + 2, radius - 1, MarkerShape.Triangle, fillBrush, pen, lightPen, monochrome, font, image, color);
				return;
			}
			// A negative shape value -N draws the single character with code N, centred on (x, y),
			// with the marker font.
			if ((int)shape < 0)
			{
				string text = new string((char)Math.Abs((int)shape), 1);
				StringFormat stringFormat = new StringFormat();
				stringFormat.Alignment = StringAlignment.Center;
				stringFormat.LineAlignment = StringAlignment.Center;
				graphics.DrawString(text, font, brush, x, y, stringFormat);
				stringFormat.Dispose();
			}
		}
		public override void DrawMarker(int x, int y, int z)
		{
			// Uses the attribute marker size as the radius.
			this.DrawMarker(x, y, z, (int)this.m_attributesThis.markerSize);
		}
		public override void DrawMarker(int x, int y, int z, int size)
		{
			if (this.m_attributesThis.markerShape == MarkerShape.None)
			{
				return;
			}
			if (this.m_bDetecting)
			{
				return;
			}
			bool show3D = this.IsFlag(DravoTec.WinForms.Internal.AttributesFlags.Show3D);
			DravoTec.WinForms.Internal.Point3D point3D;
			// When the engine reports that point visible, z is pushed back by the series depth
			// m_zWidth before projection.
			if (this.m_engine3D.IsVisible(0, 0, 100, out point3D))
			{
				z += this.m_zWidth;
			}
			// Show3D projects the 3D point to screen coordinates; otherwise x and y are used as
			// given.
			if (show3D)
			{
				DravoTec.WinForms.Internal.Point3D point3D2;
				point3D2.x = x;
				point3D2.y = y;
				point3D2.z = z;
				Point point = this.m_engine3D.Project(ref point3D2);
				x = point.X;
				y = point.Y;
			}
			MarkerShape shape = MarkerPainter.ResolveMarkerShape(this.m_currentSeries, this.m_attributesThis.markerShape, this.m_attributesThis.fillMode);
			// size is passed as the radius, so the drawn box is 2*size+1 pixels wide.
			MarkerPainter.DrawMarkerShape(this.m_gx, x, y, size, shape, this.m_brushFill, this.m_penMarker, this.m_penMarkerLeft, this.IsStyle(ChartStyles.Monochrome), this.m_markerFont, this.m_attributesThis.image, this.m_attributesThis.color);
		}
		public void DrawSeriesMarker(int x, int y, int radius, int height, bool drawLine)
		{
			MarkerShape shape = MarkerPainter.ResolveMarkerShape(this.m_currentSeries, this.m_attributesThis.markerShape, this.m_attributesThis.fillMode);
			bool isMarker = (this.m_dwTypeProp & DravoTec.WinForms.Internal.GalleryProp.Marker) != 0L;
			// The connecting line is drawn only when drawLine is true; a null pen suppresses it
			// downstream.
			Pen pen = drawLine ? this.m_penBorder : null;
			Brush fillBrush = (this.m_brushFill != null) ? this.m_brushFill : Brushes.Transparent;
			// Marker types use the marker pens; other types use the border pen for both the
			// outline and the light edges.
			Pen outerPen = isMarker ? this.m_penMarker : this.m_penBorder;
			Pen innerPen = isMarker ? this.m_penMarkerLeft : this.m_penBorder;
			Font markerFont = this.m_markerFont;
			// Monochrome style affects only marker types.
			bool isMonochromeMarker = isMarker ? this.IsStyle(ChartStyles.Monochrome) : false;
			Image image = this.m_attributesThis.image;
			Color color = this.m_attributesThis.color;
			MarkerPainter.DrawMarkerShapeSized(this.m_gx, shape, x, y, radius, height, pen, fillBrush, outerPen, innerPen, markerFont, isMonochromeMarker, image, color);
		}
		public static void DrawMarkerShapeSized(DravoTec.WinForms.Internal.IGraphicsEx graphics, MarkerShape shape, int x, int y, int radius, int height, Pen linePen, Brush fillBrush, Pen pen, Pen lightPen, Font font, bool monochrome, Image image, Color color)
		{
			if (height != 0)
			{
				// A non-zero height draws only a filled bar, ignoring shape; radius 4, height 6
				// gives an 8x6 rectangle at (x-4, y-3).
				graphics.FillRectangle(fillBrush, x - radius, y - height / 2, radius * 2, height);
				return;
			}
			if (shape != MarkerShape.Picture && linePen != null && (int)shape >= 0)
			{
				// The line spans three radii; radius 6 draws from x-9 to x+9, and the marker then
				// shrinks to radius 3.
				graphics.DrawLine(linePen, x - radius * 3 / 2, y, x + radius * 3 / 2, y);
				radius /= 2;
			}
			if (shape != MarkerShape.None)
			{
				MarkerPainter.DrawMarkerShape(graphics, x, y, radius, shape, fillBrush, pen, lightPen, monochrome, font, image, color);
			}
		}
		public static MarkerShape ResolveMarkerShape(int series, MarkerShape shape, FillMode fillMode)
		{
			// Many cycles through shapes 1 to 11 by series index; series 13 gives shape 3.
			if (shape == MarkerShape.Many)
			{
				shape = (MarkerShape)(1 + series % 11);
			}
			if (shape == MarkerShape.Marble)
			{
				// Marble needs a solid fill; any other mode draws a plain circle.
				if (fillMode != FillMode.Solid)
				{
					shape = MarkerShape.Circle;
				}
			}
			return shape;
		}
	}
}
