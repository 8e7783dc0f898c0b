using System.Collections.Generic;
using System.Drawing;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// This class is used to provide <code>IHierarchicalTablePage</code>s using the provided table,
    /// renderer and page size. There is probably no need to ever override this class.
    /// </summary>
    public class HierarchicalTablePageManager
    {
        private readonly IHierarchicalTable _table;
        private readonly IHierarchicalTableRenderer _renderer;

        public HierarchicalTablePageManager(IHierarchicalTable table, IHierarchicalTableRenderer renderer)
        {
            _table = table;
            _renderer = renderer;
        }

        /// <summary>
        /// Get all the <code>IHierarchicalTablePage</code>s required to render the managed
        /// <code>IHierarchicalTable</code> using the provided page dimensions
        /// </summary>
        /// <param name="pageDimensions">Size configuration to be used using this method</param>
        /// <returns>Provides all the <code>IHierarchicalTablePage</code>s required to render the entire table</returns>
        public IEnumerable<IHierarchicalTablePage> GetPages(RectangleF pageDimensions)
        {
            // The same rectangle is used for every page.
            return GetPages(() => pageDimensions);
        }

        /// <summary>
        /// Get all the <code>IHierarchicalTablePage</code>s required to render the managed
        /// <code>IHierarchicalTable</code> using the page size obtained from the provided delegate
        /// </summary>
        /// <param name="getPageDimensions">Use this delegate to provide a size configuration before rendering each page</param>
        /// <returns>Provides all the <code>IHierarchicalTablePage</code>s required to render the entire table</returns>
        public IEnumerable<IHierarchicalTablePage> GetPages(System.Func<RectangleF> getPageDimensions)
        {
            // One calculator keeps the paging state across all pages. A 1x1 bitmap only supplies a
            // Graphics for measuring text.
            HierarchicalTableCalculator tableCalculator = new HierarchicalTableCalculator(_table, _renderer);
            using (var b = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(b))
            {
                tableCalculator.Initialize(g);

                int pageNo = 1;
                PageTableInfo info;
                // This is lazy: getPageDimensions runs just before each page is arranged, and the
                // Graphics is disposed only when enumeration finishes or is abandoned.
                do
                {
                    info = tableCalculator.GetTableArrangement(g, getPageDimensions());

                    yield return new HierarchicalTablePage(this, g, pageNo, new PartialHierarchicalTable(_table, info), _table, info);
                    pageNo++;
                } while (info.TableWillContinueOnNextPage);
            }
        }

        /// <summary>
        /// Used to provide the resulting <code>IHierarchicalTablePage</code>s to users of the API.
        /// Exposes a decorated <code>HierarchicalTableCalculator</code> for each page.
        /// </summary>
        private class HierarchicalTablePage : IHierarchicalTablePage
        {
            readonly HierarchicalTableCalculator _calculator;

            private readonly int _pageNumber;
            private readonly IHierarchicalTable _partialTable;
            private readonly IHierarchicalTable _originalTable;
            private readonly PageTableInfo _pageTableInfo;

            public HierarchicalTablePage(HierarchicalTablePageManager parent, Graphics g, int pageNo, IHierarchicalTable partialTable, IHierarchicalTable originalTable, PageTableInfo info)
            {
                // Each page gets its own calculator over only its slice of the table, so its
                // column and header widths fit that slice.
                _calculator = new HierarchicalTableCalculator(partialTable, parent._renderer);
                _partialTable = partialTable;
                _originalTable = originalTable;
                _pageNumber = pageNo;
                _pageTableInfo = info;

                _calculator.Initialize(g);
                // Two units of slack around the required size make the whole slice fit in one
                // arrangement despite the strict `<` width test.
                _calculator.GetTableArrangement(g, new RectangleF(0, 0, _pageTableInfo.RequiredSize.Width+2, _pageTableInfo.RequiredSize.Height+2));
            }

            /// <summary>
            /// @see IHierarchicalTablePage.PageNumber
            /// </summary>
            public int PageNumber { get => _pageNumber; }

            /// <summary>
            /// @see IHierarchicalTablePage.PartialTable
            /// </summary>
            public IHierarchicalTable PartialTable { get => _partialTable; }

            /// <summary>
            /// @see IHierarchicalTablePage.OriginalTable
            /// </summary>
            public IHierarchicalTable OriginalTable { get => _originalTable; }

            /// <summary>
            /// @see IHierarchicalTablePage.PageTableInfo
            /// </summary>
            public PageTableInfo PageTableInfo { get => _pageTableInfo; }

            /// <summary>
            /// @see IHierarchicalTablePage.GetColumnWidth(int columnNo)
            /// </summary>
            public float GetColumnWidth(int columnNo) => _calculator.GetColumnWidth(columnNo);

            /// <summary>
            /// @see IHierarchicalTablePage.GetHeaderCellWidth(int level, int columnNo)
            /// </summary>
            public float GetHeaderCellWidth(int level, int columnNo) => _calculator.GetHeaderCellWidth(level, columnNo);
        }
    }
}
