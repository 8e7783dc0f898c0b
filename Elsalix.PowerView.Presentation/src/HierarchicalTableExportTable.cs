/*
 * Copies a hierarchical table into export columns once, at construction time. Each data column
 * becomes a left-aligned column of string type. Its header is taken from the formatter's list at
 * the same index, and its values are read row by row. Later changes to the source table are not
 * reflected.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Presentation
{
    public class HierarchicalTableExportTable : IExportTable
    {
        private readonly string _name;
        private readonly List<IExportColumn> _columns;

        public HierarchicalTableExportTable(IHierarchicalTable table, IHierarchicalHeadersFormatter formatter, string name)
        {
            _name = name;
            _columns = new List<IExportColumn>();
            //get all headers of data columns in one string and divide them by column
            List<string> headers = formatter.GetColumnHeadersAsOneString(table);
            //we add data columns as data columns
            int columns = table.NumberOfDataColumns;
            int rows = table.NumberOfRows;
            // The formatter's list must hold at least NumberOfDataColumns headers, because
            // headers[i] is read by column index. For example, 3 data columns and 2 rows yield 3
            // export columns of 2 values each, read as GetTableValue(column, row).
            for (int i = 0; i < columns; i++)
            {
                object[] colValues = new object[rows];
                for (int j = 0; j < rows; j++)
                {
                    colValues[j] = table.GetTableValue(i, j);
                }
                _columns.Add(new ExportColumn(new SimpleDataColumnInfo(headers[i], FieldAlignment.Left, TypeCode.String), colValues));
            }
        }

        /// <summary>
        /// Uses the default headers formatter.
        /// </summary>
        public HierarchicalTableExportTable(IHierarchicalTable table, String name)
            : this(table, new DefaultHierarchicalHeadersFormatter(), name)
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
