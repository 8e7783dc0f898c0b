// Stand-in for ReportPrinting.SectionHierachicalTable: prints a hierarchical table page by page, laid out by the program's table calculator.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Elsalix.PowerView.Common;

namespace ReportPrinting
{
    public class SectionHierachicalTable : ReportSection
    {
        private const float Gap = 10f;
        private readonly IHierarchicalTable _table;
        private readonly IHierarchicalTableRenderer _renderer;
        private readonly IHierarchicalTableCalculator _calculator;
        private bool _initialized;
        private bool _done;

        public SectionHierachicalTable(IHierarchicalTable table, IHierarchicalTableRenderer renderer, IHierarchicalTableCalculator calculator)
        {
            _table = table;
            _renderer = renderer;
            _calculator = calculator;
        }

        /// <summary>
        /// When set, a table whose columns all fit in part of the page width continues its rows
        /// beside itself, in side-by-side blocks, before going to the next page.
        /// </summary>
        public bool WrapShortTables { get; set; } = true;

        protected internal override void BeginPrint()
        {
            _initialized = false;
            _done = false;
        }

        protected internal override SectionPrintResult Print(ReportDocument document, Graphics g, RectangleF area, bool pageIsEmpty)
        {
            if (_done)
                return new SectionPrintResult(0, true);

            if (!_initialized)
            {
                _calculator.SetStartingCell(0, 0);
                _calculator.Initialize(g);
                _initialized = true;
            }

            // The headers and two rows must fit, or the table starts on the next page.
            var headerHeight = _renderer.MeasureHeaderCell(g, "Anything").Height;
            var rowHeight = _renderer.MeasureDataCell(g, "Anything").Height;
            if (!pageIsEmpty && area.Height < _table.NumberOfColumnHeaderLevels * headerHeight + 2 * rowHeight + headerHeight)
                return new SectionPrintResult(0, false);

            var x = area.Left;
            var usedHeight = 0f;
            while (true)
            {
                var info = _calculator.GetTableArrangement(g, new RectangleF(x, area.Top, area.Right - x, area.Height));
                if (info.RequiredSize.IsEmpty)
                {
                    _done = true;
                    return new SectionPrintResult(usedHeight, true);
                }

                var bounds = new RectangleF(x, area.Top, info.RequiredSize.Width, info.RequiredSize.Height);
                var headerCells = _calculator.GetHeaderCells(bounds);
                var dataCells = _calculator.GetDataCells(bounds);
                DrawCells(g, headerCells, true);
                DrawCells(g, dataCells, false);
                // The cells may reach below the required size (the gaps between a table's groups), so the height
                // used is taken from the lowest cell drawn.
                var bottom = bounds.Bottom;
                foreach (var cell in (headerCells ?? new List<CellInfo>()).Concat(dataCells ?? new List<CellInfo>()))
                    bottom = Math.Max(bottom, cell.Bounds.Bottom);
                usedHeight = Math.Max(usedHeight, Math.Min(bottom - area.Top, area.Height));

                if (!info.TableWillContinueOnNextPage)
                {
                    _done = true;
                    return new SectionPrintResult(usedHeight + Gap, true);
                }

                var rowsContinue = info.EndRow < _table.NumberOfRows - 1;
                var nextX = x + bounds.Width + Gap;
                if (WrapShortTables && rowsContinue && nextX + bounds.Width <= area.Right)
                {
                    x = nextX;
                    continue;
                }

                return new SectionPrintResult(usedHeight, false);
            }
        }

        private static void DrawCells(Graphics g, List<CellInfo> cells, bool header)
        {
            if (cells == null)
                return;
            using (var font = new Font("Arial", 8f, header ? FontStyle.Bold : FontStyle.Regular))
            using (var format = new StringFormat(StringFormatFlags.NoWrap) { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
            {
                foreach (var cell in cells)
                {
                    var rectangle = cell.Bounds;
                    if (header)
                        g.FillRectangle(Brushes.Gainsboro, rectangle);
                    g.DrawRectangle(Pens.Gray, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);

                    // The calculator sized the cell with the program's renderer; the text is
                    // scaled down where this font would need more room.
                    var text = cell.Text ?? "";
                    var size = g.MeasureString(text, font);
                    var scale = size.Width > 0 ? Math.Min(1f, (rectangle.Width - 2) / size.Width) : 1f;
                    scale = Math.Min(scale, size.Height > 0 ? rectangle.Height / size.Height : 1f);
                    if (scale < 1f && scale > 0.1f)
                    {
                        using (var smaller = new Font(font.FontFamily, font.Size * scale, font.Style))
                            g.DrawString(text, smaller, Brushes.Black, rectangle, format);
                    }
                    else
                    {
                        g.DrawString(text, font, Brushes.Black, rectangle, format);
                    }
                }
            }
        }
    }
}
