// Stand-in for GemBox.Spreadsheet.ExcelWorksheet: zero-based cells and columns with values, styles and widths, copied into a ClosedXML sheet on save.
using System;
using System.Collections.Generic;
using ClosedXML.Excel;

namespace GemBox.Spreadsheet
{
    public class ExcelWorksheet
    {
        internal ExcelWorksheet(string name)
        {
            Name = name;
            Cells = new CellRange(this);
            Columns = new ExcelColumnCollection();
        }

        public string Name { get; }

        public CellRange Cells { get; }

        public ExcelColumnCollection Columns { get; }

        internal readonly Dictionary<(int row, int column), ExcelCell> CellMap = new Dictionary<(int, int), ExcelCell>();

        internal void WriteTo(IXLWorksheet target)
        {
            foreach (var column in Columns.All)
            {
                var xlColumn = target.Column(column.Key + 1);
                if (column.Value.Width > 0)
                    xlColumn.Width = column.Value.Width / 256.0;
                column.Value.Style?.ApplyTo(xlColumn.Style);
            }

            foreach (var entry in CellMap)
            {
                var xlCell = target.Cell(entry.Key.row + 1, entry.Key.column + 1);
                var cell = entry.Value;
                var style = cell.Style ?? (Columns.All.TryGetValue(entry.Key.column, out var column) ? column.Style : null);
                style?.ApplyTo(xlCell.Style);
                SetValue(xlCell, cell.Value);
            }
        }

        private static void SetValue(IXLCell target, object value)
        {
            switch (value)
            {
                case null:
                    break;
                case DateTime dateTime:
                    target.Value = dateTime;
                    break;
                case TimeSpan timeSpan:
                    target.Value = timeSpan;
                    break;
                case bool flag:
                    target.Value = flag;
                    break;
                case string text:
                    target.Value = text;
                    break;
                case IConvertible number when IsNumber(number):
                    target.Value = number.ToDouble(null);
                    break;
                default:
                    target.Value = value.ToString();
                    break;
            }
        }

        private static bool IsNumber(IConvertible value)
        {
            var code = value.GetTypeCode();
            return code >= TypeCode.SByte && code <= TypeCode.Decimal;
        }
    }

    public class CellRange
    {
        private readonly ExcelWorksheet _sheet;

        internal CellRange(ExcelWorksheet sheet)
        {
            _sheet = sheet;
        }

        /// <summary>The cell at the zero-based row and column, created on first use.</summary>
        public ExcelCell this[int row, int column]
        {
            get
            {
                if (row < 0 || column < 0)
                    throw new ArgumentOutOfRangeException(row < 0 ? nameof(row) : nameof(column));
                if (!_sheet.CellMap.TryGetValue((row, column), out var cell))
                {
                    cell = new ExcelCell();
                    _sheet.CellMap[(row, column)] = cell;
                }
                return cell;
            }
        }
    }

    public class ExcelCell
    {
        public object Value { get; set; }

        /// <summary>The cell's own style; when unset the column's style applies.</summary>
        public CellStyle Style { get; set; }
    }

    public class ExcelColumnCollection
    {
        internal readonly SortedDictionary<int, ExcelColumn> All = new SortedDictionary<int, ExcelColumn>();

        public ExcelColumn this[int index]
        {
            get
            {
                if (index < 0)
                    throw new ArgumentOutOfRangeException(nameof(index));
                if (!All.TryGetValue(index, out var column))
                {
                    column = new ExcelColumn();
                    All[index] = column;
                }
                return column;
            }
        }
    }

    public class ExcelColumn
    {
        /// <summary>Width in 1/256 of a character's width; 0 keeps the default width.</summary>
        public int Width { get; set; }

        public CellStyle Style { get; set; }
    }
}
