/*
 * Turns each column description in a DataGridInfo into a configured DataGridViewColumn, returning
 * them in the same order and count. The Filter, Sort, DropDownList and Editable option flags are
 * combined with the AllowFiltering and AllowSorting switches to choose the column class, sorting
 * mode and editability. Format and alignment are then copied onto the default cell style. Both
 * switches default to false and are read only when CreateDataGridColumns runs, so they must be set
 * beforehand.
 */
using System.Windows.Forms;
using Elsalix.PowerView.Presentation.ClassLocalization;

namespace Elsalix.PowerView.Controls
{
    public class DataGridInfoColumnProvider : IDataGridColumnProvider
    {
        /// <summary>
        /// When false, the Filter flag is ignored and such columns fall through to the combo-box or
        /// text-box path.
        /// </summary>
        public bool AllowFiltering
        {
            get
            {
                return _allowFiltering;
            }
            set
            {
                _allowFiltering = value;
            }
        }
        /// <summary>
        /// Affects only non-filter columns; a filter column takes its sorting from the Sort flag
        /// alone.
        /// </summary>
        public bool AllowSorting
        {
            get
            {
                return _allowSorting;
            }
            set
            {
                _allowSorting = value;
            }
        }
        /// <summary>
        /// The columns reflect the description's contents at the time CreateDataGridColumns is
        /// called, not at construction.
        /// </summary>
        public DataGridInfoColumnProvider(DataGridInfo dataGridInfo)
        {
            _dataGridInfo = dataGridInfo;
        }
        /// <summary>
        /// An empty description yields an empty array. Each call builds fresh column objects.
        /// </summary>
        public DataGridViewColumn[] CreateDataGridColumns()
        {
            int count = _dataGridInfo.Count;
            DataGridViewColumn[] array = new DataGridViewColumn[count];
            for (int i = 0; i < count; i++)
            {
                DataGridViewColumn dataGridViewColumn;
                var dataColumnInfo = _dataGridInfo[i];
                var options = dataColumnInfo.Options;
                // Filtering wins over the drop-down choice. With AllowFiltering true, options
                // Filter|DropDownList give a filter text-box column, not a combo box.
                if (AllowFiltering && (options & ColumnInfoOptions.Filter) > 0)
                {
                    // SortMode is not set on this path; for example, Filter|Sort with AllowSorting
                    // false still enables automatic sorting on the filter column.
                    dataGridViewColumn = new DataGridViewAutoFilterTextBoxColumn();
                    ((DataGridViewAutoFilterTextBoxColumn)dataGridViewColumn).AutomaticSortingEnabled = ((options & ColumnInfoOptions.Sort) > 0);
                }
                else
                {
                    // Drop-down items are copied in enumeration order into the combo column's
                    // Items.
                    if ((options & ColumnInfoOptions.DropDownList) > 0)
                    {
                        DataGridViewComboBoxColumn dataGridViewComboBoxColumn = new DataGridViewComboBoxColumn();
                        foreach (var current in dataColumnInfo.DropDownItems)
                        {
                            dataGridViewComboBoxColumn.Items.Add(current);
                        }
                        dataGridViewColumn = dataGridViewComboBoxColumn;
                    }
                    else
                    {
                        dataGridViewColumn = new DataGridViewTextBoxColumn();
                    }
                    // Both conditions are needed: with AllowSorting true but no Sort flag, the
                    // column is NotSortable.
                    if (AllowSorting && (options & ColumnInfoOptions.Sort) > 0)
                    {
                        dataGridViewColumn.SortMode = DataGridViewColumnSortMode.Automatic;
                    }
                    else
                    {
                        dataGridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                    }
                }
                // Columns are read-only unless the Editable bit is set, whatever the column class.
                dataGridViewColumn.ReadOnly = ((options & ColumnInfoOptions.Editable) == ColumnInfoOptions.None);
                dataGridViewColumn.Resizable = DataGridViewTriState.True;
                // Every column gets the same weight, so in fill mode they share the width equally.
                dataGridViewColumn.FillWeight = 1f;
                dataGridViewColumn.DataPropertyName = dataColumnInfo.PropertyName;
                dataGridViewColumn.Name = dataColumnInfo.ColumnName;
                string textFormat = dataColumnInfo.TextFormat;
                // A null format leaves the cell style's default format in place.
                if (textFormat != null)
                {
                    dataGridViewColumn.DefaultCellStyle.Format = textFormat;
                }
                // Alignment values other than Left, Right and Center leave the default cell-style
                // alignment untouched.
                switch (dataColumnInfo.TextAlignment)
                {
                    case FieldAlignment.Left:
                        dataGridViewColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                        break;
                    case FieldAlignment.Right:
                        dataGridViewColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                        break;
                    case FieldAlignment.Center:
                        dataGridViewColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        break;
                }
                array[i] = dataGridViewColumn;
            }
            return array;
        }
        
        private bool _allowFiltering;
        private bool _allowSorting;
        private readonly DataGridInfo _dataGridInfo;
    }
}
