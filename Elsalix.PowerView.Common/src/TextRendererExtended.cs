/*
 * Draws and measures text in Windows Forms in three ways: centered rotated text through GDI+, a
 * markup where ^ or _ raises or lowers the next single character in a smaller font, and text laid
 * out one character at a time with extra spacing. Measuring the markup reuses the drawing path on
 * a 1x1 bitmap, so drawing and measuring follow the same layout. Segments are measured and drawn
 * with NoPadding so adjacent pieces join without gaps. The running Rectangle carries the pen
 * position from one segment to the next.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Elsalix.PowerView.Common
{
    public class TextRendererExtended
    {
        static readonly char[] Delimiters = { '^', '_' };
        /// <summary>
        /// Pixel shifts up for superscript and down for subscript; each is undone after its
        /// character so later text returns to the baseline.
        /// </summary>
        const int _superscriptOffset = 2;
        const int _subscriptOffset = 3;


        public static void DrawStringRotated(Graphics graphics, string text, Font font, Color foreColor, RectangleF bounds, double rotationAngle)
        {
            using (var format = new StringFormat())
            using (var brush = new SolidBrush(foreColor))
            {
                format.Alignment = StringAlignment.Center;
                format.Trimming = StringTrimming.None;

                float textSize = graphics.MeasureString(text, font).Width;
                float fontHeight = graphics.MeasureString(text, font).Height;

                double rotationAngleInRadians = (rotationAngle / 180f) * Math.PI;
                // Moves the origin so the rotated text box is centered in bounds. At 0° this gives
                // X + (Width - textWidth)/2 and Y + (Height - fontHeight)/2. At 90° (sin 1, cos 0)
                // it gives X + (Width + fontHeight)/2 and Y + (Height - textWidth)/2, because the
                // text then runs downward from the origin and extends to its left.
                graphics.TranslateTransform(bounds.X + (bounds.Width + (float)(fontHeight * Math.Sin(rotationAngleInRadians)) - (float)(textSize * Math.Cos(rotationAngleInRadians))) / 2, bounds.Y + (bounds.Height - (float)(fontHeight * Math.Cos(rotationAngleInRadians)) - (float)(textSize * Math.Sin(rotationAngleInRadians))) / 2);
                graphics.RotateTransform((float)rotationAngle);
                graphics.DrawString(text, font, brush, 0, 0);
                // Sets the transform back to identity, which also drops any transform the caller
                // had applied before.
                graphics.ResetTransform();
            }
        }

        public static void DrawStringExpression(Graphics g, string text, Font font, Point location, Color color,
            TextFormatFlags flags, bool parsePlaceholders = true)
        {
            if (text == null)
                return;

            DrawAndMeasureStringExpression(g, text, font, location, color, flags, parsePlaceholders);
        }

        private static Rectangle DrawAndMeasureStringExpression(Graphics g, string text, Font font, Point location, Color color,
            TextFormatFlags flags, bool parsePlaceholders)
        {
            // Layout starts 2 px right of location; width and height are replaced by each rendered
            // segment.
            Rectangle bounds = new Rectangle(location.X + 2, location.Y, 1, 1);

            // Both fonts are 2 points smaller, so font.Size must be above 2, because the Font
            // constructor rejects a size of zero or less.
            using (Font smallFont = new Font(font.FontFamily, font.Size - 2f, font.Style))
            using (var smallFontWithSubscript = new Font(font.FontFamily, font.Size - 2f, font.Style))
            {
                while (!string.IsNullOrEmpty(text))
                {
                    int delimiter = -1;
                    if (parsePlaceholders)
                        delimiter = text.IndexOfAny(Delimiters);
                    if (delimiter != -1)
                    {
                        //Handling escaped characters
                        if (text.Length > delimiter + 1 && text[delimiter] == text[delimiter + 1])
                        {
                            //This is escaped character
                            string escapedText = text.Substring(0, delimiter + 1);
                            // A doubled delimiter prints once: for "a^^b" the text "a^" is drawn
                            // and "b" remains.
                            text = text.Substring(delimiter + 2);

                            bounds = RenderNormal(g, escapedText, bounds, font, color, flags);
                        }
                        else
                        {
                            //This is placeholder
                            string normalText = text.Substring(0, delimiter);
                            bounds = RenderNormal(g, normalText, bounds, font, color, flags);

                            // Only the one character after the delimiter is raised or lowered:
                            // "x^2y" draws "x", a superscript "2", then continues with "y". A
                            // delimiter at the very end is dropped.
                            if (text.Length > delimiter + 1)
                            {
                                switch (text[delimiter])
                                {
                                    case '^':
                                        bounds = RenderSuper(g, text.Substring(delimiter + 1, 1), bounds, smallFont, color, flags);
                                        break;
                                    case '_':
                                        bounds = RenderSub(g, text.Substring(delimiter + 1, 1), bounds, smallFontWithSubscript, color, flags);
                                        break;
                                }
                            }

                            if (text.Length > delimiter + 2)
                                text = text.Substring(delimiter + 2);
                            else
                                text = null;
                        }
                    }
                    else
                    {
                        bounds = RenderNormal(g, text, bounds, font, color, flags);
                        text = null;
                    }
                }

                // The width counts from location.X, so it includes the 2 px start and the 1 px
                // each superscript or subscript adds; the height is that of the last segment only.
                return new Rectangle(location.X + 2, location.Y, bounds.X - location.X, bounds.Height);
            }
        }

        public static Size MeasureStringExpression(string text, Font font, TextFormatFlags flags, bool parsePlaceholders = true)
        {
            if (text == null)
                return Size.Empty;

            Rectangle bounds;
            using (Bitmap bitmap = new Bitmap(1, 1))
            {
                // Draws the expression onto a throwaway bitmap only to obtain the resulting
                // bounds.
                Graphics g = Graphics.FromImage(bitmap);
                bounds = DrawAndMeasureStringExpression(g, text, font, new Point(1, 1), Color.Black, flags, parsePlaceholders);
            }

            return bounds.Size;
        }

        /// <summary>
        /// Renders token as superscript
        /// </summary>
        private static Rectangle RenderSuper(Graphics g, string token, Rectangle bounds, Font smallFont, Color color, TextFormatFlags baseFlags)
        {
            // Shifts 1 px right and up, draws in the smaller font, then restores the vertical
            // position while keeping the horizontal advance.
            bounds.Offset(1, -_superscriptOffset);
            bounds = RenderNormal(g, token, bounds, smallFont, color, baseFlags);
            bounds.Offset(0, _superscriptOffset);

            return bounds;
        }

        private static Rectangle RenderSub(Graphics g, string token, Rectangle bounds, Font smallFont, Color color, TextFormatFlags baseFlags)
        {
            bounds.Offset(1, _subscriptOffset);
            bounds = RenderNormal(g, token, bounds, smallFont, color, baseFlags);
            bounds.Offset(0, -_subscriptOffset);

            return bounds;
        }

        /// <summary>
        /// Renders normal text and adds color. Updates bounds (x) accordingly.
        /// </summary>
        private static Rectangle RenderNormal(Graphics g, string token, Rectangle bounds, Font font, Color color, TextFormatFlags baseFlags)
        {
            //it's important to be no padding as it will mess up our style compositions
            TextFormatFlags flags = baseFlags | TextFormatFlags.NoPadding;

            // The proposed size is unbounded, so the measurement is not limited by a box.
            Size proposedSize = new Size(int.MaxValue, int.MaxValue);
            Size measuredSize = TextRenderer.MeasureText(g, token, font, proposedSize, flags);
            bounds = new Rectangle(bounds.Location, measuredSize);

            TextRenderer.DrawText(g, token, font, bounds, color, flags);

            // The returned rectangle has the token's size and starts where the next token goes.
            bounds.Offset(measuredSize.Width, 0);

            return bounds;
        }



        public static Size DrawStringWithKerning(Graphics graphics, string text, Font font,
            Rectangle rectangle, Color color, TextFormatFlags baseFlags, int kerning)
        {
            // Colors with any transparency are drawn through Graphics.DrawString with a brush;
            // opaque ones through TextRenderer.
            bool renderWithGdi = color.A < 255;

            //it's important to be no padding as it will mess up our style compositions
            TextFormatFlags flags = baseFlags | TextFormatFlags.NoPadding;

            Size proposedSize = new Size(int.MaxValue, int.MaxValue);

            Rectangle initRect = rectangle;
            rectangle.Height = 0;

            using (Brush brush = new SolidBrush(color))
            {
                for (int i = 0; i < text.Length; i++)
                {
                    string token = text[i].ToString();
                    Size measuredSize = TextRenderer.MeasureText(graphics, token, font, proposedSize, flags);

                    rectangle.Height = measuredSize.Height;
                    if (rectangle.Height < measuredSize.Height)
                        rectangle.Height = measuredSize.Height;

                    //Handling character drawing (we prefer drawing with GDI if alpha is present)
                    if (renderWithGdi)
                    {
                        graphics.DrawString(token, font, brush, rectangle.Location);
                    }
                    else
                        TextRenderer.DrawText(graphics, token, font, rectangle, color, flags);

                    // Advances by the glyph width plus kerning after every character, including
                    // the last, so "ab" with widths 7 and 8 and kerning 2 returns width 19.
                    rectangle.Offset(measuredSize.Width + kerning, 0);

                }
            }

            // The height is that of the last character; text must not be null, since its Length is
            // read in the loop.
            return new Size(rectangle.Location.X - initRect.X, rectangle.Height);
        }

        private static Size MeasureStringWithoutPadding(string text, Font font)
        {
            if (text == null)
                return Size.Empty;

            using (Bitmap bitmap = new Bitmap(1, 1))
            {
                Graphics g = Graphics.FromImage(bitmap);

                //it's important to be no padding as it will mess up our style compositions
                TextFormatFlags flags = TextFormatFlags.NoPadding;

                Size proposedSize = new Size(int.MaxValue, int.MaxValue);
                // Measures with NoPadding and no size limit on a 1x1 bitmap, matching how the
                // segments above are measured.
                return TextRenderer.MeasureText(g, text, font, proposedSize, flags);
            }
        }

        /// <summary>
        /// Not exactly precise.
        /// </summary>
        public static Size MeasureStringWithKerning(string text, Font font, TextFormatFlags flags, int kerning)
        {
            Size measuredSize = MeasureStringWithoutPadding(text, font);

            // Adds kerning only between characters: "abc" measured at 20 px with kerning 2 gives
            // 24.
            if (measuredSize.Width > (text.Length - 1))
                measuredSize.Width += (text.Length - 1) * kerning;

            return measuredSize;
        }

        public static void DrawString(Graphics graphics, string text, Font font, Point point, Color textColor)
        {
            Size textSize = MeasureStringWithoutPadding(text, font);

            // The box is 2 px wider than the NoPadding measurement;
            // PreserveGraphicsTranslateTransform makes a translation already set on graphics apply
            // to the text.
            TextRenderer.DrawText(graphics, text, font, new Rectangle(point.X, point.Y, textSize.Width + 2, textSize.Height),
                textColor, TextFormatFlags.PreserveGraphicsTranslateTransform);
        }
    }
}
