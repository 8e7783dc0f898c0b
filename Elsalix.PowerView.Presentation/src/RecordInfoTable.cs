/*
 * Flattens a RecordInfo into a two-column table, with the item name in the first column and its
 * value in the second. Each group contributes one row that holds the group name and an empty
 * value, and its position is recorded as a title row, followed by one row per item. There are no
 * column headers or row-header columns. When printing, clamp description values are shortened. The
 * renderer left-aligns both cells and headers.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using System.Drawing;

namespace Elsalix.PowerView.Presentation.RecordInfo
{
    /// <summary>
    /// This class is used to build record information table
    /// </summary>
    public class RecordInfoTable : IHierarchicalTable
    {
        private RecordInfo _recordInfo;

        /// <summary>
        /// Each entry holds the index of a group's name row within _internalTable.
        /// </summary>
        private List<TitleRow> _titleRows = new List<TitleRow>();
        // Generate the internal table on construction.
        protected List<IInfoItem> _internalTable = new List<IInfoItem>();

        public int NumberOfDataColumns
        {
            get
            {
                return 2;
            }
        }

        public int NumberOfRows
        {
            get { return _internalTable.Count; }
        }

        public int NumberOfColumnHeaderLevels
        {
            get { return 0; }
        }

        public int NumberOfLeftmostColumnsToUseAsRowHeaders
        {
            get { return 0; }
        }

        public int GetColumnHeaderColumnSpan(int level, int dataColumnNumber)
        {
            return 1;
        }

        public int GetColumnHeaderRowSpan(int level, int dataColumnNumber)
        {
            return 1;
        }

        public string GetColumnHeaderText(int level, int dataColumnNumber)
        {
            return string.Empty; 
        }

        /// <summary>
        /// Column 0 gives the item name, and any other column number gives the value.
        /// </summary>
        public string GetTableValue(int dataColumnNumber, int row)
        {
            if (dataColumnNumber == 0)
            {
                return _internalTable[row].Name;
            }
            else
            {
                return _internalTable[row].Value;
            }
        }

        public bool ShouldRenderCellAsHeader(int dataColumnNumber, int row)
        {
            return false;
        }

        /// <summary>
        /// Returns the table's own list, so changes made by a caller alter this table's title rows.
        /// </summary>
        public List<TitleRow> GetTitleRows()
        {
            return _titleRows;
        }

        public List<TitleRow> GetHeaderTitleRows()
        {
            // No header title rows are provided, and callers receive null rather than an empty
            // list.
            return null;
        }

        public RecordInfoTable(RecordInfo recordInfo, bool isPrinting = false)
        {
            _recordInfo = recordInfo;
            foreach (var group in _recordInfo.InfoGroups)
            {
                // The count is read before the group row is added, so it equals the index that row
                // is about to take.
                _titleRows.Add(new TitleRow(_internalTable.Count, group.Name));

                _internalTable.Add(new InfoItem(group.Name, string.Empty));

                foreach (var item in group.InfoItems)
                {
                    // Both operands are always evaluated, and the branch is taken only for clamp
                    // descriptions while printing. Otherwise the original item is reused
                    // unchanged.
                    if ((item.IsClampDescription) & isPrinting)
                    {
                        string truncated = string.Empty;
                        // A value with a comma and a parenthesis is cut just before the first "(",
                        // and any trailing space is kept. For example, "Clamp, 100 A (extra)"
                        // becomes "Clamp, 100 A ". Any other value keeps at most its first 60
                        // characters.
                        if (item.Value.Contains(",") && item.Value.IndexOf('(') >= 0)
                        {
                            truncated = item.Value.Substring(0, item.Value.IndexOf('('));
                        }
                        else
                        {
                            truncated = RecordInfoTable.TruncateLongString(item.Value, 60);
                        }

                        // A new item is created so that the RecordInfo's own item keeps its full
                        // value.
                        var ii = new InfoItem(item.Name, truncated, true);
                        _internalTable.Add(ii);
                    }
                    else
                    {
                        _internalTable.Add(item);
                    }
                }
            }
        }

        public static string TruncateLongString(string str, int maxLength)
        {
            // Strings no longer than maxLength come back whole.
            return str.Substring(0, Math.Min(str.Length, maxLength));
        }
    }

    public class RecordInfoTableRenderer : BaseHierarchicalTableRenderer
    {
        protected override StringAlignment GetHorizontalAlignment(int row, int col)
        {
            {
                return StringAlignment.Near;
            }
        }

        protected override StringAlignment GetHeaderHorizontalAlignment(int level, int col)
        {
            return StringAlignment.Near;
        }
    }
}
