using System.Collections.Generic;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// This class uses the given <code>IPartialTableRange</code> to provide an <code>IHierarchicalTable</code> based on a SubSection of the provided 
    /// original <code>IHierarchicalTable</code>.
    /// 
    /// In other words, this table exposes only the section of the original that you specify. If your original is 4x3, you might specify anything
    /// from a 1x1 (starting at 0,0) portion to a 3x2 (starting at 1,1). You should specify the range you want (starting row, ending row, starting column, ending
    /// column) using your desired range. All the API points take row and column numbers from 0, so when specifying the range, it is your responsibility to specify
    /// the correct values to access the given part of the table. If you accidentally specify an index outside the range, and exception will be thrown.
    /// 
    /// Although all column and row numbers start at zero in this class and in classes which consume it, you can of course specify column/row numbers of 1 or 2 if you wish. If you
    /// do so, it doesn't make sense to return header information for those levels.
    /// </summary>

    public class PartialHierarchicalTable : IHierarchicalTable
    {
        #region =========================== CLASS MEMBER VARIABLES =======================
        private readonly IHierarchicalTable _table;
        private readonly IPartialTableRange _range;
        private readonly int _colOffset;
        private readonly int _numberColumns;
        private readonly int _numberRows;
        private readonly List<TitleRow> _titleRows = new List<TitleRow>();
        private readonly List<TitleRow> _headerTitleRows = new List<TitleRow>();
        #endregion


        #region =========================== CONSTRUCTORS ==================================
        public PartialHierarchicalTable(IHierarchicalTable originalTable, IPartialTableRange range)
        {
            _table = originalTable;
            _range = range;

            // Row-header columns are prepended. For example, with 2 row headers and range columns
            // 5..7 there are 5 columns and offset 3, so local column 2 maps to original column 5.
            _numberColumns = _range.EndCol - _range.StartCol + 1;
            if (_table.NumberOfLeftmostColumnsToUseAsRowHeaders > 0)
            {
                if (_range.StartCol >= _table.NumberOfLeftmostColumnsToUseAsRowHeaders)
                {
                    _numberColumns += _table.NumberOfLeftmostColumnsToUseAsRowHeaders;
                    _colOffset = _range.StartCol - _table.NumberOfLeftmostColumnsToUseAsRowHeaders;
                }
                else
                {
                    _numberColumns += _table.NumberOfLeftmostColumnsToUseAsRowHeaders - _range.StartCol;
                    _colOffset = 0;
                }
            }
            else
            {
                _colOffset = _range.StartCol;
            }

            // EndRow is treated as exclusive here, matching the calculator's _endRow.
            // PartialRowsHierarchicalTable adds 1 and treats it as inclusive.
            _numberRows = _range.EndRow - _range.StartRow;
            var titleRows = _table.GetTitleRows();

            if (titleRows != null)
            {
                foreach (var item in titleRows)
                {
                    // Title rows keep their original row numbers. They are not shifted to local
                    // numbers like table values are.
                    if (PartialTableRange.ContainsRow(_range, item.Row))
                    {
                        _titleRows.Add(item);
                    }
                }
            }

            var headerTitleRows = _table.GetHeaderTitleRows();

            if (headerTitleRows != null)
            {
                foreach (var item in headerTitleRows)
                {
                    if (PartialTableRange.ContainsRow(_range, item.Row))
                    {
                        _headerTitleRows.Add(item);
                    }
                }
            }
        }

        #endregion


        #region =========================== PRIVATE METHODS ================================
        /// <summary>
        /// Transform a column number to its correct position for the <code>originalTable</code>
        /// </summary>
        /// <param name="originalNumber">The column number to be transformed</param>
        /// <returns>The transformed column number</returns>
        public int TransformColumnNumber(int originalNumber)
        {
            if (_table.NumberOfLeftmostColumnsToUseAsRowHeaders > 0)
            {
                if (originalNumber < _table.NumberOfLeftmostColumnsToUseAsRowHeaders)
                {
                    // Row-header columns pass through unchanged. Every later column is shifted
                    // into the page's data range.
                    return originalNumber;
                }
                else
                {
                    return originalNumber + _colOffset;
                }
            }
            else
            {
                return originalNumber + _colOffset;
            }
        }

        /// <summary>
        /// Transform a row number to its correct position in the <code>originalTable</code>
        /// </summary>
        /// <param name="originalNumber">The row number to be transformed</param>
        /// <returns>The transformed row number</returns>
        public int TransformRowNumber(int originalNumber)
        {
            return originalNumber + _range.StartRow;
        }
        #endregion



        #region =========================== PUBLIC METHODS =================================
        /// <summary>
        /// @see IHierarchicalTable.NumberOfDataColumns
        /// </summary>
        public int NumberOfDataColumns => _numberColumns;

        /// <summary>
        /// @see IHierarchicalTable.NumberOfRows
        /// </summary>
        public int NumberOfRows => _numberRows;

        /// <summary>
        /// @see IHierarchicalTable.NumberOfColumnHeaderLevels
        /// </summary>
        public int NumberOfColumnHeaderLevels => _table.NumberOfColumnHeaderLevels;

        /// <summary>
        /// @see IHierarchicalTable.NumberOfLeftMostColumnsToUseAsRowHeaders
        /// </summary>
        public int NumberOfLeftmostColumnsToUseAsRowHeaders => _table.NumberOfLeftmostColumnsToUseAsRowHeaders;

        /// <summary>
        /// @see IHierarchicalTable.GetColumnHeaderColumnSpan(int level, int dataColumnNumber)
        /// </summary>
        public int GetColumnHeaderColumnSpan(int level, int dataColumnNumber)
        {
            int trans = TransformColumnNumber(dataColumnNumber);
            int span = _table.GetColumnHeaderColumnSpan(level, trans);
            // A span is clipped so it never passes the last local column. For example, a span of 4
            // at column 3 of 5 gives 2. A span that ends exactly on the last column also takes
            // this branch and gives the same value.
            if (dataColumnNumber + span >= NumberOfDataColumns)
            {
                return NumberOfDataColumns - dataColumnNumber;
            }
            else
            {
                return span;
            }
        }

        /// <summary>
        /// @see IHierarchicalTable.GetColumnHeaderRowSpan(int level, int dataColumnNumber)
        /// </summary>
        public int GetColumnHeaderRowSpan(int level, int dataColumnNumber)
        {
            return _table.GetColumnHeaderRowSpan(level, TransformColumnNumber(dataColumnNumber));
        }

        /// <summary>
        /// @see IHierarchicalTable.GetColumnHeaderText(int level, int dataColumnNumber)
        /// </summary>
        public string GetColumnHeaderText(int level, int dataColumnNumber)
        {
            return _table.GetColumnHeaderText(level, TransformColumnNumber(dataColumnNumber));
        }

        /// <summary>
        /// @see IHierarchicalTable.GetTableValue(int dataColumnNumber, int row)
        /// </summary>
        public string GetTableValue(int dataColumnNumber, int row)
        {
            return _table.GetTableValue(TransformColumnNumber(dataColumnNumber), TransformRowNumber(row));
        }

        /// <summary>
        /// @see IHierarchicalTable.ShouldRenderCellAsHeader(int dataColumnNumber, int row)
        /// </summary>
        public bool ShouldRenderCellAsHeader(int dataColumnNumber, int row)
        {
            return _table.ShouldRenderCellAsHeader(TransformColumnNumber(dataColumnNumber), TransformRowNumber(row));
        }

        public List<TitleRow> GetTitleRows()
        {
            return _titleRows;
        }

        public List<TitleRow> GetHeaderTitleRows()
        {
            return _headerTitleRows;
        }
        #endregion
    }
}
