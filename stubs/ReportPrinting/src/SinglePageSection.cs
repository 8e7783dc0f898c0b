// Stand-in for ReportPrinting.SinglePageSection: a page of its own, drawn by the caller's delegate into the page's printable bounds.
using System;
using System.Drawing;

namespace ReportPrinting
{
    public class SinglePageSection : ReportSection
    {
        private readonly Action<ReportDocument, Graphics, Bounds> _draw;

        public SinglePageSection(Action<ReportDocument, Graphics, Bounds> draw)
        {
            _draw = draw;
        }

        protected internal override SectionPrintResult Print(ReportDocument document, Graphics g, RectangleF area, bool pageIsEmpty)
        {
            if (!pageIsEmpty)
                return new SectionPrintResult(0, false);

            var state = g.Save();
            try
            {
                g.SetClip(area);
                _draw(document, g, new Bounds(area));
            }
            finally
            {
                g.Restore(state);
            }
            return new SectionPrintResult(area.Height, true);
        }
    }
}
