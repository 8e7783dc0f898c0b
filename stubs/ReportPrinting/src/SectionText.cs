// Stand-in for ReportPrinting's text section: wrapped text in a TextStyle.
using System.Drawing;

namespace ReportPrinting
{
    public class SectionText : ReportSection
    {
        private readonly string _text;
        private readonly TextStyle _style;

        public SectionText(string text, TextStyle style)
        {
            _text = text ?? "";
            _style = style;
        }

        protected internal override SectionPrintResult Print(ReportDocument document, Graphics g, RectangleF area, bool pageIsEmpty)
        {
            var size = g.MeasureString(_text, _style.Font, (int)area.Width);
            // Text goes to the next page unless it is already on an empty one, where it is cut
            // at the bottom.
            if (size.Height > area.Height && !pageIsEmpty)
                return new SectionPrintResult(0, false);

            using (var brush = new SolidBrush(_style.Color))
            {
                g.DrawString(_text, _style.Font, brush, new RectangleF(area.Left, area.Top, area.Width, area.Height));
            }
            return new SectionPrintResult(System.Math.Min(size.Height, area.Height) + _style.SpaceAfter, true);
        }
    }
}
