using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Elsalix.PowerView.Common;
using Xunit;

namespace PowerView.Tests.Common
{
    /// <summary>
    /// The page layout of a table with two header levels that needs several pages both ways.
    /// </summary>
    public class HierarchicalTableTests
    {
        /// <summary>
        /// 7 columns under a top header spanning pairs of columns, 25 rows, one title row.
        /// </summary>
        private class Table : IHierarchicalTable
        {
            public int NumberOfDataColumns => 7;
            public int NumberOfRows => 25;
            public int NumberOfColumnHeaderLevels => 2;
            public int NumberOfLeftmostColumnsToUseAsRowHeaders => 1;
            public int GetColumnHeaderColumnSpan(int level, int col) => level == 0 && col > 0 ? 2 : 1;
            public int GetColumnHeaderRowSpan(int level, int col) => 1;
            public string GetColumnHeaderText(int level, int col) => "H" + level + "." + col;
            public string GetTableValue(int col, int row) => "c" + col + "r" + row;
            public bool ShouldRenderCellAsHeader(int col, int row) => false;
            public List<TitleRow> GetTitleRows() => new List<TitleRow> { new TitleRow(12, "middle") };
            public List<TitleRow> GetHeaderTitleRows() => null;
        }

        /// <summary>
        /// Every character is 10 units wide, every line 10 units high.
        /// </summary>
        private class FixedRenderer : IHierarchicalTableRenderer
        {
            public SizeF MeasureHeaderCell(Graphics g, string text) => new SizeF(10 * (text ?? "").Length, 10);
            public SizeF MeasureDataCell(Graphics g, string text) => new SizeF(10 * (text ?? "").Length, 10);
            public void DrawHeaderCell(Graphics g, CellInfo cell) { }
            public void DrawDataCell(Graphics g, CellInfo cell) { }
        }

        [Fact]
        public void EveryCellIsLaidOutOnceAcrossPages()
        {
            var table = new Table();
            var calculator = new HierarchicalTableCalculator(table, new FixedRenderer());
            var cells = new List<CellInfo>();
            var pages = new List<PageTableInfo>();
            using (var bitmap = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bitmap))
            {
                g.PageUnit = GraphicsUnit.Pixel;
                calculator.Initialize(g);
                var page = new RectangleF(0, 0, 200, 110);
                PageTableInfo info;
                do
                {
                    info = calculator.GetTableArrangement(g, page);
                    pages.Add(info);
                    Assert.True(info.RequiredSize.Width <= page.Width);
                    calculator.GetHeaderCells(page);
                    cells.AddRange(calculator.GetDataCells(page));
                } while (info.TableWillContinueOnNextPage && pages.Count < 50);
            }

            Assert.True(pages.Count > 4);
            int columnBlocks = pages.Select(p => p.StartCol).Distinct().Count();
            Assert.True(columnBlocks > 1);
            for (int row = 0; row < table.NumberOfRows; row++)
            {
                if (row == 12)
                    continue;
                for (int col = 1; col < table.NumberOfDataColumns; col++)
                    Assert.Equal(1, cells.Count(c => c.Column == col && c.Row == row));
                // The row-header column is repeated on every block of columns.
                Assert.Equal(columnBlocks, cells.Count(c => c.Column == 0 && c.Row == row));
            }
        }

        /// <summary>
        /// 4 columns of 70 units under one header level whose headers span pairs of columns.
        /// </summary>
        private class PairedTable : IHierarchicalTable
        {
            public int NumberOfDataColumns => 4;
            public int NumberOfRows => 3;
            public int NumberOfColumnHeaderLevels => 1;
            public int NumberOfLeftmostColumnsToUseAsRowHeaders => 0;
            public int GetColumnHeaderColumnSpan(int level, int col) => 2;
            public int GetColumnHeaderRowSpan(int level, int col) => 1;
            public string GetColumnHeaderText(int level, int col) => "P" + col;
            public string GetTableValue(int col, int row) => "value" + col + row;
            public bool ShouldRenderCellAsHeader(int col, int row) => false;
            public List<TitleRow> GetTitleRows() => null;
            public List<TitleRow> GetHeaderTitleRows() => null;
        }

        [Fact]
        public void ALowestHeaderSpanningTwoColumnsNeedsBothWidths()
        {
            var calculator = new HierarchicalTableCalculator(new PairedTable(), new FixedRenderer());
            using (var bitmap = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bitmap))
            {
                g.PageUnit = GraphicsUnit.Pixel;
                calculator.Initialize(g);
                var page = new RectangleF(0, 0, 200, 110);
                var info = calculator.GetTableArrangement(g, page);
                Assert.Equal(1, info.EndCol);
                Assert.Equal(140f, info.RequiredSize.Width);
                Assert.All(calculator.GetDataCells(page), c => Assert.True(c.Bounds.Right <= page.Width));
            }
        }
    }
}
