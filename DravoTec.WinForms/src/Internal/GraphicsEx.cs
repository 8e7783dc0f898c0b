// The drawing surface over a System.Drawing.Graphics, with smoothing, rotated text and the object being drawn.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace DravoTec.WinForms.Internal
{
	/// <summary>
	/// Draws on a Graphics. Smooth sets antialiasing of lines and text; CurrentObject names the
	/// chart object being drawn, so hit testing can tell what is under a point.
	/// </summary>
	public class GraphicsEx : IGraphicsEx
	{
		/// <summary>
		/// Every call on this surface goes to this Graphics; it is fixed at construction.
		/// </summary>
		private readonly Graphics graphics;
		/// <summary>
		/// When true, Dispose also disposes the wrapped Graphics; the one-argument constructor
		/// passes false, so a Graphics lent by a caller stays the caller's to dispose.
		/// </summary>
		private readonly bool owned;
		/// <summary>
		/// Kept so the getter returns the flags exactly as set, since several flag combinations map
		/// onto the same Graphics settings and could not be read back from them.
		/// </summary>
		private SmoothFlags smooth;

		/// <summary>
		/// Wraps without taking ownership; Dispose will leave the Graphics alone.
		/// </summary>
		public GraphicsEx(Graphics graphics) : this(graphics, false)
		{
		}

		/// <summary>
		/// owned decides whether Dispose ends the life of graphics too.
		/// </summary>
		public GraphicsEx(Graphics graphics, bool owned)
		{
			this.graphics = graphics;
			this.owned = owned;
		}

		/// <summary>
		/// Gives callers the wrapped instance for calls not on the interface; transform or clip
		/// changes made through it also affect every later call here.
		/// </summary>
		public Graphics Graphics
		{
			get { return graphics; }
		}

		/// <summary>
		/// Setting this changes up to three rendering settings on the wrapped Graphics at once.
		/// </summary>
		public SmoothFlags Smooth
		{
			get { return smooth; }
			set
			{
				smooth = value;
				// Any one of Lines, AntiAlias or High turns on antialiased shapes; for example
				// Smooth = Text alone leaves SmoothingMode at Default.
				graphics.SmoothingMode = (value & (SmoothFlags.Lines | SmoothFlags.AntiAlias | SmoothFlags.High)) != 0 ? SmoothingMode.AntiAlias : SmoothingMode.Default;
				// Text has its own bit, so shapes and text can be smoothed independently.
				graphics.TextRenderingHint = (value & SmoothFlags.Text) != 0 ? TextRenderingHint.AntiAlias : TextRenderingHint.SystemDefault;
				// CompositingQuality is only ever raised here and never put back; clearing the
				// flag later leaves HighQuality set on this Graphics.
				if ((value & SmoothFlags.CompositingHighQuality) != 0)
					graphics.CompositingQuality = CompositingQuality.HighQuality;
			}
		}

		/// <summary>
		/// Reads and writes the wrapped Graphics clip directly; SetClip, IntersectClip and
		/// ResetClip below change the same clip.
		/// </summary>
		public Region Clip
		{
			get { return graphics.Clip; }
			set { graphics.Clip = value; }
		}

		/// <summary>
		/// Setting replaces the whole matrix; the DrawStringAngle methods save and restore around
		/// their own changes so they leave it as found.
		/// </summary>
		public Matrix Transform
		{
			get { return graphics.Transform; }
			set { graphics.Transform = value; }
		}

		/// <summary>
		/// Only stored here; RenderToolBarCommand is the one member of this class that writes it,
		/// and none reads it.
		/// </summary>
		public object CurrentObject { get; set; }

		/// <summary>
		/// Constant for every GraphicsEx: NativeCurve is reported and PathCurve is not.
		/// </summary>
		public GraphicsExCaps Caps
		{
			get { return GraphicsExCaps.NativeCurve; }
		}

		/// <summary>
		/// Measured against this Graphics, so the result follows its resolution and page unit
		/// rather than the font alone.
		/// </summary>
		public float GetFontHeight(Font font)
		{
			return font.GetHeight(graphics);
		}

		/// <summary>Draws the outline of a polygon that was filled.</summary>
		public void DrawPolygonBorder(Pen pen, Point[] points)
		{
			// For this surface a border is drawn exactly as DrawPolygon draws it.
			graphics.DrawPolygon(pen, points);
		}

		/// <summary>Draws text turned by angle degrees around point.</summary>
		public void DrawStringAngle(string text, Font font, Brush brush, Point point, StringFormat format, float angle)
		{
			// Saving first lets Restore put back the caller's transform whatever it was; without
			// it the rotation would apply to everything drawn afterwards.
			GraphicsState state = graphics.Save();
			// Moving the origin to point before rotating makes the turn happen about point, and
			// text drawn at (0, 0) then starts there.
			graphics.TranslateTransform(point.X, point.Y);
			graphics.RotateTransform(angle);
			graphics.DrawString(text, font, brush, 0, 0, format);
			graphics.Restore(state);
		}

		/// <summary>Draws text in rect turned by angle degrees around the rectangle's centre.</summary>
		public void DrawStringAngle(string text, Font font, Brush brush, Rectangle rect, StringFormat format, float angle)
		{
			// The centre uses integer division: rect (10, 20, 101, 50) turns about (60, 45).
			DrawStringAngle(text, font, brush, rect, format, angle, new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2));
		}

		/// <summary>Draws text in rect turned by angle degrees around origin.</summary>
		public void DrawStringAngle(string text, Font font, Brush brush, Rectangle rect, StringFormat format, float angle, Point origin)
		{
			GraphicsState state = graphics.Save();
			// Each call prepends, so a point is first moved by -origin, then rotated, then moved
			// back; the net effect is a turn about origin while rect keeps its own coordinates for
			// layout.
			graphics.TranslateTransform(origin.X, origin.Y);
			graphics.RotateTransform(angle);
			graphics.TranslateTransform(-origin.X, -origin.Y);
			graphics.DrawString(text, font, brush, rect, format);
			graphics.Restore(state);
		}

		/// <summary>Marks the toolbar command drawn next as the current object.</summary>
		public void RenderToolBarCommand(int commandId, IUIObject uiObject, Rectangle rect)
		{
			// Nothing is painted; CurrentObject becomes uiObject when one is given, otherwise the
			// boxed commandId.
			CurrentObject = uiObject != null ? uiObject : commandId;
		}

		public void Dispose()
		{
			// Only an owned Graphics is disposed; a lent one stays usable by its owner.
			if (owned)
				graphics.Dispose();
		}

		/// <summary>
		/// From here on each member hands its arguments unchanged to the Graphics call of the same
		/// name, except where a comment says otherwise.
		/// </summary>
		public void DrawLine(Pen pen, int x1, int y1, int x2, int y2)
		{
			graphics.DrawLine(pen, x1, y1, x2, y2);
		}

		public void DrawLine(Pen pen, float x1, float y1, float x2, float y2)
		{
			graphics.DrawLine(pen, x1, y1, x2, y2);
		}

		public void DrawLine(Pen pen, Point pt1, Point pt2)
		{
			graphics.DrawLine(pen, pt1, pt2);
		}

		public void DrawLine(Pen pen, PointF pt1, PointF pt2)
		{
			graphics.DrawLine(pen, pt1, pt2);
		}

		public void DrawLines(Pen pen, Point[] points)
		{
			graphics.DrawLines(pen, points);
		}

		public void FillRectangle(Brush brush, Rectangle rect)
		{
			graphics.FillRectangle(brush, rect);
		}

		public void FillRectangle(Brush brush, RectangleF rect)
		{
			graphics.FillRectangle(brush, rect);
		}

		public void FillRectangle(Brush brush, int x, int y, int width, int height)
		{
			graphics.FillRectangle(brush, x, y, width, height);
		}

		public void FillRectangle(Brush brush, float x, float y, float width, float height)
		{
			graphics.FillRectangle(brush, x, y, width, height);
		}

		public void DrawRectangle(Pen pen, Rectangle rect)
		{
			graphics.DrawRectangle(pen, rect);
		}

		public void DrawRectangle(Pen pen, int x, int y, int width, int height)
		{
			graphics.DrawRectangle(pen, x, y, width, height);
		}

		public void DrawRectangle(Pen pen, float x, float y, float width, float height)
		{
			graphics.DrawRectangle(pen, x, y, width, height);
		}

		public void DrawString(string s, Font font, Brush brush, PointF point)
		{
			graphics.DrawString(s, font, brush, point);
		}

		public void DrawString(string s, Font font, Brush brush, RectangleF layoutRectangle)
		{
			graphics.DrawString(s, font, brush, layoutRectangle);
		}

		public void DrawString(string s, Font font, Brush brush, float x, float y)
		{
			graphics.DrawString(s, font, brush, x, y);
		}

		public void DrawString(string s, Font font, Brush brush, PointF point, StringFormat format)
		{
			graphics.DrawString(s, font, brush, point, format);
		}

		public void DrawString(string s, Font font, Brush brush, RectangleF layoutRectangle, StringFormat format)
		{
			graphics.DrawString(s, font, brush, layoutRectangle, format);
		}

		public void DrawString(string s, Font font, Brush brush, float x, float y, StringFormat format)
		{
			graphics.DrawString(s, font, brush, x, y, format);
		}

		public SizeF MeasureString(string text, Font font)
		{
			return graphics.MeasureString(text, font);
		}

		public SizeF MeasureString(string text, Font font, int width)
		{
			return graphics.MeasureString(text, font, width);
		}

		public SizeF MeasureString(string text, Font font, int width, StringFormat format)
		{
			return graphics.MeasureString(text, font, width, format);
		}

		public SizeF MeasureString(string text, Font font, SizeF layoutArea, StringFormat stringFormat)
		{
			return graphics.MeasureString(text, font, layoutArea, stringFormat);
		}

		public SizeF MeasureString(string text, Font font, PointF origin, StringFormat stringFormat)
		{
			return graphics.MeasureString(text, font, origin, stringFormat);
		}

		public void DrawImage(Image image, Point point)
		{
			graphics.DrawImage(image, point);
		}

		public void DrawImage(Image image, Rectangle rect)
		{
			graphics.DrawImage(image, rect);
		}

		public void DrawImage(Image image, RectangleF rect)
		{
			graphics.DrawImage(image, rect);
		}

		public void DrawImage(Image image, Point[] destPoints)
		{
			graphics.DrawImage(image, destPoints);
		}

		public void DrawImage(Image image, int x, int y)
		{
			graphics.DrawImage(image, x, y);
		}

		public void DrawImage(Image image, int x, int y, int width, int height)
		{
			graphics.DrawImage(image, x, y, width, height);
		}

		public void DrawImage(Image image, Rectangle destRect, Rectangle srcRect, GraphicsUnit srcUnit)
		{
			graphics.DrawImage(image, destRect, srcRect, srcUnit);
		}

		public void DrawImage(Image image, Rectangle destRect, int srcX, int srcY, int srcWidth, int srcHeight, GraphicsUnit srcUnit)
		{
			graphics.DrawImage(image, destRect, srcX, srcY, srcWidth, srcHeight, srcUnit);
		}

		public void DrawImage(Image image, Rectangle destRect, int srcX, int srcY, int srcWidth, int srcHeight, GraphicsUnit srcUnit, System.Drawing.Imaging.ImageAttributes imageAttr)
		{
			graphics.DrawImage(image, destRect, srcX, srcY, srcWidth, srcHeight, srcUnit, imageAttr);
		}

		public void DrawImageUnscaled(Image image, int x, int y)
		{
			graphics.DrawImageUnscaled(image, x, y);
		}

		public void FillPolygon(Brush brush, Point[] points)
		{
			graphics.FillPolygon(brush, points);
		}

		public void FillPolygon(Brush brush, PointF[] points)
		{
			graphics.FillPolygon(brush, points);
		}

		public void DrawPolygon(Pen pen, Point[] points)
		{
			graphics.DrawPolygon(pen, points);
		}

		public void DrawPolygon(Pen pen, PointF[] points)
		{
			graphics.DrawPolygon(pen, points);
		}

		public void DrawArc(Pen pen, int x, int y, int width, int height, float startAngle, float sweepAngle)
		{
			graphics.DrawArc(pen, x, y, width, height, startAngle, sweepAngle);
		}

		public void DrawArc(Pen pen, float x, float y, float width, float height, float startAngle, float sweepAngle)
		{
			graphics.DrawArc(pen, x, y, width, height, startAngle, sweepAngle);
		}

		public void DrawArc(Pen pen, Rectangle rect, float startAngle, float sweepAngle)
		{
			graphics.DrawArc(pen, rect, startAngle, sweepAngle);
		}

		public void DrawArc(Pen pen, int x, int y, int width, int height, double startAngle, double sweepAngle)
		{
			// Angles arrive as double and are narrowed to float, the type Graphics.DrawArc takes,
			// so precision beyond float is dropped.
			graphics.DrawArc(pen, x, y, width, height, (float)startAngle, (float)sweepAngle);
		}

		public void FillPie(Brush brush, Rectangle rect, float startAngle, float sweepAngle)
		{
			graphics.FillPie(brush, rect, startAngle, sweepAngle);
		}

		public void FillPie(Brush brush, Rectangle rect, double startAngle, double sweepAngle)
		{
			// Same narrowing to float as the double DrawArc overload.
			graphics.FillPie(brush, rect, (float)startAngle, (float)sweepAngle);
		}

		public void DrawImage(Image image, int x, int y, Rectangle srcRect)
		{
			// Copies the srcRect part of image to (x, y) at its pixel size: srcRect (16, 0, 16,
			// 16) with x = 100, y = 50 lands on (100, 50, 16, 16).
			graphics.DrawImage(image, new Rectangle(x, y, srcRect.Width, srcRect.Height), srcRect, GraphicsUnit.Pixel);
		}

		public void FillPie(Brush brush, int x, int y, int width, int height, float startAngle, float sweepAngle)
		{
			graphics.FillPie(brush, x, y, width, height, startAngle, sweepAngle);
		}

		public void DrawPie(Pen pen, Rectangle rect, float startAngle, float sweepAngle)
		{
			graphics.DrawPie(pen, rect, startAngle, sweepAngle);
		}

		public void FillPath(Brush brush, GraphicsPath path)
		{
			graphics.FillPath(brush, path);
		}

		public void DrawPath(Pen pen, GraphicsPath path)
		{
			graphics.DrawPath(pen, path);
		}

		public void FillEllipse(Brush brush, Rectangle rect)
		{
			graphics.FillEllipse(brush, rect);
		}

		public void FillEllipse(Brush brush, int x, int y, int width, int height)
		{
			graphics.FillEllipse(brush, x, y, width, height);
		}

		public void FillEllipse(Brush brush, float x, float y, float width, float height)
		{
			graphics.FillEllipse(brush, x, y, width, height);
		}

		public void DrawEllipse(Pen pen, Rectangle rect)
		{
			graphics.DrawEllipse(pen, rect);
		}

		public void DrawEllipse(Pen pen, int x, int y, int width, int height)
		{
			graphics.DrawEllipse(pen, x, y, width, height);
		}

		public void DrawEllipse(Pen pen, float x, float y, float width, float height)
		{
			graphics.DrawEllipse(pen, x, y, width, height);
		}

		public void DrawCurve(Pen pen, Point[] points, int offset, int numberOfSegments, float tension)
		{
			graphics.DrawCurve(pen, points, offset, numberOfSegments, tension);
		}

		public void DrawCurve(Pen pen, Point[] points)
		{
			graphics.DrawCurve(pen, points);
		}

		public void FillRegion(Brush brush, Region region)
		{
			graphics.FillRegion(brush, region);
		}

		/// <summary>
		/// Replaces the current clip with rect, whereas IntersectClip narrows the existing one.
		/// </summary>
		public void SetClip(Rectangle rect)
		{
			graphics.SetClip(rect);
		}

		public void SetClip(Rectangle rect, CombineMode combineMode)
		{
			graphics.SetClip(rect, combineMode);
		}

		public void SetClip(Region region, CombineMode combineMode)
		{
			graphics.SetClip(region, combineMode);
		}

		public void ResetClip()
		{
			graphics.ResetClip();
		}

		public void IntersectClip(Rectangle rect)
		{
			graphics.IntersectClip(rect);
		}

		public void TranslateTransform(float dx, float dy)
		{
			graphics.TranslateTransform(dx, dy);
		}

		public void TranslateTransform(float dx, float dy, MatrixOrder order)
		{
			graphics.TranslateTransform(dx, dy, order);
		}

		public void ScaleTransform(float sx, float sy, MatrixOrder order)
		{
			graphics.ScaleTransform(sx, sy, order);
		}

		public void RotateTransform(float angle)
		{
			graphics.RotateTransform(angle);
		}

		public void ResetTransform()
		{
			graphics.ResetTransform();
		}

		/// <summary>
		/// Restore with a state returned here puts back the transform, clip and quality settings
		/// changed since the save.
		/// </summary>
		public GraphicsState Save()
		{
			return graphics.Save();
		}

		public void Restore(GraphicsState gstate)
		{
			graphics.Restore(gstate);
		}
	}
}
