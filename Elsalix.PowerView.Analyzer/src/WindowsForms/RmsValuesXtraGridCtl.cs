/*
 * Shows RMS value tables in a read-only grid grouped by table and sub-table. LoadMe flattens all
 * tables into one TypedDataTable, adding a header row for each table and tagging every value row
 * with its table index, its header row's position and the current sub-table name. It then rebinds
 * the grid and puts back the user's scroll position, selection and focus. The two grid event
 * handlers use those tags: group rows take their captions from Filter or the sub-table name, and
 * header rows are drawn bold and centered. Filter is only set by LoadMe, so group-row drawing
 * relies on LoadMe having run first.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Elsalix.PowerView.Analyzer.ViewControls;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Analyzer.Views.PowerPV;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ClassLocalization;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer.WindowsForms
{
    public partial class RmsValuesXtraGridCtl : UserControl, ISupportGridControl
    {
        public RmsValuesXtraGridCtl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set at the start of each LoadMe call, before the grid is bound. The group-row painter
        /// reads table header names from it, so it must describe the tables that were last loaded.
        /// </summary>
        public IWiringTableFilter Filter { get; private set; }

        /// <summary>
        /// Exposes the inner grid to ISupportGridControl callers.
        /// </summary>
        public GridControl GridControl
        {
            get { return gdcRmsTable; }
        }

        // Note: When calling this function, always pass the entire collection of RMS tables
        public void LoadMe(IEnumerable<List<LocalizedRmsSingleRow>> tables, IWiringTableFilter filter)
        {
            // Save the state of the grid
            int tableRowIndexCounter = 0;
            // Grid state is read before the data source is replaced, because rebinding resets the
            // scroll position, selection and focus.
            int topRowIndex = gdvRmsTable.TopRowIndex;
            int[] selectedRows = gdvRmsTable.GetSelectedRows();
            int focusedColumnIndex = 0;
            if (gdvRmsTable.FocusedColumn != null)
            {
                focusedColumnIndex = gdvRmsTable.FocusedColumn.AbsoluteIndex;
            }
            int focusedRowHandle = gdvRmsTable.FocusedRowHandle;

            Filter = filter;

            // Columns are added in the same order as the ItemArray built below, and the values are
            // matched by position. For example, row.LN is the fifth entry, so it goes into
            // PhaseNum0. Reordering either list puts values in the wrong columns.
            var table = new TypedDataTable();
            table.Columns.Add("Name", typeof(string));

            table.Columns.Add("Symbol", typeof(string));
            table.Columns.Add("Total", typeof(string));
            table.Columns.Add("Unit", typeof(string));
            table.Columns.Add("PhaseNum0", typeof(string));
            table.Columns.Add("PhaseNum1", typeof(string));
            table.Columns.Add("PhaseNum2", typeof(string));
            table.Columns.Add("PhaseNum3", typeof(string));

            // This is used to group the subtables
            table.Columns.Add("TableIndex", typeof(int));
            table.Columns.Add("TableHeaderIndex", typeof(int));
            table.Columns.Add("SubTableName", typeof(string));
            // tableRowIndexCounter counts every row added across all tables, headers included, so
            // tableHeaderIndex is the position of each table's header row. If the first table has
            // a header and three value rows, the counter reaches 4 and the second table gets
            // tableHeaderIndex 4.
            for (int t = 0; t < Filter.GetNumOfTables(); ++t)
            {
                string subTableName = string.Empty;
                int tableHeaderIndex = tableRowIndexCounter;
                AddRowHeaderForTableIndex(table, Filter.GetTableHeader(t), t, tableHeaderIndex);
                ++tableRowIndexCounter;

                // tables must hold at least GetNumOfTables() lists, because ElementAt looks them
                // up by t.
                foreach (var row in tables.ElementAt(t))
                {
                    // A CustomRmsRow adds no grid row. Its Name becomes the sub-table name for the
                    // value rows that follow it, until the next such row. Value rows before any
                    // such row get an empty sub-table name.
                    if (row is CustomRmsRow)
                    {
                        subTableName = row.Name;
                        continue;
                    }
                    var modeRow = table.NewRow() as TypedDataRow;
                    modeRow.RowType = RowType.Value;
                    modeRow.ItemArray = new object[11]
                    {
                        row.Name,
                        row.Symbol,
                        row.Total,
                        row.RowUnit,
                        row.LN,
                        row.L1,
                        row.L2,
                        row.L3,
                        t, // The table index is the row group number
                        tableHeaderIndex,
                        subTableName
                    };
                    table.Rows.Add(modeRow);
                    ++tableRowIndexCounter;
                }
            }

            // Filter is already set at this point, so group rows drawn after binding can look up
            // their headers.
            gdcRmsTable.DataSource = table;

            // Restore the state of the grid
            gdvRmsTable.TopRowIndex = topRowIndex;
            // The saved row handles are applied unchanged, so they select the same rows only if
            // the new data has the same layout.
            foreach (int i in selectedRows)
            {
                gdvRmsTable.SelectRow(i);
            }
            gdvRmsTable.FocusedColumn = gdvRmsTable.VisibleColumns[focusedColumnIndex];
            gdvRmsTable.FocusedRowHandle = focusedRowHandle;
        }

        private void gdvRmsTable_CustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
        {
            var view = sender as MyGridView;
            if (view == null) return;

            var info = e.Info as GridGroupRowInfo;
            if (info == null) return;

            // A group row for TableIndex shows the localized header name for that table, taken
            // from Filter and centered. A group row for SubTableName shows the stored sub-table
            // name.
            if (string.Equals(info.Column.FieldName, colTableIndex.FieldName, StringComparison.InvariantCulture))
            {
                int groupIndex = Convert.ToInt32(view.GetGroupRowValue(e.RowHandle, info.Column));
                info.GroupText = Localization.GetString(Filter.GetTableHeader(groupIndex).Name);
                e.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            }
            else if (string.Equals(info.Column.FieldName, colSubTableName.FieldName, StringComparison.InvariantCulture))
            {
                info.GroupText = view.GetGroupRowValue(e.RowHandle, info.Column).ToString();
            }
        }

        // TableHeader = sub table properties/info
        private void AddRowHeaderForTableIndex(TypedDataTable table, IRmsTableHeaderInfo rmsTableHeaderInfo, int tableIndex, int tableHeaderIndex)
        {
            rmsTableHeaderInfo.InsertHeaderRow(table, tableIndex, tableHeaderIndex);
        }

        private void gdvRmsTable_RowStyle(object sender, RowStyleEventArgs e)
        {
            // Negative handles are group rows, which have no data row behind them.
            if (e.RowHandle < 0)
                return;
            var view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            if (view == null)
                return;

            var row = view.GetDataRow(e.RowHandle) as TypedDataRow;

            // HighPriority lets this style take effect over the selected and focused row
            // appearances.
            if (row.RowType == RowType.Header)
            {
                // style
                e.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
                var font = new System.Drawing.Font(e.Appearance.Font, System.Drawing.FontStyle.Bold);
                e.Appearance.Font = font;
                e.HighPriority = true;
            }

        }

    }
}
