// Stand-in for GemBox.Spreadsheet's styling types: cell style, font, fill, colour, number format and document properties, applied to ClosedXML styles.
using System;
using System.Collections.Generic;
using System.Drawing;
using ClosedXML.Excel;

namespace GemBox.Spreadsheet
{
    public class CellStyle
    {
        public ExcelFont Font { get; set; }

        /// <summary>An Excel number format code, such as "0.00" or "dd.MM.yyyy HH:mm:ss".</summary>
        public string NumberFormat { get; set; }

        public ExcelFillPattern FillPattern { get; } = new ExcelFillPattern();

        internal void ApplyTo(IXLStyle target)
        {
            if (Font != null)
            {
                if (!string.IsNullOrEmpty(Font.Name))
                    target.Font.FontName = Font.Name;
                if (Font.Size > 0)
                    target.Font.FontSize = Font.Size / 20.0;
                target.Font.Bold = Font.Weight >= ExcelFont.BoldWeight;
            }

            if (!string.IsNullOrEmpty(NumberFormat))
                target.NumberFormat.Format = NumberFormat;

            if (FillPattern.SolidColor.HasValue)
            {
                target.Fill.PatternType = XLFillPatternValues.Solid;
                target.Fill.BackgroundColor = XLColor.FromColor(FillPattern.SolidColor.Value);
            }
        }
    }

    public class ExcelFont
    {
        public const int NormalWeight = 400;
        public const int BoldWeight = 700;

        public int Weight { get; set; } = NormalWeight;

        /// <summary>Size in twentieths of a point.</summary>
        public int Size { get; set; }

        public string Name { get; set; }
    }

    public class ExcelFillPattern
    {
        internal Color? SolidColor { get; private set; }

        public void SetSolid(SpreadsheetColor color)
        {
            SolidColor = color.Color;
        }
    }

    public struct SpreadsheetColor
    {
        internal Color Color { get; private set; }

        public static SpreadsheetColor FromArgb(int argb)
        {
            return new SpreadsheetColor { Color = Color.FromArgb(argb) };
        }
    }

    public static class NumberFormatBuilder
    {
        /// <summary>A number format with at least and at most the given decimal places, e.g. (2, 4) gives "0.00##".</summary>
        public static string Number(int minimumDecimals, int maximumDecimals)
        {
            if (minimumDecimals < 0 || maximumDecimals < minimumDecimals)
                throw new ArgumentOutOfRangeException(nameof(maximumDecimals));
            if (maximumDecimals == 0)
                return "0";
            return "0." + new string('0', minimumDecimals) + new string('#', maximumDecimals - minimumDecimals);
        }
    }

    public enum BuiltInDocumentProperties
    {
        Author,
        Company,
        Manager,
        Subject,
        Title
    }

    public class DocumentProperties
    {
        public BuiltInDocumentPropertyCollection BuiltIn { get; } = new BuiltInDocumentPropertyCollection();
    }

    public class BuiltInDocumentPropertyCollection
    {
        private readonly Dictionary<BuiltInDocumentProperties, string> _values = new Dictionary<BuiltInDocumentProperties, string>();

        public string this[BuiltInDocumentProperties property]
        {
            get => _values.TryGetValue(property, out var value) ? value : null;
            set => _values[property] = value;
        }
    }
}
