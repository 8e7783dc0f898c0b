/*
 * Flattens a multi-level table header into one string per data column by joining each level's text
 * with " / ", starting from level 0.
 */
using Elsalix.PowerView.Common;
using System.Collections.Generic;

namespace Elsalix.PowerView.Presentation
{
    class DefaultHierarchicalHeadersFormatter : IHierarchicalHeadersFormatter
    {
        public IList<string> GetColumnHeadersAsOneString(IHierarchicalTable table)
        {
            int NumberOfDataColumns = table.NumberOfDataColumns;
            int NumberOfColumnHeaderLevels = table.NumberOfColumnHeaderLevels;
            // Fixed at 0, not taken from the table, so the leftmost row-header column also gets a
            // header string.
            int NumberOfLeftmostColumnsToUseAsRowHeaders = 0;

            IList<string> columnHeadersAsStrings = new List<string>();

            for (int i = NumberOfLeftmostColumnsToUseAsRowHeaders; i < NumberOfDataColumns; ++i)
                columnHeadersAsStrings.Add(table.GetColumnHeaderText(0, i));

            for (int i = 1; i < NumberOfColumnHeaderLevels; ++i)
            {
                for (int j = NumberOfLeftmostColumnsToUseAsRowHeaders; j < NumberOfDataColumns; ++j)
                    columnHeadersAsStrings[j - NumberOfLeftmostColumnsToUseAsRowHeaders] +=
                         " / " + table.GetColumnHeaderText(i, j);
            }
            return columnHeadersAsStrings;
        }
    }
}
