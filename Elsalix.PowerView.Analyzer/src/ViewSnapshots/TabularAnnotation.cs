/*
 * Ties a description and CellFormat to a table range, always stored as its own SimpleTableRange
 * built from the given range. GetDeepCopy duplicates both the range and the format, and
 * ContainsRow tests a row index against the span.
 */
namespace Elsalix.PowerView.Analyzer.ViewSnapshots
{
    using Elsalix.PowerView.Common;

    public class TabularAnnotation
    {
        public string Description { get; set; }
        public CellFormat CellFormat { get; set; }
        public SimpleTableRange Range { get; set; }

        public TabularAnnotation()
        {
        }

        public TabularAnnotation(string description, CellFormat format, IPartialTableRange range)
        {
            this.Description = description;
            this.CellFormat = format;
            this.Range = new SimpleTableRange(range);
        }

        internal TabularAnnotation GetDeepCopy()
        {
            // CellFormat must be non-null here; the range is rebuilt from the current one, then
            // wrapped again by the constructor.
            TabularAnnotation copy = new TabularAnnotation(this.Description, this.CellFormat.GetDeepCopy(), new SimpleTableRange(this.Range));
            return copy;
        }

        public override string ToString()
        {
            return this.Range.ToString();
        }

        public static bool ContainsRow(TabularAnnotation ann, int rowIdx)
        {
            // Both ends are inclusive: with StartRow 3 and EndRow 5, rows 3 to 5 match and 6 does
            // not.
            return ann.Range.StartRow <= rowIdx && ann.Range.EndRow >= rowIdx;
        }
    }
}
