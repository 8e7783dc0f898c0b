using System.Drawing;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// This class provides information about a header or data cell. Using this class,
    /// no rendering logic should be necessary outside of the renderers.
    /// </summary>
    public class CellInfo
    {
        private readonly RectangleF _bounds;
        private readonly string _text;
        private readonly int _headerLevel;
        private readonly int _column;
        /// <summary>
        /// This is not readonly, unlike the other fields, but nothing here writes to it after
        /// construction.
        /// </summary>
        private int _row;

        public RectangleF Bounds { get => _bounds; }
        public string Text { get => _text; }
        public int HeaderLevel { get => _headerLevel; }
        public int Column { get => _column; }
        public int Row { get => _row; }

        public CellInfo(string text, RectangleF bounds, int headerLevel, int col, int row )
        {
            _text = text;
            _bounds = bounds;
            _headerLevel = headerLevel;
            _column = col;
            _row = row;
        }

        public override string ToString()
        {
            return string.Format("[{0}; Row:{1}, Level:{2}] - {3}", _column, _row, _headerLevel, _text);
        }
    }

    /// <summary>
    /// This class provides information about the current arrangement of a page being rendered.
    /// If the required size exceeds the space provided, clipping will occur. It is up to the receiver
    /// to determine if the table will fit in the given space.
    /// </summary>
    public class PageTableInfo : PartialTableRange
    {
        private readonly SizeF _requiredSize;
        private readonly bool _continued;

        /// <summary>
        /// The size required to accommodate this page of the table
        /// </summary>
        public SizeF RequiredSize { get => _requiredSize; }

        /// <summary>
        /// If this page of the table could not accommodate the rest of the table, this is set to true
        /// and should trigger more rendering
        /// </summary>
        public bool TableWillContinueOnNextPage { get => _continued; }

        /// <summary>
        /// The base takes the row range first and then the columns, which is the reverse of this
        /// constructor's parameter order.
        /// </summary>
        public PageTableInfo(int startColumn, int endColumn, int startRow, int endRow, SizeF requiredSize, bool continued) : base(startRow, endRow, startColumn, endColumn)
        {
            _requiredSize = requiredSize;
            _continued = continued;
        }
    }
}
