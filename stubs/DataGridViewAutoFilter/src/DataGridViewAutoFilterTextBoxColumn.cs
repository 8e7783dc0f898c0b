// Stand-in for the DataGridView auto-filter text box column: a text column whose header shows a
// drop-down of the column's distinct values; picking one filters the grid's BindingSource.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

public class DataGridViewAutoFilterTextBoxColumn : DataGridViewTextBoxColumn
{
    public DataGridViewAutoFilterTextBoxColumn()
    {
        HeaderCell = new DataGridViewAutoFilterColumnHeaderCell();
        SortMode = DataGridViewColumnSortMode.Programmatic;
    }

    /// <summary>
    /// True lets a header click sort the column; false leaves sorting to the program.
    /// </summary>
    public bool AutomaticSortingEnabled
    {
        get => SortMode == DataGridViewColumnSortMode.Automatic;
        set => SortMode = value ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.Programmatic;
    }
}

/// <summary>
/// Header cell with a drop-down button at its right edge. The list holds "(All)" and the column's
/// distinct values; the choice becomes the Filter of the grid's BindingSource, which must support
/// filtering (a DataView-backed source does).
/// </summary>
public class DataGridViewAutoFilterColumnHeaderCell : DataGridViewColumnHeaderCell
{
    private const int ButtonWidth = 16;

    public static string AllText = "(All)";

    /// <summary>The value the column is filtered by, null when it is not filtered.</summary>
    public string FilterValue { get; private set; }

    protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
        DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText,
        DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
    {
        base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, formattedValue,
            errorText, cellStyle, advancedBorderStyle, paintParts);
        var button = GetButtonBounds(cellBounds);
        ControlPaint.DrawComboButton(graphics, button, FilterValue == null ? ButtonState.Normal : ButtonState.Checked);
    }

    private static Rectangle GetButtonBounds(Rectangle cellBounds)
    {
        return new Rectangle(cellBounds.Right - ButtonWidth - 2, cellBounds.Top + (cellBounds.Height - ButtonWidth) / 2, ButtonWidth, ButtonWidth);
    }

    protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
    {
        var cellBounds = DataGridView.GetCellDisplayRectangle(ColumnIndex, -1, false);
        var location = new Point(cellBounds.Left + e.X, cellBounds.Top + e.Y);
        if (GetButtonBounds(cellBounds).Contains(location))
            ShowDropDown(cellBounds);
        else
            base.OnMouseDown(e);
    }

    private void ShowDropDown(Rectangle cellBounds)
    {
        var menu = new ContextMenuStrip();
        menu.Items.Add(AllText, null, (s, a) => ApplyFilter(null));
        foreach (var text in GetDistinctValues())
        {
            var captured = text;
            var item = new ToolStripMenuItem(text, null, (s, a) => ApplyFilter(captured)) { Checked = text == FilterValue };
            menu.Items.Add(item);
        }
        menu.Show(DataGridView, new Point(cellBounds.Left, cellBounds.Bottom));
    }

    private string[] GetDistinctValues()
    {
        return DataGridView.Rows.Cast<DataGridViewRow>()
            .Where(r => !r.IsNewRow)
            .Select(r => Convert.ToString(r.Cells[ColumnIndex].Value))
            .Distinct()
            .OrderBy(t => t, StringComparer.CurrentCulture)
            .ToArray();
    }

    /// <summary>
    /// Filters the grid's data to the rows whose column value is the given text (null shows all).
    /// </summary>
    public void ApplyFilter(string value)
    {
        var source = DataGridView?.DataSource as BindingSource;
        if (source == null || !source.SupportsFiltering) return;
        string property = OwningColumn.DataPropertyName;
        FilterValue = value;
        source.Filter = value == null ? null : string.Format("Convert([{0}], 'System.String') = '{1}'", property.Replace("]", "\\]"), value.Replace("'", "''"));
        DataGridView.InvalidateCell(this);
    }
}
