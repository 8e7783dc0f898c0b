/*
 * Turns a hierarchical table into flat export columns, one per data column. Each column keeps its
 * values in row order, and its header is the string that the formatter produces for that column.
 * The parameterless-formatter constructor uses the default headers formatter.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.ClassLocalization;

namespace Elsalix.PowerView.Presentation.Export
{
    public class HierarchicalTableExportTable : IExportTable
    {
        private readonly string _name;
        private readonly List<IExportColumn> _columns;

        public HierarchicalTableExportTable(IHierarchicalTable table, string name) : this(table, new DefaultHierarchicalHeadersFormatter(), name)
        {
        }

        public HierarchicalTableExportTable(IHierarchicalTable table, IHierarchicalHeadersFormatter formatter, string name)
        {
            _name = name;
            _columns = new List<IExportColumn>();
            
            // The header list is indexed by data column. It must have at least NumberOfDataColumns
            // entries, or the lookup below throws.
            var columnHeaders = formatter.GetColumnHeadersAsOneString(table);

            var numCol = table.NumberOfDataColumns;
            var numRows = table.NumberOfRows;

            for (var col = 0; col < numCol; col++)
            {
                // Values are copied column by column. A table with three columns and two rows
                // produces three arrays of length two.
                var values = new object[numRows];
                for (var row = 0; row < numRows; row++)
                {
                    values[row] = table.GetTableValue(col, row);
                }

                // Every column is declared as left-aligned text, whatever kind of values it
                // actually holds.
                var info = new SimpleDataColumnInfo(columnHeaders[col], FieldAlignment.Left, System.TypeCode.String);
                _columns.Add(new ExportColumn(info, values));
            }

        }

        public string Name
        {
            get { return _name; }
        }

        public IList<IExportColumn> Columns
        {
            get { return _columns; }
        }
    }
}
