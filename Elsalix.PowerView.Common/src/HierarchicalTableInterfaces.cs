using System.Collections.Generic;
using System.Drawing;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// A table with several levels of column headers, for printing and export. Columns and rows
    /// count from 0; the leftmost columns may serve as row headers repeated on every page.
    /// </summary>
    public interface IHierarchicalTable
    {
        int NumberOfDataColumns { get; }
        int NumberOfRows { get; }
        int NumberOfColumnHeaderLevels { get; }
        int NumberOfLeftmostColumnsToUseAsRowHeaders { get; }
        int GetColumnHeaderColumnSpan(int level, int dataColumnNumber);
        int GetColumnHeaderRowSpan(int level, int dataColumnNumber);
        string GetColumnHeaderText(int level, int dataColumnNumber);
        string GetTableValue(int dataColumnNumber, int row);
        bool ShouldRenderCellAsHeader(int dataColumnNumber, int row);

        /// <summary>
        /// Rows drawn as one band across the table above the given data row; may be null.
        /// </summary>
        List<TitleRow> GetTitleRows();

        /// <summary>
        /// Header levels drawn as one band across the table; may be null.
        /// </summary>
        List<TitleRow> GetHeaderTitleRows();
    }

    /// <summary>
    /// A band of text across the whole table at the given row (or header level).
    /// </summary>
    public class TitleRow
    {
        public TitleRow(int row, string text)
        {
            Row = row;
            Text = text;
        }

        public int Row { get; }

        public string Text { get; }
    }

    /// <summary>
    /// A block of rows and columns of a table.
    /// </summary>
    public interface IPartialTableRange
    {
        int StartRow { get; }
        int EndRow { get; }
        int StartCol { get; }
        int EndCol { get; }
    }

    public class PartialTableRange : IPartialTableRange
    {
        public PartialTableRange(int startRow, int endRow, int startCol, int endCol)
        {
            StartRow = startRow;
            EndRow = endRow;
            StartCol = startCol;
            EndCol = endCol;
        }

        public int StartRow { get; }
        public int EndRow { get; }
        public int StartCol { get; }
        public int EndCol { get; }

        /// <summary>
        /// Both row numbers of the range count as inside.
        /// </summary>
        public static bool ContainsRow(IPartialTableRange range, int row)
        {
            return range.StartRow <= row && row <= range.EndRow;
        }

        public static bool AreRowsIntersected(IPartialTableRange first, IPartialTableRange second)
        {
            return first.StartRow <= second.EndRow && second.StartRow <= first.EndRow;
        }
    }

    /// <summary>
    /// Measures and draws the cells of a hierarchical table, in the units of the Graphics given.
    /// </summary>
    public interface IHierarchicalTableRenderer
    {
        SizeF MeasureHeaderCell(Graphics g, string text);
        SizeF MeasureDataCell(Graphics g, string text);
        void DrawHeaderCell(Graphics g, CellInfo cell);
        void DrawDataCell(Graphics g, CellInfo cell);
    }

    /// <summary>
    /// Lays a hierarchical table out page by page: Initialize once, then GetTableArrangement for
    /// each page and the header and data cells of that page.
    /// </summary>
    public interface IHierarchicalTableCalculator
    {
        PageTableInfo LastPageTableInfo { get; }
        void Initialize(Graphics g);
        void SetStartingCell(int startCol, int startRow);
        PageTableInfo GetTableArrangement(Graphics g, RectangleF pageBounds);
        List<CellInfo> GetHeaderCells(RectangleF bounds);
        List<CellInfo> GetDataCells(RectangleF bounds);
    }

    /// <summary>
    /// One page of a table laid out by HierarchicalTablePageManager.
    /// </summary>
    public interface IHierarchicalTablePage
    {
        int PageNumber { get; }
        IHierarchicalTable PartialTable { get; }
        IHierarchicalTable OriginalTable { get; }
        PageTableInfo PageTableInfo { get; }
        float GetColumnWidth(int columnNo);
        float GetHeaderCellWidth(int level, int columnNo);
    }
}
