/*
 * Adds the header row of the inverter table. It reuses line column captions in four slots, puts
 * the localized Inverter caption in the sixth slot and leaves the other caption slots empty.
 */
using System.Data;

using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer.Views.PowerPV
{
    public class RmsTableHeaderInfoInverter : IRmsTableHeaderInfo
    {
        public string Name { get; }
        public RmsTableHeaderInfoInverter(string name)
        {
            Name = name;
        }

        public void InsertHeaderRow(TypedDataTable table, int tableIndex, int tableHeaderIndex)
        {
            var newRow = table.NewRow() as TypedDataRow;
            newRow.RowType = RowType.Header;
            // Eleven values: eight caption slots, then the table index, the header index and an
            // empty string. The table needs at least eleven columns or the ItemArray assignment
            // throws.
            newRow.ItemArray = new object[]
            {
                Presentation.ClassLocalization.LocalizedRmsSingleRow.LineColumnNames[1],
                Presentation.ClassLocalization.LocalizedRmsSingleRow.LineColumnNames[0],
                string.Empty,
                Presentation.ClassLocalization.LocalizedRmsSingleRow.LineColumnNames[7],
                string.Empty,
                Presentation.Localization.GetString("Inverter"),
                string.Empty,
                string.Empty,
                tableIndex,
                tableHeaderIndex,
                string.Empty
            };
            table.Rows.Add(newRow);
        }
    }
}
