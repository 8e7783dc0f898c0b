/*
 * Creates a view of another export table limited to a range of rows and columns. The name and
 * column infos are reused, and the values are copied for the selected rows. Column 0 can be kept
 * even when it lies outside the column range.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.ClassLocalization;

namespace Elsalix.PowerView.Presentation.Export
{
    public class PartialExportTable : IExportTable
    {
        private readonly string _name;
        private readonly List<IExportColumn> _columns;

        public PartialExportTable(IExportTable exportTable, IPartialTableRange range, bool includeFirstColumn)
        {
            _name = exportTable.Name;

            var firstCol = range.StartCol;
            var lastCol = range.EndCol;

            _columns = new List<IExportColumn>();

            // A source with no columns yields an empty table.
            if (exportTable.Columns.Count == 0)
            {
                return;
            }

            // The row count comes from the first column alone. Every other column is assumed to be
            // at least this long.
            var colSize = exportTable.Columns[0].Values.Length;

            if (colSize == 0)
            {
                // When the first column is empty, every source column is taken and the range is
                // ignored.
                _columns = new List<IExportColumn>(exportTable.Columns);
                return;
            }


            // Both row bounds are inclusive. StartRow 10 and EndRow 19 give 10 rows.
            var outputSize = range.EndRow - range.StartRow + 1;

            var i = 0;

            foreach (var exportColumn in exportTable.Columns)
            {
                // Column bounds are inclusive too. Column 0 is also kept when includeFirstColumn
                // is set, even if it lies outside the range.
                if (firstCol <= i && i <= lastCol || (i == 0 && includeFirstColumn))
                {
                    var part = exportColumn.Values;
                    // The original array is reused only when StartRow is 0 and EndRow is at least
                    // the row count. Otherwise outputSize values are copied starting at StartRow.
                    // Array.Copy throws if that runs past the end of the source.
                    if (range.StartRow > 0 || range.EndRow < colSize)
                    {
                        part = new object[outputSize];
                        Array.Copy(exportColumn.Values, range.StartRow, part, 0, outputSize);
                    }

                    _columns.Add(new ExportColumn(exportColumn.Info, part));
                }
                i++;
            }
        }

        /// <summary>
        /// By default, the first column is always kept.
        /// </summary>
        public PartialExportTable(IExportTable exportTable, IPartialTableRange range) : this(exportTable, range, true)
        {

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
