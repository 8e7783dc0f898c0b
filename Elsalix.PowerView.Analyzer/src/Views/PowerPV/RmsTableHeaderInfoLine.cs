/*
 * Adds the header row for line tables, with line column captions in every caption slot except the
 * fifth, which stays empty.
 */
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer.Views.PowerPV
{
    public class RmsTableHeaderInfoLine : IRmsTableHeaderInfo
    {
        public string Name { get; }
        public RmsTableHeaderInfoLine(string name)
        {
            Name = name;
        }

        public void InsertHeaderRow(TypedDataTable table, int tableIndex, int tableHeaderIndex)
        {
            var newRow = table.NewRow() as TypedDataRow;
            newRow.RowType = RowType.Header;
            // Captions come from LineColumnNames in the order 1, 0, 6, 7, then 2, 3, 4. The last
            // three values hold tableIndex, tableHeaderIndex and an empty string, so the table
            // needs at least eleven columns.
            newRow.ItemArray = new object[]
            {
                Presentation.ClassLocalization.LocalizedRmsSingleRow.LineColumnNames[1],
                Presentation.ClassLocalization.LocalizedRmsSingleRow.LineColumnNames[0],
                Presentation.ClassLocalization.LocalizedRmsSingleRow.LineColumnNames[6],
                Presentation.ClassLocalization.LocalizedRmsSingleRow.LineColumnNames[7],
                string.Empty,
                Presentation.ClassLocalization.LocalizedRmsSingleRow.LineColumnNames[2],
                Presentation.ClassLocalization.LocalizedRmsSingleRow.LineColumnNames[3],
                Presentation.ClassLocalization.LocalizedRmsSingleRow.LineColumnNames[4],
                tableIndex,
                tableHeaderIndex,
                string.Empty
            };
            table.Rows.Add(newRow);
        }
    }
}
