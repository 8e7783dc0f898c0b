/*
 * Plain holder pairing a Range<double> with a CellFormat and a description; the constructor sets
 * all three, and each stays writable afterwards.
 */
namespace Elsalix.PowerView.Analyzer.ViewSnapshots
{
    using Elsalix.PowerView.Common;
    using System;

    public class HighlightRange
    {
        public string Description { get; set; }
        public CellFormat CellFormat { get; set; }
        public Range<double> Range { get; set; }

        public HighlightRange(Range<double> range, CellFormat format, string description)
        {
            this.Range = range;
            this.CellFormat = format;
            this.Description = description;
        }
    }
}
