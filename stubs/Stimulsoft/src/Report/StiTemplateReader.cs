// Stand-in's template reader: builds a report's pages, components and styles from the plain XML template format described in the README.
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report
{
    internal static class StiTemplateReader
    {
        /// <summary>
        /// Reads only the simple XML layout handled below, unlike Stimulsoft, which loads its own
        /// .mrt report templates.
        /// </summary>
        public static void Read(StiReport report, XDocument document)
        {
            var root = document.Root ?? throw new FormatException("The report template is empty.");
            report.ReportName = (string)root.Attribute("Name") ?? "";
            foreach (var style in root.Elements("Style"))
            {
                report.Styles.Add(new StiStyle { Name = (string)style.Attribute("Name"), Font = ReadFont(style) ?? new Font("Arial", 10f) });
            }
            // Variables the template declares, with their initial value (the code may set them).
            foreach (var variable in root.Elements("Variable"))
            {
                var value = (string)variable.Attribute("Value");
                report.Dictionary.Variables.Add(new Dictionary.StiVariable("", (string)variable.Attribute("Name"),
                    bool.TryParse(value, out var flag) ? flag : value));
            }
            foreach (var pageElement in root.Elements("Page"))
            {
                var page = new StiPage();
                ReadCommon(page, pageElement);
                report.Pages.Add(page);
                ReadChildren(page, page, pageElement);
            }
        }

        private static void ReadChildren(StiPage page, StiContainer container, XElement element)
        {
            foreach (var child in element.Elements())
            {
                var component = Create(child);
                if (component == null)
                    continue;
                ReadCommon(component, child);
                component.Page = page;
                component.Parent = container;
                container.Components.Add(component);
                if (component is StiContainer childContainer)
                    ReadChildren(page, childContainer, child);
            }
        }

        private static StiComponent Create(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "Text":
                    return new StiText
                    {
                        Text = element.Value,
                        Font = ReadFont(element),
                        StyleName = (string)element.Attribute("Style"),
                        HorAlignment = ReadAlignment((string)element.Attribute("Align")),
                        Editable = (bool?)element.Attribute("Editable") ?? false,
                        Brush = ReadBrush((string)element.Attribute("Fill")),
                        Border = (bool?)element.Attribute("Border") == true ? new StiBorder(StiBorderSides.All, Color.Gray, 1, StiPenStyle.Solid, false, 0, null, false) : null
                    };
                case "Image":
                    return new StiImage();
                case "Chart":
                    return ReadChart(element);
                case "DataBand":
                    return new StiDataBand { DataSourceName = (string)element.Attribute("DataSource") };
                case "GroupHeaderBand":
                    return new StiGroupHeaderBand();
                case "Band":
                    return new StiBand();
                default:
                    return null;
            }
        }

        private static StiChart ReadChart(XElement element)
        {
            var chart = new StiChart();
            chart.Title.Text = (string)element.Attribute("Title") ?? "";
            var area = (StiAxisArea)chart.Area;
            area.XAxis.Title.Text = (string)element.Attribute("XTitle") ?? "";
            area.YAxis.Title.Text = (string)element.Attribute("YTitle") ?? "";
            foreach (var seriesElement in element.Elements("Series"))
            {
                StiSeries series;
                switch ((string)seriesElement.Attribute("Type"))
                {
                    case "SteppedLine": series = new StiSteppedLineSeries(); break;
                    case "Column": series = new StiClusteredColumnSeries(); break;
                    case "StackedColumn": series = new StiStackedColumnSeries(); break;
                    case "Pie": series = new StiPieSeries(); break;
                    default: series = new StiLineSeries(); break;
                }
                series.ArgumentDataColumn = (string)seriesElement.Attribute("Argument");
                series.ValueDataColumn = (string)seriesElement.Attribute("Value");
                series.TitleValue = (string)seriesElement.Attribute("Title") ?? "";
                series.Chart = chart;
                chart.Series.Add(series);
            }
            return chart;
        }

        private static void ReadCommon(StiComponent component, XElement element)
        {
            component.Name = (string)element.Attribute("Name") ?? "";
            var enabled = (string)element.Attribute("Enabled");
            if (enabled != null && enabled.StartsWith("{") && enabled.EndsWith("}"))
                component.EnabledVariable = enabled.Substring(1, enabled.Length - 2);
            else if (enabled != null)
                component.Enabled = !string.Equals(enabled, "false", StringComparison.OrdinalIgnoreCase);
            component.Height = ReadNumber(element, "Height");
            component.Width = ReadNumber(element, "Width");
        }

        private static double ReadNumber(XElement element, string name)
        {
            var text = (string)element.Attribute(name);
            return text != null && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : 0;
        }

        private static Font ReadFont(XElement element)
        {
            var size = ReadNumber(element, "FontSize");
            var name = (string)element.Attribute("FontName");
            var bold = (bool?)element.Attribute("Bold") ?? false;
            var italic = (bool?)element.Attribute("Italic") ?? false;
            if (size <= 0 && name == null && !bold && !italic)
                return null;
            return new Font(name ?? "Arial", size > 0 ? (float)size : 10f, (bold ? FontStyle.Bold : 0) | (italic ? FontStyle.Italic : 0));
        }

        private static StringAlignment ReadAlignment(string text)
        {
            switch (text)
            {
                case "Center": return StringAlignment.Center;
                case "Right": return StringAlignment.Far;
                default: return StringAlignment.Near;
            }
        }

        private static StiBrush ReadBrush(string color)
        {
            return string.IsNullOrEmpty(color) ? null : new StiSolidBrush(ColorTranslator.FromHtml(color));
        }
    }
}
