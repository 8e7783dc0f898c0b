/*
 * Writes export data to an .xlsx workbook with GemBox.Spreadsheet, one worksheet per table.
 * Transform removes any existing file, registers three named cell styles, fills in the document
 * properties and the cells, then saves. The nested ExcelExportStyle only creates the named styles.
 * The column, header and value steps look those styles up by name, so they must be defined before
 * any cells are filled. GetValue turns each raw value into what the cell stores, replacing nulls
 * and non-finite numbers with a dash.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using GemBox.Spreadsheet;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.Properties;


namespace Elsalix.PowerView.Presentation.Export.ExporterType
{
    public class ExcelExport : IExport
    {
        public string FileFilter => Localization.ExcelFilesExtensionFilters + Localization.AndAlsoAllFilesExtensionFilters;

        public string FileExtension => "xlsx";

        public void Transform(IExportBuilder builder, ExportTarget target)
        {
            var eData = builder.GetExportData(target.ExpFilter);

            var file = new FileInfo(target.Name);
            // If the old file cannot be deleted because it is in use, the user is told and nothing
            // is written.
            if (file.Exists)
            {
                try
                {
                    file.Delete();
                }
                catch (IOException)
                {
                    System.Windows.Forms.MessageBox.Show(Localization.GetString("FileInUseWarning"));
                    return;
                }
            }
            var workbook = new ExcelFile();

            _exportStyle.DefineCellStyles(workbook);

            SetWorkbookProperties(eData, workbook);

            SetCellValues(eData, workbook);

            //Save excel file
            workbook.Save(file.FullName);
        }

        private class ExcelExportStyle
        {
            private const int FontSize = 10;
            private const string FontName = "Calibri";
            public const string HeaderStyleName = "HeaderCell";
            public const string TimeStyleName = "DateTimeCell";
            public const string ValueStyleName = "SampleValueCell";

            public void DefineCellStyles(ExcelFile pck)
            {
                DefineHeaderStyles(pck, HeaderStyleName);
                DefineCellValueStyles(pck, ValueStyleName);
                DefineCellDateTimeStyle(pck, TimeStyleName);
            }

            private static void DefineCellDateTimeStyle(ExcelFile pck, string name)
            {
                // Size is in twentieths of a point, so FontSize*20 = 200 gives a 10-point font;
                // the other two styles use the same calculation.
                var tmpFont = new ExcelFont {Weight = ExcelFont.NormalWeight, Size = FontSize*20, Name = FontName};
                var dateTimeCellStyle = pck.Styles.Add(name);
                dateTimeCellStyle.Font = tmpFont;

                //format showing date time
                var systemUiDateTimeFormat = CultureInfo.CurrentUICulture.DateTimeFormat;
                // The pattern follows the current UI culture; for example, en-US gives M/d/yyyy
                // h:mm:ss tt.
                var systemUiDateTimePattern = systemUiDateTimeFormat.ShortDatePattern + " " + systemUiDateTimeFormat.LongTimePattern;

                dateTimeCellStyle.NumberFormat = systemUiDateTimePattern;

                // Fill the cell with solid light blue color.
                dateTimeCellStyle.FillPattern.SetSolid(SpreadsheetColor.FromArgb(Color.AliceBlue.ToArgb()));
            }

            private static void DefineCellValueStyles(ExcelFile pck, string name)
            {
                var sampleValueCellStyleFont = new ExcelFont
                {
                    Weight = ExcelFont.NormalWeight,
                    Size = FontSize * 20,
                    Name = FontName
                };
               
                var sampleValueCellStyle = pck.Styles.Add(name);
                sampleValueCellStyle.Font = sampleValueCellStyleFont;

                sampleValueCellStyle.NumberFormat = NumberFormatBuilder.Number(2, 2);
            }

            private static void DefineHeaderStyles(ExcelFile pck, string name)
            {
                var headerCellStyleFont = new ExcelFont {Weight = ExcelFont.BoldWeight, Size = FontSize*20, Name = FontName};
                var headerCellStyle = pck.Styles.Add(name);
                headerCellStyle.Font = headerCellStyleFont;

                // Fill the cell with solid sky blue color.
                headerCellStyle.FillPattern.SetSolid(SpreadsheetColor.FromArgb(Color.SkyBlue.ToArgb()));
            }
        }

        /// <summary>
        /// One style helper shared by all Transform calls; it holds no state of its own.
        /// </summary>
        private readonly ExcelExportStyle _exportStyle = new ExcelExportStyle();

        /// <summary>
        /// If memory runs out, a message is shown and the method returns normally, so Transform
        /// still saves the workbook with the sheets filled up to that point.
        /// </summary>
        private void SetCellValues(IExportData exportData, ExcelFile pck)
        {
            try
            {
                foreach (var table in exportData.Tables)
                {
                    var sheet = pck.Worksheets.Add(table.Name);

                    ApplyColumnStyles(sheet, pck, table);

                    AddHeaderRow(table, sheet, pck);

                    AddTableRows(table, sheet);

                    //make first column bigger
                    sheet.Columns[0].Width = 5000;

                    //set width of the other columns
                    for (var i = 1; i < table.Columns.Count; i++)
                    {
                        sheet.Columns[i].Width = 3000;
                    }
                }
            }
            catch (OutOfMemoryException)
            {
                System.Windows.Forms.MessageBox.Show(Resources.ExcelExport_SetCellValues_Unable_to_export__Export_table_too_large_,Resources.Error,System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// The row count is taken from the first column and is zero for a table with no columns, so
        /// every column must hold at least that many values. Data starts at row 1, below the header
        /// row 0. For example, 3 columns with 100 values fill rows 1 to 100 in columns 0 to 2.
        /// </summary>
        private void AddTableRows(IExportTable table, ExcelWorksheet sheet)
        {
            var columnCount = table.Columns.Count;
            var rowsCount = 0;
            if (columnCount > 0)
            {
                rowsCount = table.Columns[0].Values.Length;
            }

            for (var rowIndex = 0; rowIndex < rowsCount; rowIndex++)
            {
                for (var columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    var column = table.Columns[columnIndex];
                    var value = GetValue(column.Values[rowIndex], column);

                    sheet.Cells[rowIndex + 1, columnIndex].Value = value;
                }
            }
        }

        private void ApplyColumnStyles(ExcelWorksheet sheet, ExcelFile workbook, IExportTable table)
        {
            for (var index = 0; index < table.Columns.Count; index++)
            {
                var column = table.Columns[index];

                // DateTime columns get the date-time style, and every other type gets the value
                // style.
                if (column.Info.TypeCode == TypeCode.DateTime)
                {
                    sheet.Columns[index].Style = workbook.Styles[ExcelExportStyle.TimeStyleName];
                }
                else
                {
                    sheet.Columns[index].Style = workbook.Styles[ExcelExportStyle.ValueStyleName];
                }

            }
        }

        private static void AddHeaderRow(IExportTable table, ExcelWorksheet sheet, ExcelFile workbook)
        {
            for (var index = 0; index < table.Columns.Count; index++)
            {
                //header cells
                var column = table.Columns[index];
                var headerCell = sheet.Cells[0, index];

                headerCell.Value = column.Info.ColumnName;
                // Set on each cell after the column styles, so header cells use the bold header
                // style instead of their column's style.
                headerCell.Style = workbook.Styles[ExcelExportStyle.HeaderStyleName];
            }
        }

        private static void SetWorkbookProperties(IExportData exportData, ExcelFile pck)
        {
            //Defines
            var author = Environment.UserName;
            // The title is the application name, a space and the export data name; it is used for
            // both Subject and Title.
            var title = Localization.ApplicationFullName + " " + exportData.Name;

            var prop = pck.DocumentProperties;
            prop.BuiltIn[BuiltInDocumentProperties.Author] = author;
            prop.BuiltIn[BuiltInDocumentProperties.Company] = VendorInfo.CompanyLong;
            prop.BuiltIn[BuiltInDocumentProperties.Manager] = VendorInfo.AppNameLong;
            prop.BuiltIn[BuiltInDocumentProperties.Subject] = title;
            prop.BuiltIn[BuiltInDocumentProperties.Title] = title;
        }

        /// <summary>
        /// DateTime values pass through unchanged. Double and Single values are rounded to 6
        /// decimal places, so 1.23456789 becomes 1.234568, and NaN or infinity becomes the text -.
        /// Any other type becomes its string, or - when null. The unboxing casts throw unless the
        /// value is exactly a boxed double or float.
        /// </summary>
        private static object GetValue(object p, IExportColumn column)
        {
            switch (column.Info.TypeCode)
            {
                case TypeCode.DateTime:
                    return p;
                case TypeCode.Double:
                    var value = Math.Round((double) p, 6);
                    if (value.IsFinite())
                    {
                        return value;
                    }
                    else
                    {
                        return "-";
                    }
                case TypeCode.Single:
                    var singleValue = (float) p;
                    // The float is widened to double for Math.Round and then narrowed back, so the
                    // result goes through float rounding again.
                    singleValue = (float)Math.Round(singleValue, 6);
                    if (float.IsNaN(singleValue) || float.IsInfinity(singleValue))
                    {
                        return "-";
                    }
                    else
                    {
                        return singleValue;
                    }
                default:
                    return p?.ToString() ?? "-";
            }
        }
    }
}
