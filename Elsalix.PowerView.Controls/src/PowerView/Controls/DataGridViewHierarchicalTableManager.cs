/*
 * Shows an IHierarchicalTable in a read-only, virtual-mode CustomGridView. The table's leftmost N
 * columns become row headers, so grid column i shows table column i + N, and the remaining table
 * columns get multi-level, spanning column headers drawn by one shared header renderer. The grid
 * stores no data: cell values, row-header text and column-header text are fetched on demand by
 * event handlers that read the _table set in DisplayData. Optional per-cell styling is passed to
 * an ICellFormatter.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Elsalix.PowerView.Common;
using DevExpress.XtraEditors;
using System.Drawing;

namespace Elsalix.PowerView.Controls
{
    public class DataGridViewHierarchicalTableManager
    {
        private CustomGridView _dataGridView;
        private IHierarchicalTable _table;
        private ICellFormatter _cellFormatter;
        private HeaderTextIconRenderer headerRenderer;

        #region Public Interface-----------------------------------------------
        public DataGridViewHierarchicalTableManager(CustomGridView grid)
        {
            _dataGridView = grid;
            
            // Grid setup and event wiring happen once, here; DisplayData only rebuilds columns,
            // headers and the row count.
            Init();
        }


        private void Init()
        {
            _dataGridView.ColumnHeadersVisible = true;
            _dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            _dataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.EnableResizing;

            _dataGridView.AllowUserToResizeRows = false;
            _dataGridView.AllowUserToResizeColumns = true;
            _dataGridView.RowHeadersVisible = true;
            _dataGridView.AllowUserToAddRows = false;
            _dataGridView.AllowUserToDeleteRows = false;

            // The renderer is created before AttachHandlers so that its text and icon events can
            // be subscribed there.
            this.headerRenderer = new HeaderTextIconRenderer(System.Drawing.SystemFonts.MessageBoxFont, System.Drawing.SystemColors.ControlText, 2);

            _dataGridView.DataSource = null;
            // In virtual mode cell contents come from CellValueNeeded instead of stored values,
            // which is why no DataSource is set.
            _dataGridView.VirtualMode = true;
            _dataGridView.VirtualModeRowHeaders = true;
            _dataGridView.ReadOnly = true;
            _dataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
            _dataGridView.RowsDefaultCellStyle.BackColor = Color.White;

            this.AttachHandlers();
        }

        private void AttachHandlers()
        {
            if (this.headerRenderer != null)
            {
                this.headerRenderer.ColumnHeaderTextNeeded += this.headerRenderer_ColumnHeaderTextNeeded;
                this.headerRenderer.ColumnHeaderIconNeeded += this.headerRenderer_ColumnHeaderIconNeeded;
            }

            if(_dataGridView != null)
            {
                this._dataGridView.CellValueNeeded += this.dataGridView_CellValueNeeded;
                this._dataGridView.CellFormatting += this.dataGridView_CellFormatting;
                this._dataGridView.RowHeaderTextNeeded += this.dataGridView_RowHeaderTextNeeded;
            }
        }

        /// <summary>
        /// Removes exactly the subscriptions that AttachHandlers adds.
        /// </summary>
        private void DetachHandlers()
        {
            if (this.headerRenderer != null)
            {
                this.headerRenderer.ColumnHeaderTextNeeded -= this.headerRenderer_ColumnHeaderTextNeeded;
                this.headerRenderer.ColumnHeaderIconNeeded -= this.headerRenderer_ColumnHeaderIconNeeded;
            }

            if (_dataGridView != null)
            {
                this._dataGridView.CellValueNeeded -= this.dataGridView_CellValueNeeded;
                this._dataGridView.CellFormatting -= this.dataGridView_CellFormatting;
                this._dataGridView.RowHeaderTextNeeded -= this.dataGridView_RowHeaderTextNeeded;
            }
        }

        /// <summary>
        /// The formatter may be null, in which case CellFormatting leaves the grid's default style
        /// unchanged.
        /// </summary>
        public void DisplayData(IHierarchicalTable table, ICellFormatter cellFormatter)
        {
            this._cellFormatter = cellFormatter;
            this.DisplayData(table);
        }
        #endregion Public Interface-------------------------------------------- 

        #region Private Helper Functions for DisplayData
        private void DisplayData(IHierarchicalTable table)
        {
            this._table = table;
            // Every exit path from this method calls ResumeLayout, including the early return for
            // an empty table.
            this._dataGridView.SuspendLayout();

            // Clearing renderers, columns and rows first keeps header spans and rows from a
            // previous table out of the new layout.
            this._dataGridView.ClearCustomRenderers();

            this._dataGridView.Columns.Clear();
            this._dataGridView.Rows.Clear();

            int totalCols = this._table.NumberOfDataColumns;
            int noLeftmostColsToUseAsHeaders = this._table.NumberOfLeftmostColumnsToUseAsRowHeaders;
            // A table with no data columns leaves the grid empty, because everything was cleared
            // above.
            if (totalCols == 0)
            {
                this._dataGridView.ResumeLayout();
                return;
            }

            this._dataGridView.RowHeadersVisible = noLeftmostColsToUseAsHeaders > 0;

            //Create the columns
            DataGridViewColumn[] columns =
                new DataGridViewColumn[totalCols - noLeftmostColsToUseAsHeaders];
            // One grid column is made for each table column that is not a row header; for example,
            // 5 data columns with 1 header column give 4 grid columns.
            for (int i = 0; i < totalCols - noLeftmostColsToUseAsHeaders; ++i)
            {
                DataGridViewTextBoxColumn column =
                   new DataGridViewTextBoxColumn();

                column.FillWeight = 1;
                column.ReadOnly = true;
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                columns[i] = column;
            }
            
            this._dataGridView.RowHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

            this._dataGridView.Columns.AddRange(columns);

            //Set up column, row headers
            this._dataGridView.ColumnHeadersRowSpan = this._table.NumberOfColumnHeaderLevels;
            // The top-left header takes table header cell (0, 0), placed at grid column -1 (the
            // row-header column) with the span the table gives for that cell.
            if (this._table.NumberOfLeftmostColumnsToUseAsRowHeaders > 0)
            {
                this._dataGridView.SetColumnHeaderCellRenderer(
                     0, -1, this._table.GetColumnHeaderRowSpan(0, 0),
                     this._table.GetColumnHeaderColumnSpan(0, 0),
                     this.headerRenderer);
                this._dataGridView.TopLeftHeaderCell.Value =
                    this._table.GetColumnHeaderText(0, 0);
                this._dataGridView.TopLeftHeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            }

            for (int r = 0; r < this._table.NumberOfColumnHeaderLevels; ++r)
            {
                // Each header level is walked by jumping over each cell's column span, so a
                // spanning header gets a single renderer. For example, with N = 1, 7 columns and
                // level 0 spans of 3 at table columns 1 and 4, renderers go at grid columns 0 and
                // 3, each spanning 3. Spans must be at least 1, or the loop never moves forward.
                for (int c = noLeftmostColsToUseAsHeaders; c < totalCols;
                    c += this._table.GetColumnHeaderColumnSpan(r, c))
                {
                    int colSpan = this._table.GetColumnHeaderColumnSpan(r, c);
                    this._dataGridView.SetColumnHeaderCellRenderer(
                        r, c - noLeftmostColsToUseAsHeaders, 1, colSpan,
                        this.headerRenderer);
                }
            }

            // Setting RowCount is what makes the grid ask for values of this many rows through
            // CellValueNeeded.
            this._dataGridView.RowCount = this._table.NumberOfRows;
            this._dataGridView.AutoResizeColumns();
            this._dataGridView.AutoResizeColumnHeadersHeight();
            this._dataGridView.AutoResizeRowHeadersWidth(DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders); ;

            this._dataGridView.ResumeLayout();
            this._dataGridView.ClearSelection();
        }


        private void dataGridView_RowHeaderTextNeeded(object sender, CellTextNeededEventArgs e)
        {
            // Only table column 0 supplies row-header text, even when more than one leftmost
            // column is used as a header.
            if (this._table.NumberOfLeftmostColumnsToUseAsRowHeaders > 0)
            {
                e.Text = this._table.GetTableValue(0, e.RowIndex);
            }
        }

        private void headerRenderer_ColumnHeaderIconNeeded(object sender, CellIconNeededEventArgs e)
        {

        }

        private void headerRenderer_ColumnHeaderTextNeeded(object sender, CellTextNeededEventArgs e)
        {
            // e.ColumnIndex is a grid column, so adding N turns it into a table column; e.RowIndex
            // is the header level.
            e.Text = this._table.GetColumnHeaderText(e.RowIndex,
               e.ColumnIndex + this._table.NumberOfLeftmostColumnsToUseAsRowHeaders);
        }

        private void dataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (this._cellFormatter != null)
            {
                this._cellFormatter.ApplyCellStyle(e);
            }
        }

        private void dataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // GetTableValue takes the column first and the row second, the reverse of the grid's
            // usual row/column order.
            e.Value = this._table.GetTableValue(
               e.ColumnIndex + _table.NumberOfLeftmostColumnsToUseAsRowHeaders,
               e.RowIndex);
        }

        /// <summary>
        /// Lets callers style cells during CellFormatting without this class knowing the rules they
        /// use.
        /// </summary>
        public interface ICellFormatter
        {
            void ApplyCellStyle(DataGridViewCellFormattingEventArgs e);
        }

        #endregion Private Helper Functions for DisplayData
    }
}
