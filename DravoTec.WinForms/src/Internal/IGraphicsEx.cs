// The drawing surface of the chart: the calls of System.Drawing.Graphics plus the chart's own.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace DravoTec.WinForms.Internal
{
	/// <summary>What a drawing surface can do beyond plain drawing.</summary>
	[Flags]
	public enum GraphicsExCaps
	{
		/// <summary>
		/// No capability beyond plain drawing.
		/// </summary>
		None = 0,
		/// <summary>
		/// The surface draws curves itself through DrawCurve; GraphicsEx reports this bit.
		/// </summary>
		NativeCurve = 0x1,
		/// <summary>
		/// Values are single bits so they combine; NativeCurve | PathCurve is 0x3.
		/// </summary>
		PathCurve = 0x2,
	}

	/// <summary>The drawing surface the chart paints on.</summary>
	public interface IGraphicsEx : IDisposable
	{
		/// <summary>
		/// The underlying Graphics; in GraphicsEx, the one it wraps.
		/// </summary>
		Graphics Graphics { get; }
		/// <summary>
		/// In GraphicsEx, setting this changes SmoothingMode and TextRenderingHint, and possibly
		/// CompositingQuality, on the underlying Graphics.
		/// </summary>
		SmoothFlags Smooth { get; set; }
		Region Clip { get; set; }
		Matrix Transform { get; set; }
		/// <summary>
		/// GraphicsEx only stores it; RenderToolBarCommand sets it to the UI object or the command
		/// id.
		/// </summary>
		object CurrentObject { get; set; }
		/// <summary>
		/// A flags value: test one capability with &amp; rather than ==, since more than one bit
		/// may be set.
		/// </summary>
		GraphicsExCaps Caps { get; }
		float GetFontHeight(Font font);
		/// <summary>
		/// In GraphicsEx this draws the same outline as DrawPolygon.
		/// </summary>
		void DrawPolygonBorder(Pen pen, Point[] points);
		/// <summary>
		/// Angle is in degrees, positive turning clockwise as with Graphics.RotateTransform, and
		/// the text starts at point.
		/// </summary>
		void DrawStringAngle(string text, Font font, Brush brush, Point point, StringFormat format, float angle);
		/// <summary>
		/// Turns about the centre of rect, computed with integer division.
		/// </summary>
		void DrawStringAngle(string text, Font font, Brush brush, Rectangle rect, StringFormat format, float angle);
		/// <summary>
		/// Turns about origin, which need not lie inside rect; the text is laid out in rect before
		/// turning.
		/// </summary>
		void DrawStringAngle(string text, Font font, Brush brush, Rectangle rect, StringFormat format, float angle, Point origin);
		/// <summary>
		/// In GraphicsEx this only sets CurrentObject and paints nothing.
		/// </summary>
		void RenderToolBarCommand(int commandId, IUIObject uiObject, Rectangle rect);
		/// <summary>
		/// The members from here on mirror System.Drawing.Graphics overloads with the same names
		/// and arguments.
		/// </summary>
		void DrawLine(Pen pen, int x1, int y1, int x2, int y2);
		void DrawLine(Pen pen, float x1, float y1, float x2, float y2);
		void DrawLine(Pen pen, Point pt1, Point pt2);
		void DrawLine(Pen pen, PointF pt1, PointF pt2);
		void DrawLines(Pen pen, Point[] points);
		void FillRectangle(Brush brush, Rectangle rect);
		void FillRectangle(Brush brush, RectangleF rect);
		void FillRectangle(Brush brush, int x, int y, int width, int height);
		void FillRectangle(Brush brush, float x, float y, float width, float height);
		void DrawRectangle(Pen pen, Rectangle rect);
		void DrawRectangle(Pen pen, int x, int y, int width, int height);
		void DrawRectangle(Pen pen, float x, float y, float width, float height);
		void DrawString(string s, Font font, Brush brush, PointF point);
		void DrawString(string s, Font font, Brush brush, RectangleF layoutRectangle);
		void DrawString(string s, Font font, Brush brush, float x, float y);
		void DrawString(string s, Font font, Brush brush, PointF point, StringFormat format);
		void DrawString(string s, Font font, Brush brush, RectangleF layoutRectangle, StringFormat format);
		void DrawString(string s, Font font, Brush brush, float x, float y, StringFormat format);
		SizeF MeasureString(string text, Font font);
		SizeF MeasureString(string text, Font font, int width);
		SizeF MeasureString(string text, Font font, int width, StringFormat format);
		SizeF MeasureString(string text, Font font, SizeF layoutArea, StringFormat stringFormat);
		SizeF MeasureString(string text, Font font, PointF origin, StringFormat stringFormat);
		void DrawImage(Image image, Point point);
		void DrawImage(Image image, Rectangle rect);
		void DrawImage(Image image, RectangleF rect);
		void DrawImage(Image image, Point[] destPoints);
		void DrawImage(Image image, int x, int y);
		void DrawImage(Image image, int x, int y, int width, int height);
		void DrawImage(Image image, Rectangle destRect, Rectangle srcRect, GraphicsUnit srcUnit);
		void DrawImage(Image image, Rectangle destRect, int srcX, int srcY, int srcWidth, int srcHeight, GraphicsUnit srcUnit);
		void DrawImage(Image image, Rectangle destRect, int srcX, int srcY, int srcWidth, int srcHeight, GraphicsUnit srcUnit, System.Drawing.Imaging.ImageAttributes imageAttr);
		void DrawImageUnscaled(Image image, int x, int y);
		void FillPolygon(Brush brush, Point[] points);
		void FillPolygon(Brush brush, PointF[] points);
		void DrawPolygon(Pen pen, Point[] points);
		void DrawPolygon(Pen pen, PointF[] points);
		void DrawArc(Pen pen, int x, int y, int width, int height, float startAngle, float sweepAngle);
		void DrawArc(Pen pen, float x, float y, float width, float height, float startAngle, float sweepAngle);
		void DrawArc(Pen pen, Rectangle rect, float startAngle, float sweepAngle);
		/// <summary>
		/// The double-angle overloads are narrowed to float in GraphicsEx.
		/// </summary>
		void DrawArc(Pen pen, int x, int y, int width, int height, double startAngle, double sweepAngle);
		void FillPie(Brush brush, Rectangle rect, float startAngle, float sweepAngle);
		void FillPie(Brush brush, Rectangle rect, double startAngle, double sweepAngle);
		/// <summary>
		/// Copies the srcRect part of image, unscaled, to (x, y).
		/// </summary>
		void DrawImage(Image image, int x, int y, Rectangle srcRect);
		void FillPie(Brush brush, int x, int y, int width, int height, float startAngle, float sweepAngle);
		void DrawPie(Pen pen, Rectangle rect, float startAngle, float sweepAngle);
		void FillPath(Brush brush, GraphicsPath path);
		void DrawPath(Pen pen, GraphicsPath path);
		void FillEllipse(Brush brush, Rectangle rect);
		void FillEllipse(Brush brush, int x, int y, int width, int height);
		void FillEllipse(Brush brush, float x, float y, float width, float height);
		void DrawEllipse(Pen pen, Rectangle rect);
		void DrawEllipse(Pen pen, int x, int y, int width, int height);
		void DrawEllipse(Pen pen, float x, float y, float width, float height);
		void DrawCurve(Pen pen, Point[] points, int offset, int numberOfSegments, float tension);
		void DrawCurve(Pen pen, Point[] points);
		void FillRegion(Brush brush, Region region);
		/// <summary>
		/// SetClip with only a rectangle replaces the clip, IntersectClip narrows it, and ResetClip
		/// removes it.
		/// </summary>
		void SetClip(Rectangle rect);
		void SetClip(Rectangle rect, CombineMode combineMode);
		void SetClip(Region region, CombineMode combineMode);
		void ResetClip();
		void IntersectClip(Rectangle rect);
		void TranslateTransform(float dx, float dy);
		void TranslateTransform(float dx, float dy, MatrixOrder order);
		void ScaleTransform(float sx, float sy, MatrixOrder order);
		void RotateTransform(float angle);
		void ResetTransform();
		/// <summary>
		/// Save and Restore must pair; as with Graphics, restoring a state also drops any states
		/// saved after it.
		/// </summary>
		GraphicsState Save();
		void Restore(GraphicsState gstate);
	}
}
