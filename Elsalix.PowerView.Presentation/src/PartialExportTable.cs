/*
 * Cuts an export table down to a column range and a row range, keeping each column's Info and the
 * table's name. The row count is taken from the first column and applied to every selected column.
 * Values are copied only when the row range does not cover the whole table; otherwise the source
 * arrays are shared.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Presentation
{
    public class PartialExportTable : IExportTable
    {
        private readonly string _name;
        private readonly List<IExportColumn> _columns;

        public PartialExportTable(IExportTable exportTable, IPartialTableRange range, bool includeFirstColumn)
        {
            _name = exportTable.Name;
            int startColId = range.StartCol;
            int endColId = range.EndCol;
            _columns = new List<IExportColumn>();
            // A table without columns gives an empty result.
            if (exportTable.Columns.Count == 0)
            {
                return;
            }

            int numRows = exportTable.Columns[0].Values.Length;
            // With zero rows, all columns are kept whatever the range says.
            if (numRows == 0) //no values, just export new table (same as old)
            {
                _columns = new List<IExportColumn>(exportTable.Columns);
                return;
            }

            // Both row bounds are inclusive. For example, StartRow 2 and EndRow 5 give 4 rows.
            int length = range.EndRow - range.StartRow + 1;
            int colId = 0;
            foreach (IExportColumn exportColumn in exportTable.Columns)
            {
                // Column 0 is also kept when includeFirstColumn is set, even outside the range.
                // For example, a column range of 3 to 4 with the flag set keeps columns 0, 3 and
                // 4.
                if (startColId <= colId && colId <= endColId ||  colId == 0 && includeFirstColumn)
                {
                    object[] values = exportColumn.Values;
                    // The source array is reused only when StartRow is 0 and EndRow is at least
                    // numRows. An EndRow of numRows - 1 still copies.
                    if (range.StartRow > 0 || range.EndRow < numRows)
                    {
                        values = new object[length];
                        Array.Copy(exportColumn.Values, range.StartRow, values, 0, length);
                    }
                    _columns.Add(new ExportColumn(exportColumn.Info, values));
                }
                colId++;
            }
        }

        public PartialExportTable(IExportTable exportTable, IPartialTableRange range) : this(exportTable, range, true)
        {
            
        }

        #region IExportTable Members

        public string Name
        {
            get { return _name; }
        }

        public IList<IExportColumn> Columns
        {
            get { return _columns; }
        }
        #endregion
    }
}
