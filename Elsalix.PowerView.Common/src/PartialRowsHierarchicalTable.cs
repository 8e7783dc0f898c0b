using System.Collections.Generic;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// This class uses the given <code>IPartialTableRange</code> to provide an <code>IHierarchicalTable</code> based on a SubSection of the rows of the provided 
    /// original <code>IHierarchicalTable</code>. All columns of the original are exposed.
    /// 
    /// All the API points take row numbers from 0, so when specifying the range, it is your responsibility to specify
    /// the correct values to access the given part of the table. If you accidentally specify an index outside the range, and exception will be thrown.
    /// </summary>

    public class PartialRowsHierarchicalTable : IHierarchicalTable
    {
        #region =========================== CLASS MEMBER VARIABLES =======================
        private readonly IHierarchicalTable _table;
        private readonly IPartialTableRange _range;
        private readonly int _numberRows;
        private readonly List<TitleRow> _titleRows = new List<TitleRow>();
        private readonly List<TitleRow> _headerTitleRows = new List<TitleRow>();
        #endregion


        #region =========================== CONSTRUCTORS ==================================
        public PartialRowsHierarchicalTable(IHierarchicalTable originalTable, IPartialTableRange range)
        {
            _table = originalTable;
            _range = range;

            // EndRow is inclusive here, so this row count is one more than
            // PartialHierarchicalTable's for the same range.
            _numberRows = _range.EndRow - _range.StartRow + 1;
            var titleRows = _table.GetTitleRows();

            if (titleRows != null)
            {
                foreach (var item in titleRows)
                {
                    // Titles are filtered by range but keep their original row numbers.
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
        /// Transform a row number to its correct position in the <code>originalTable</code>
        /// </summary>
        /// <param name="originalNumber">The row number to be transformed</param>
        /// <returns>The transformed row number</returns>
        private int TransformRowNumber(int originalNumber)
        {
            return originalNumber + _range.StartRow;
        }
        #endregion



        #region =========================== PUBLIC METHODS =================================
        /// <summary>
        /// @see IHierarchicalTable.NumberOfDataColumns
        /// </summary>
        public int NumberOfDataColumns => _table.NumberOfDataColumns;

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
            return _table.GetColumnHeaderColumnSpan(level, dataColumnNumber);
        }

        /// <summary>
        /// @see IHierarchicalTable.GetColumnHeaderRowSpan(int level, int dataColumnNumber)
        /// </summary>
        public int GetColumnHeaderRowSpan(int level, int dataColumnNumber)
        {
            return _table.GetColumnHeaderRowSpan(level, dataColumnNumber);
        }

        /// <summary>
        /// @see IHierarchicalTable.GetColumnHeaderText(int level, int dataColumnNumber)
        /// </summary>
        public string GetColumnHeaderText(int level, int dataColumnNumber)
        {
            return _table.GetColumnHeaderText(level, dataColumnNumber);
        }

        /// <summary>
        /// @see IHierarchicalTable.GetTableValue(int dataColumnNumber, int row)
        /// </summary>
        public string GetTableValue(int dataColumnNumber, int row)
        {
            return _table.GetTableValue(dataColumnNumber, TransformRowNumber(row));
        }

        /// <summary>
        /// @see IHierarchicalTable.ShouldRenderCellAsHeader(int dataColumnNumber, int row)
        /// </summary>
        public bool ShouldRenderCellAsHeader(int dataColumnNumber, int row)
        {
            return _table.ShouldRenderCellAsHeader(dataColumnNumber, TransformRowNumber(row));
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
