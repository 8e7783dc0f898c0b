/*
 * Paints a chart marker as a dotted vertical line, 3 pixels wide, at the annotation's X position,
 * with a label at the top. The color and text are fixed at construction.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms.Annotation
{
    public class AnnotationTextMarker : AnnotationTextExtended
    {
        private readonly Color _color;
        private readonly string _text;
        private float _lastValidHeight;

        public AnnotationTextMarker(Color color, string text)
            : base()
        {
            _color = color;
            _text = text;
        }

        protected override void IntPaint(IGraphicsEx gx, bool hitTest, Rectangle r)
        {
            // Workaround for the Whole chart doesn't have a height issue when creating an image. (height = 160000)
            if (gx.Graphics.VisibleClipBounds.Height < 4000)
            {
                // Only clip heights below 4000 are stored. Larger ones reuse the last stored
                // height, which is 0 until a normal paint has happened, so the first oversized
                // paint draws a line with no length.
                _lastValidHeight = gx.Graphics.VisibleClipBounds.Height;
            }

            using (var font = new Font(MyFont.FontFamily, 10,FontStyle.Regular))
            using (var brush = new SolidBrush(_color))
            using (Pen p = new Pen(_color, 3))
            {
                p.DashStyle = DashStyle.Dot;
                gx.DrawLine(p, r.X, 0, r.X, _lastValidHeight);
                // The label is drawn 15 pixels left of the line, at the top edge.
                gx.Graphics.DrawString(_text, font, brush, r.X - 15, 0);
            }
        }
    }
}
