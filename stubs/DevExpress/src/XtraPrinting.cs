// Stand-in for DevExpress (not served by any registry): the grid's spreadsheet export, handed on to ClosedXML.
using System.Collections.Generic;
using ClosedXML.Excel;

namespace DevExpress.XtraPrinting
{
    /// <summary>Writes rows of values to one sheet of an .xlsx file.</summary>
    internal static class XlsxWriter
    {
        public static void Write(string filePath, string sheetName, IList<IList<object>> rows)
        {
            using (var workbook = new XLWorkbook())
            {
                IXLWorksheet sheet = workbook.Worksheets.Add(string.IsNullOrEmpty(sheetName) ? "Sheet1" : sheetName);
                for (int r = 0; r < rows.Count; r++)
                    for (int c = 0; c < rows[r].Count; c++)
                        sheet.Cell(r + 1, c + 1).Value = XLCellValue.FromObject(rows[r][c]);
                sheet.Row(1).Style.Font.Bold = true;
                sheet.Columns().AdjustToContents();
                workbook.SaveAs(filePath);
            }
        }
    }
}
