/*
 * Adds the header row for phase tables, filling all eight caption slots with phase column
 * captions.
 */
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer.Views.PowerPV
{
    public class RmsTableHeaderInfoPhase : IRmsTableHeaderInfo
    {
        public string Name { get; }
        public RmsTableHeaderInfoPhase(string name)
        {
            Name = name;
        }

        public void InsertHeaderRow(TypedDataTable table, int tableIndex, int tableHeaderIndex)
        {
            var newRow = table.NewRow() as TypedDataRow;
            newRow.RowType = RowType.Header;
            // The slot order taken from PhaseColumnNames is 1, 0, 6, 7, 5, 2, 3, 4; unlike the
            // line header, the fifth slot holds index 5. The table index, header index and an
            // empty string follow, and the row is appended after any rows already in the table.
            newRow.ItemArray = new object[]
            {
                Presentation.ClassLocalization.LocalizedRmsSingleRow.PhaseColumnNames[1],
                Presentation.ClassLocalization.LocalizedRmsSingleRow.PhaseColumnNames[0],
                Presentation.ClassLocalization.LocalizedRmsSingleRow.PhaseColumnNames[6],
                Presentation.ClassLocalization.LocalizedRmsSingleRow.PhaseColumnNames[7],
                Presentation.ClassLocalization.LocalizedRmsSingleRow.PhaseColumnNames[5],
                Presentation.ClassLocalization.LocalizedRmsSingleRow.PhaseColumnNames[2],
                Presentation.ClassLocalization.LocalizedRmsSingleRow.PhaseColumnNames[3],
                Presentation.ClassLocalization.LocalizedRmsSingleRow.PhaseColumnNames[4],
                tableIndex,
                tableHeaderIndex,
                string.Empty
            };
            table.Rows.Add(newRow);
        }
    }
}
