using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer.ViewSnapshots
{
    /// <summary>
    /// A table range as a tabular annotation stores it in a view snapshot: settable bounds, all
    /// inclusive, so the snapshot serializer can write and read it.
    /// </summary>
    public class SimpleTableRange : IPartialTableRange
    {
        public SimpleTableRange()
        {
        }

        public SimpleTableRange(IPartialTableRange range)
        {
            StartRow = range.StartRow;
            EndRow = range.EndRow;
            StartCol = range.StartCol;
            EndCol = range.EndCol;
        }

        public int StartRow { get; set; }
        public int EndRow { get; set; }
        public int StartCol { get; set; }
        public int EndCol { get; set; }

        public override string ToString()
        {
            return string.Format("[{0}..{1}, {2}..{3}]", StartRow, EndRow, StartCol, EndCol);
        }
    }
}
