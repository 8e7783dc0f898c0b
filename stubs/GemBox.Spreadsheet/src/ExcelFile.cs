// Stand-in for GemBox.Spreadsheet.ExcelFile: a workbook of styles, sheets and properties that Save writes as a real .xlsx through ClosedXML.
using System.Collections.Generic;
using ClosedXML.Excel;

namespace GemBox.Spreadsheet
{
    public class ExcelFile
    {
        public ExcelFile()
        {
            SpreadsheetInfo.CheckLicenseSet();
        }

        public CellStyleCollection Styles { get; } = new CellStyleCollection();

        public ExcelWorksheetCollection Worksheets { get; } = new ExcelWorksheetCollection();

        public DocumentProperties DocumentProperties { get; } = new DocumentProperties();

        /// <summary>Writes the workbook as an Office Open XML spreadsheet.</summary>
        public void Save(string path)
        {
            using (var workbook = new XLWorkbook())
            {
                foreach (var sheet in Worksheets)
                    sheet.WriteTo(workbook.Worksheets.Add(sheet.Name));
                // A workbook needs at least one sheet.
                if (Worksheets.Count == 0)
                    workbook.Worksheets.Add("Sheet1");

                var builtIn = DocumentProperties.BuiltIn;
                workbook.Properties.Author = builtIn[BuiltInDocumentProperties.Author];
                workbook.Properties.Company = builtIn[BuiltInDocumentProperties.Company];
                workbook.Properties.Manager = builtIn[BuiltInDocumentProperties.Manager];
                workbook.Properties.Subject = builtIn[BuiltInDocumentProperties.Subject];
                workbook.Properties.Title = builtIn[BuiltInDocumentProperties.Title];
                workbook.Properties.Comments = "Written by an unlicensed spreadsheet stand-in.";

                workbook.SaveAs(path);
            }
        }
    }

    public class CellStyleCollection
    {
        private readonly Dictionary<string, CellStyle> _styles = new Dictionary<string, CellStyle>();

        /// <summary>Adds a named style, replacing one of the same name.</summary>
        public CellStyle Add(string name)
        {
            var style = new CellStyle();
            _styles[name] = style;
            return style;
        }

        public CellStyle this[string name] => _styles[name];
    }

    public class ExcelWorksheetCollection : List<ExcelWorksheet>
    {
        public ExcelWorksheet Add(string name)
        {
            var sheet = new ExcelWorksheet(name);
            Add(sheet);
            return sheet;
        }
    }
}
