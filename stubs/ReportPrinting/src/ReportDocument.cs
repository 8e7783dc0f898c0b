// Stand-in for ReportPrinting.ReportDocument: a PrintDocument that lays its sections out page by page inside the margins.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace ReportPrinting
{
    public class ReportDocument : PrintDocument
    {
        private readonly List<ReportSection> _sections = new List<ReportSection>();
        private int _currentSection;

        public IList<ReportSection> Sections => _sections;

        /// <summary>Number of the page being printed, starting at 1.</summary>
        public int PageNumber { get; private set; }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            _currentSection = 0;
            PageNumber = 0;
            foreach (var section in _sections)
                section.BeginPrint();
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            PageNumber++;
            var page = new RectangleF(e.MarginBounds.Left, e.MarginBounds.Top, e.MarginBounds.Width, e.MarginBounds.Height);
            var y = page.Top;
            var pageIsEmpty = true;

            while (_currentSection < _sections.Count)
            {
                var area = new RectangleF(page.Left, y, page.Width, page.Bottom - y);
                var result = _sections[_currentSection].Print(this, e.Graphics, area, pageIsEmpty);
                if (result.HeightUsed > 0)
                {
                    y += result.HeightUsed;
                    pageIsEmpty = false;
                }

                if (result.Done)
                {
                    _currentSection++;
                }
                else if (pageIsEmpty)
                {
                    // Not even an empty page holds the start of it: it is left out, so printing
                    // can end.
                    _currentSection++;
                }
                else
                {
                    e.HasMorePages = true;
                    return;
                }
            }

            e.HasMorePages = false;
        }
    }
}
