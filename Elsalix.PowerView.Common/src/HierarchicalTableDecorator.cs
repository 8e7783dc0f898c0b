using System.Collections.Generic;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// This is a simple decorator class to work easily with <code>IHierarchicalTable</code>s
    /// without having to implement every method. This will simply forward all methods
    /// to the inner table, allowing you to override methods as you wish. 
    /// </summary>
    public class HierarchicalTableDecorator : IHierarchicalTable
    {
        /// <summary>
        /// Every member is virtual and forwards to this table, so a subclass overrides only what it
        /// changes.
        /// </summary>
        private readonly IHierarchicalTable _table;

        /// <summary>
        /// Get the <code>IHierarchicalTable</code> being decorated by this instance.
        /// </summary>
        protected IHierarchicalTable OriginalTable => _table;

        /// <summary>
        /// Construct an instance to decorate the provided <code>IHierarchicalTable</code>.
        /// </summary>
        /// <param name="table">The table to be decorated</param>
        public HierarchicalTableDecorator(IHierarchicalTable table)
        {
            _table = table;
        }

        #region IHierarchicalTable Members
        /// <summary>
        /// @see IHierarchicalTable.NumberOfDataColumns
        /// </summary>
        public virtual int NumberOfDataColumns { get => _table.NumberOfDataColumns; }

        /// <summary>
        /// @see IHierarchicalTable.NumberOfRows
        /// </summary>
        public virtual int NumberOfRows { get => _table.NumberOfRows; }

        /// <summary>
        /// @see IHierarchicalTable.NumberOfColumnHeaderLevels
        /// </summary>
        public virtual int NumberOfColumnHeaderLevels { get => _table.NumberOfColumnHeaderLevels; }

        /// <summary>
        /// @see IHierarchicalTable.NumberOfLeftMostColumnsToUseAsRowHeaders
        /// </summary>
        public virtual int NumberOfLeftmostColumnsToUseAsRowHeaders { get => _table.NumberOfLeftmostColumnsToUseAsRowHeaders; }

        /// <summary>
        /// @see IHierarchicalTable.GetColumnHeaderColumnSpan(int level, int dataColumnNumber)
        /// </summary>
        public virtual int GetColumnHeaderColumnSpan(int level, int dataColumnNumber)
        {
            return _table.GetColumnHeaderColumnSpan(level, dataColumnNumber);
        }

        /// <summary>
        /// @see IHierarchicalTable.GetColumnHeaderRowSpan(int level, int dataColumnNumber)
        /// </summary>
        public virtual int GetColumnHeaderRowSpan(int level, int dataColumnNumber)
        {
            return _table.GetColumnHeaderRowSpan(level, dataColumnNumber);
        }

        /// <summary>
        /// @see IHierarchicalTable.GetColumnHeaderText(int level, int dataColumnNumber)
        /// </summary>
        public virtual string GetColumnHeaderText(int level, int dataColumnNumber)
        {
            return _table.GetColumnHeaderText(level, dataColumnNumber);
        }

        /// <summary>
        /// @see IHierarchicalTable.GetTableValue(int dataColumnNumber, int row)
        /// </summary>
        public virtual string GetTableValue(int dataColumnNumber, int row)
        {
            return _table.GetTableValue(dataColumnNumber, row);
        }

        /// <summary>
        /// @see IHierarchicalTable.ShouldRenderCellAsHeader(int dataColumnNumber, int row)
        /// </summary>
        public virtual bool ShouldRenderCellAsHeader(int dataColumnNumber, int row)
        {
            return _table.ShouldRenderCellAsHeader(dataColumnNumber, row);
        }
        /// <summary>
        /// @see IHierarchicalTable.GetTitleRows()
        /// </summary>
        public virtual List<TitleRow> GetTitleRows()
        {
            return _table.GetTitleRows();
        }
        /// <summary>
        /// @see IHierarchicalTable.GetHeaderTitleRows()
        /// </summary>
        public virtual List<TitleRow> GetHeaderTitleRows()
        {
            return _table.GetHeaderTitleRows();
        }
        #endregion
    }
}
