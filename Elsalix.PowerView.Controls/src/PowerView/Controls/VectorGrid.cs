/*
 * Shows a VectorDiagram.Table in a WinForms DataGridView as a read-only virtual-mode grid of
 * name/value pairs. Each table column becomes two grid columns: the even one shows the cell's Name
 * in bold and the odd one its Value. SetTable stores the table and rebuilds the grid's columns and
 * rows, and the grid then asks CellValueNeeded for each value it draws. Any selection is cleared
 * on mouse down and whenever it changes, and right clicks are passed on through the MouseClicked
 * observable.
 */
using System;
using System.Drawing;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Forms;

namespace Elsalix.PowerView.Controls
{
    public class VectorGrid
    {
        private readonly DataGridView _dataGridView;
        private readonly Font _boldFont;
        private readonly HeaderTextRenderer _headerRenderer;
        private VectorDiagram.Table _table;
        /// <summary>
        /// Gets a value only for right-button clicks. It is exposed through AsObservable, so
        /// subscribers can listen but cannot push values of their own.
        /// </summary>
        private readonly Subject<ControlClickedArgs> _mouseClicked = new Subject<ControlClickedArgs>();

        public IObservable<ControlClickedArgs> MouseClicked => _mouseClicked.AsObservable();

        public VectorGrid(DataGridView dataGridView)
        {
            _dataGridView = dataGridView;
            // In virtual mode the grid stores no values and asks CellValueNeeded for each one, so
            // _table must be set before any rows exist.
            _dataGridView.VirtualMode = true;
            _dataGridView.RowHeadersVisible = false;
            _dataGridView.ColumnHeadersVisible = false;
            _dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            _dataGridView.AllowUserToAddRows = false;
            _dataGridView.AllowUserToDeleteRows = false;
            _dataGridView.AllowUserToOrderColumns = false;
            _dataGridView.AllowUserToResizeRows = false;
            _dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _dataGridView.ReadOnly = true;
            _dataGridView.Font = SystemFonts.MessageBoxFont;
            _dataGridView.GridColor = Color.White;
            _boldFont = new Font(SystemFonts.MessageBoxFont, FontStyle.Bold);
            _headerRenderer = new HeaderTextRenderer(_boldFont, SystemColors.ControlText);
            AttachHandlers();
        }

        private void OnMouseClicked(ControlClickedArgs sender)
        {
            _mouseClicked.OnNext(sender);
        }

        public void SetTable(VectorDiagram.Table table)
        {
            _table = table;
            Load();
        }

        private void AttachHandlers()
        {
            if (_dataGridView != null)
            {
                _dataGridView.MouseClick += DataGridViewOnMouseClick;
                _dataGridView.MouseDown += _dataGridView_MouseDown;
                _dataGridView.SelectionChanged += _dataGridView_SelectionChanged;
                _dataGridView.CellValueNeeded += _dataGridView_CellValueNeeded;
            }

            if (_headerRenderer != null)
            {
                _headerRenderer.ColumnHeaderTextNeeded += _headerRenderer_ColumnHeaderTextNeeded;
            }
        }

        private void DetachHandlers()
        {
            if (_dataGridView != null)
            {
                _dataGridView.MouseDown -= _dataGridView_MouseDown;
                _dataGridView.MouseClick -= DataGridViewOnMouseClick;
                _dataGridView.SelectionChanged -= _dataGridView_SelectionChanged;
                _dataGridView.CellValueNeeded -= _dataGridView_CellValueNeeded;
            }

            if (_headerRenderer != null)
            {
                _headerRenderer.ColumnHeaderTextNeeded -= _headerRenderer_ColumnHeaderTextNeeded;
            }
        }

        private void DataGridViewOnMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                OnMouseClicked(new ControlClickedArgs(sender as Control, e));
            }
        }

        private void _dataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            DeselectAll();
        }

        private void _dataGridView_SelectionChanged(object sender, EventArgs e)
        {
            DeselectAll();
        }

        private void DeselectAll()
        {
            _dataGridView.ClearSelection();
        }

        private void _headerRenderer_ColumnHeaderTextNeeded(object sender, CellTextNeededEventArgs e)
        {
            // A negative index points at a header cell, which has no entry in the table.
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
                return;

            // Two grid columns share one table column: grid column 5 gives table column 2, and
            // because 5 is odd it shows that cell's Value.
            var trueColumn = e.ColumnIndex / 2;

            // The indexes are not checked against the table here, so they must fall inside _table.
            var cell = _table[e.RowIndex][trueColumn];
            e.Text = e.ColumnIndex % 2 == 0 ? cell.Name : cell.Value;
        }

        private void _dataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
                return;

            var trueColumn = e.ColumnIndex / 2;

            // Rows may hold fewer cells than NumberOfCols. For example, with three columns a
            // two-cell row gets blank grid columns 4 and 5.
            if (e.RowIndex >= _table.Count || trueColumn >= _table[e.RowIndex].Count)
            {
                e.Value = ""; // empty cell for non-matching row/column index
                return;
            }

            var cell = _table[e.RowIndex][trueColumn];
            e.Value = e.ColumnIndex % 2 == 0 ? cell.Name : cell.Value;
        }

        private void Load()
        {
            // Both collections are cleared before rebuilding, so an earlier table leaves no
            // columns or rows behind. This dereferences _table, so SetTable must be given a table
            // that is not null.
            _dataGridView.Columns.Clear();
            _dataGridView.Rows.Clear();

            if (_table.NumberOfCols > 0)
            {
                // Three table columns give six grid columns, indexes 0 to 5.
                var virtualColumns = _table.NumberOfCols * 2;
                var columns = new DataGridViewColumn[virtualColumns];

                for (var counter = 0; counter < virtualColumns; counter++)
                {
                    var column = new DataGridViewTextBoxColumn();
                    column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

                    if (counter % 2 == 0)
                    {
                        // Only the even name columns are bold; the value columns keep the grid's
                        // MessageBoxFont.
                        column.DefaultCellStyle.Font = _boldFont;
                    }

                    columns[counter] = column;
                }

                _dataGridView.Columns.AddRange(columns);

                // Rows.Add with a count adds that many empty rows, which virtual mode fills later.
                // Rows are added only when there is at least one column.
                if (_table.NumberOrRows > 0)
                {
                    _dataGridView.Rows.Add(_table.NumberOrRows);
                }
            }

            // Adding rows can select a row, so the selection is cleared once the rebuild is done.
            DeselectAll();
        }
    }
}
