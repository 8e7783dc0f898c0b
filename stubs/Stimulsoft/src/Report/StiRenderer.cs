// Stand-in's renderer: lays a report's enabled pages out top to bottom on A4 pages, filling {fields} from variables, band rows and localized texts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Stimulsoft.Base;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;

namespace Stimulsoft.Report
{
    internal class StiRenderer
    {
        /// <summary>
        /// Only a column, a variable, a first-row column or a localized text, with one optional
        /// Condition ? A : B choice, can fill braces here, unlike Stimulsoft, which takes a C#
        /// expression between braces.
        /// </summary>
        private static readonly Regex Field = new Regex(@"\{([^{}]+)\}");
        private static readonly Regex Choice = new Regex(@"^([^?:]+)\?([^?:]+):([^?:]+)$");
        private static readonly Regex Tag = new Regex(@"<[^>]+>");
        private static readonly Regex SubscriptAfterUnit = new Regex(@"(?<=\d \S+)<sub>");
        private readonly StiReport _report;
        private readonly List<StiPage> _pages = new List<StiPage>();
        private readonly Font _defaultFont = new Font("Arial", 10f);
        private StiPage _current;
        private string _pageName;
        private float _y;
        private const float Left = StiPage.PageMargin, Top = StiPage.PageMargin;
        private const float Width = StiPage.PageWidth - 2 * StiPage.PageMargin;
        private const float Bottom = StiPage.PageHeight - StiPage.PageMargin;

        public StiRenderer(StiReport report)
        {
            _report = report;
        }

        /// <summary>
        /// Components are stacked down the page in template order, each as tall as its Height or
        /// its measured content, and any left or top position is ignored, unlike Stimulsoft, which
        /// places each component at its own coordinates on the page.
        /// </summary>
        public List<StiPage> Render()
        {
            foreach (var page in _report.Pages.Where(IsEnabled))
            {
                _pageName = page.Name;
                NewPage();
                foreach (var component in page.Components)
                    Layout(component, null, null);
            }

            if (!StiLicense.IsLicensed)
            {
                using (var font = new Font("Arial", 7f))
                    foreach (var page in _pages)
                        page.Items.Add(new RenderedItem
                        {
                            Bounds = new RectangleF(Left, Bottom + 4, Width, 16),
                            Text = "Unlicensed report engine stand-in",
                            Font = (Font)font.Clone(),
                            TextColor = Color.Gray,
                            Alignment = StringAlignment.Far
                        });
            }
            return _pages;
        }

        private void NewPage()
        {
            _current = new StiPage { Name = _pageName };
            _pages.Add(_current);
            _y = Top;
        }

        private void EnsureSpace(float height)
        {
            if (_y + height > Bottom && _y > Top)
                NewPage();
        }

        private bool IsEnabled(StiComponent component)
        {
            if (!component.Enabled)
                return false;
            if (component.EnabledVariable == null)
                return true;
            return IsTrue(_report.Dictionary.Variables[component.EnabledVariable]?.ValueObject);
        }

        private static bool IsTrue(object value)
        {
            return value is bool flag ? flag : string.Equals(value?.ToString(), "true", StringComparison.OrdinalIgnoreCase);
        }

        private void Layout(StiComponent component, string source, object row)
        {
            if (!IsEnabled(component))
                return;
            switch (component)
            {
                case StiDataBand band:
                    IEnumerable<object> rows = _report.Data.TryGetValue(band.DataSourceName ?? "", out var list) ? list : new List<object>();
                    for (var i = band.Sort.Length - 2; i >= 0; i -= 2)
                    {
                        var column = band.Sort[i + 1];
                        // Sorting from the last key to the first, stably, leaves the first key deciding.
                        rows = band.Sort[i] == "DESC"
                            ? rows.OrderByDescending(r => ValueOf(r, column) as IComparable).ToList()
                            : rows.OrderBy(r => ValueOf(r, column) as IComparable).ToList();
                    }
                    foreach (var item in rows)
                        LayoutRow(band, band.DataSourceName, item);
                    break;
                case StiContainer container:
                    LayoutRow(container, source, row);
                    break;
                default:
                    var height = Measure(component, source, row, Width);
                    EnsureSpace(height);
                    Place(component, source, row, new RectangleF(Left, _y, Width, height));
                    _y += height;
                    break;
            }
        }

        /// <summary>A band's children side by side, each as wide as it says or an equal share of the rest.</summary>
        private void LayoutRow(StiContainer container, string source, object row)
        {
            var children = container.Components.Where(IsEnabled).ToList();
            if (children.Count == 0)
                return;
            if (children.Any(c => c is StiContainer))
            {
                foreach (var child in children)
                    Layout(child, source, row);
                return;
            }

            var widths = StiRowLayout.ColumnWidths(children, Width);
            var height = container.Height > 0 ? (float)container.Height : children.Select((c, i) => Measure(c, source, row, widths[i])).Max();
            EnsureSpace(height);
            var x = Left;
            for (var i = 0; i < children.Count; i++)
            {
                Place(children[i], source, row, new RectangleF(x, _y, widths[i], height));
                x += widths[i];
            }
            _y += height;
        }

        private float Measure(StiComponent component, string source, object row, float width)
        {
            if (component.Height > 0)
                return (float)component.Height;
            switch (component)
            {
                case StiText text:
                    using (var bitmap = new Bitmap(1, 1))
                    using (var g = Graphics.FromImage(bitmap))
                    {
                        g.PageUnit = GraphicsUnit.Display;
                        return g.MeasureString(Fill(TextOf(text), source, row), FontOf(text), (int)Math.Max(1, width - 4)).Height + 4;
                    }
                case StiImage image when image.Image != null:
                    return Math.Min(Bottom - Top, image.Image.Height * Math.Min(1f, width / Math.Max(1, image.Image.Width)));
                case StiImage _:
                    return 0;
                case StiChart _:
                    return 260;
                default:
                    return 0;
            }
        }

