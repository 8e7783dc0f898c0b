/*
 * A grid view with multi-row selection and a right-click menu that copies rows to the clipboard as
 * tab-separated text. A right click on a row builds a menu with two items: one copies the current
 * selection, and the other first selects every row and then copies. Before copying, a selected row
 * whose TableHeaderIndex cell is set also brings that header row into the selection. Data comes
 * through a MyDataController created by the view.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using System.Text;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Analyzer.Properties;

namespace Elsalix.PowerView.Analyzer.ViewControls
{
    public class MyGridView : MyGridViewBase
    {
        public MyGridView() : this(null) { }

        public MyGridView(DevExpress.XtraGrid.GridControl grid)
            : base(grid)
        {
            InitializeComponent();

            OptionsView.ShowGroupedColumns = true;
        }

        protected override string ViewName
        {
            get { return "MyGridView"; }
        }

        protected override DevExpress.Data.BaseGridController CreateDataController()
        {
            return new MyDataController();
        }


        private System.Collections.Generic.List<string> GetGroupedColumnsFieldNames()
        {
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();

            foreach (DevExpress.XtraGrid.Columns.GridColumn col in GroupedColumns)
                list.Add(col.FieldName);

            return list;
        }


        private void SelectHeaderRows(int[] selectedRows)
        {
            for (int i = 0; i < selectedRows.Length; i++)
            {
                // A non-null TableHeaderIndex value is used as the row handle of the header row;
                // the cast throws if the value is not a boxed int.
                object hdrIndex = GetRowCellValue(selectedRows[i], "TableHeaderIndex");
                if (hdrIndex != null)
                    SelectRow((int)hdrIndex);
            }
        }

        private String CellCopy()
        {
            int[] selRows = GetSelectedRows();
            SelectHeaderRows(selRows);
            // The selection is read again because SelectHeaderRows may have added rows, and those
            // rows must be copied too.
            selRows = GetSelectedRows();

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < selRows.Length; i++)
            {
                int row = selRows[i];
                // Every column is copied with a tab after it, so each line ends with a tab, and
                // lines are joined by a newline with none after the last. For example, two rows
                // with columns A and B give "a1\tb1\t\na2\tb2\t".
                for (int cols = 0; cols < Columns.Count; cols++)
                {
                    sb.Append(GetRowCellDisplayText(row, Columns[cols]));
                    sb.Append("\t");
                }
                if (i != selRows.Length - 1)
                    sb.Append("\n");
            }

            return sb.ToString();
        }

        private void SelectAllCells()
        {
            // With no rows, RowCount - 1 is -1, so SelectRows does nothing and the selection stays
            // as it was.
            SelectRows(this, 0, RowCount - 1);
        }

        private void SelectRows(ColumnView gv, int startRow, int endRow)
        {
            if (startRow > -1 && endRow > -1)
            {
                gv.BeginSelection();
                gv.ClearSelection();
                gv.SelectRange(startRow, endRow);
                gv.EndSelection();
            }
        }    

        private void gdvRmsTable_RowClick(object sender, RowClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip cm = new ContextMenuStrip();
                var itemOne = cm.Items.Add(Localization.GetString("TableCopyCellMenu"), Resources.TableRowSelectedHS);
                var itemAll = cm.Items.Add(Localization.GetString("TableCopyEntireTableMenu"), Resources.TableAllSelectedHS);
                itemOne.Click += new EventHandler(cmSelected_ItemClicked);
                itemAll.Click += new EventHandler(cmSelectedAll_ItemClicked);
                cm.Show(GridControl, new System.Drawing.Point(e.X, e.Y));
            }
        }


        private void cmSelected_ItemClicked(object sender, EventArgs e)
        {
            // Copy the selected table cell
            string strText = CellCopy();
            if (!string.IsNullOrEmpty(strText))
                Clipboard.SetText(strText);
        }

        private void cmSelectedAll_ItemClicked(object sender, EventArgs e)
        {
            // Select all cells
            SelectAllCells();
            string strText = CellCopy();

            if (!string.IsNullOrEmpty(strText))
                Clipboard.SetText(strText);
        }

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // OptionsSelection
            // 
            OptionsSelection.MultiSelect = true;
            // 
            // OptionsView
            // 
            OptionsView.EnableAppearanceOddRow = true;
            OptionsView.ShowGroupedColumns = true;
            RowClick += new RowClickEventHandler(this.gdvRmsTable_RowClick);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
    }
}
