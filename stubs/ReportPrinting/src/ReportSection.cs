// Stand-in for ReportPrinting's section model: one piece of a report that prints as much of itself as fits in the space left on a page.
using System.Drawing;

namespace ReportPrinting
{
    /// <summary>How much of the page a section used, and whether it has printed all of itself.</summary>
    public struct SectionPrintResult
    {
        public SectionPrintResult(float heightUsed, bool done)
        {
            HeightUsed = heightUsed;
            Done = done;
        }

        public float HeightUsed { get; }

        public bool Done { get; }
    }

    public abstract class ReportSection
    {
        /// <summary>Called when printing starts, so each print or preview begins the section anew.</summary>
        protected internal virtual void BeginPrint()
        {
        }

        /// <summary>
        /// Prints from the top of the area as much as fits. A section that cannot start in the
        /// area returns no height and not done, and is asked again on a new page.
        /// </summary>
        protected internal abstract SectionPrintResult Print(ReportDocument document, Graphics g, RectangleF area, bool pageIsEmpty);
    }

    /// <summary>A rectangle handed to a section's drawing code.</summary>
    public struct Bounds
    {
        private readonly RectangleF _rectangle;

        public Bounds(RectangleF rectangle)
        {
            _rectangle = rectangle;
        }

        public RectangleF GetRectangleF() => _rectangle;
    }
}