        private void Place(StiComponent component, string source, object row, RectangleF bounds)
        {
            if (bounds.Height <= 0)
                return;
            var item = new RenderedItem { Bounds = bounds, Fill = component.Brush?.FillColor, BorderColor = component.Border != null && component.Border.Side != Base.Drawing.StiBorderSides.None ? component.Border.Color : (Color?)null };
            switch (component)
            {
                case StiText text:
                    var editName = text.Editable ? text.Name + (row != null ? "#" + _current.Items.Count : "") : null;
                    item.Text = editName != null && _report.EditedFields.TryGetValue(editName, out var edited) ? edited : Fill(TextOf(text), source, row);
                    item.EditableName = editName;
                    item.Font = FontOf(text);
                    item.TextColor = text.TextBrush?.FillColor ?? Color.Black;
                    item.Alignment = text.HorAlignment;
                    item.LineAlignment = text.VertAlignment == StiVertAlignment.Center ? StringAlignment.Center
                        : text.VertAlignment == StiVertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Near;
                    break;
                case StiImage image:
                    item.Image = image.Image;
                    break;
                case StiChart chart:
                    // Drawn at twice the page resolution, so prints and PDF pages stay sharp.
                    item.Image = chart.Draw((int)bounds.Width, (int)bounds.Height, 2f, GetPoints);
                    break;
                default:
                    return;
            }
            _current.Items.Add(item);
        }

        /// <summary>The text of the component, or the globalization manager's text of its GlobalizedName.</summary>
        private string TextOf(StiText text)
        {
            var localized = string.IsNullOrEmpty(text.GlobalizedName) ? null : _report.GlobalizationManager?.GetString(text.GlobalizedName);
            return string.IsNullOrEmpty(localized) ? text.Text : localized;
        }

        private Font FontOf(StiText text)
        {
            if (text.Font != null)
                return text.Font;
            var style = _report.Styles.OfType<StiStyle>().FirstOrDefault(s => s.Name == text.StyleName);
            return style?.Font ?? _defaultFont;
        }

        /// <summary>Fills each {field}: a column of the band's row, a variable, a column of a source's first row, or a localized
        /// text; {Condition ? A : B} is filled with field A when the field Condition is true, else with field B.</summary>
        internal string Fill(string text, string source, object row)
        {
            var filled = Field.Replace(text ?? "", match =>
            {
                var key = match.Groups[1].Value.Trim();
                var choice = Choice.Match(key);
                if (choice.Success)
                    key = IsTrue(Lookup(choice.Groups[1].Value.Trim(), source, row)) ? choice.Groups[2].Value.Trim() : choice.Groups[3].Value.Trim();
                return Format(Lookup(key, source, row));
            });
            // Texts may carry simple HTML markup and entities; the plain renderer shows the text only, a <br> as a line break
            // and a subscript that follows a value's unit (as in "230.00 V<sub>L-L</sub>") after a space.
            return System.Net.WebUtility.HtmlDecode(Tag.Replace(SubscriptAfterUnit.Replace(filled.Replace("<br>", "\n"), " "), ""));
        }

        private object Lookup(string key, string source, object row)
        {
            var dot = key.IndexOf('.');
            if (row != null && dot > 0 && key.Substring(0, dot) == source)
                return ValueOf(row, key.Substring(dot + 1));
            var variable = _report.Dictionary.Variables[key];
            if (variable != null)
                return variable.ValueObject;
            if (dot > 0 && _report.Data.TryGetValue(key.Substring(0, dot), out var rows) && rows.Count > 0)
                return ValueOf(rows[0], key.Substring(dot + 1));
            return _report.GlobalizationManager?.GetString(key) ?? "";
        }

        private static string Format(object value)
        {
            switch (value)
            {
                case null: return "";
                case DBNull _: return "";
                case double number: return number.ToString("0.###", CultureInfo.CurrentCulture);
                case float number: return number.ToString("0.###", CultureInfo.CurrentCulture);
                default: return value.ToString();
            }
        }

        internal static object ValueOf(object row, string column)
        {
            switch (row)
            {
                case DataRow dataRow:
                    return dataRow.Table.Columns.Contains(column) ? dataRow[column] : null;
                case IDictionary dictionary:
                    return dictionary.Contains(column) ? dictionary[column] : null;
                case null:
                    return null;
            }
            var type = row.GetType();
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;
            var property = type.GetProperty(column, flags);
            if (property != null && property.GetIndexParameters().Length == 0)
                return property.GetValue(row);
            return type.GetField(column, flags)?.GetValue(row);
        }

        /// <summary>The argument and value of every row of the source that "Source.Column" names.</summary>
        private List<(object argument, object value)> GetPoints(string argumentColumn, string valueColumn)
        {
            var source = (valueColumn ?? "").Split('.')[0];
            if (!_report.Data.TryGetValue(source, out var rows))
                return new List<(object, object)>();
            string ColumnOf(string name) => name != null && name.Contains('.') ? name.Substring(name.IndexOf('.') + 1) : null;
            var argument = ColumnOf(argumentColumn);
            var value = ColumnOf(valueColumn);
            return rows.Select((r, i) => (argument != null ? ValueOf(r, argument) : i, value != null ? ValueOf(r, value) : null)).ToList();
        }
    }
}
