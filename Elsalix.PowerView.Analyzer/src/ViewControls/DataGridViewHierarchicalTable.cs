using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer.ViewControls
{
    /// <summary>
    /// A WinForms grid as a table for printing and copying: its visible columns in display
    /// order, headed by their header text, and the cells as they are shown.
    /// </summary>
    public class DataGridViewHierarchicalTable : DataXtraGridViewHierarchicalTable
    {
        public DataGridViewHierarchicalTable(DataGridView dataGridView)
            : base(GetDataTable(dataGridView))
        {
        }

        private static DataTable GetDataTable(DataGridView grid)
        {
            var table = new DataTable();
            var columns = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
            foreach (var column in columns)
            {
                var dataColumn = table.Columns.Add(column.Name + "_" + column.Index, typeof(string));
                dataColumn.Caption = column.HeaderText;
            }

            foreach (DataGridViewRow gridRow in grid.Rows)
            {
                if (gridRow.IsNewRow)
                    continue;
                DataRow row = table.NewRow();
                for (int i = 0; i < columns.Count; i++)
                    row[i] = gridRow.Cells[columns[i].Index].FormattedValue?.ToString() ?? string.Empty;
                table.Rows.Add(row);
            }
            return table;
        }
    }
}
