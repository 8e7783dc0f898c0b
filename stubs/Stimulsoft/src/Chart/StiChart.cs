// Stand-in for Stimulsoft.Report.Chart.StiChart: a chart component that draws its series from the registered data into a bitmap.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using Stimulsoft.Base.Chart;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Chart
{
    public class StiChart : StiComponent
    {
        public StiSeriesCollection Series { get; private set; } = new StiSeriesCollection();
        public StiConstantLinesCollection ConstantLines { get; private set; } = new StiConstantLinesCollection();
        public StiStripsCollection Strips { get; private set; } = new StiStripsCollection();
        public StiLegend Legend { get; set; } = new StiLegend();
        public StiArea Area { get; set; } = new StiAxisArea();
        public StiChartTitle Title { get; set; } = new StiChartTitle();

        internal override StiComponent CloneComponent()
        {
            var copy = (StiChart)base.CloneComponent();
            copy.Series = new StiSeriesCollection();
            copy.Series.AddRange(Series);
            copy.ConstantLines = new StiConstantLinesCollection();
            copy.ConstantLines.AddRange(ConstantLines);
            copy.Strips = new StiStripsCollection();
            copy.Strips.AddRange(Strips);
            return copy;
        }

        /// <summary>Draws the chart; values come from the data sources that the series' columns name.</summary>
        internal Bitmap Draw(int width, int height, float scale, Func<string, string, List<(object argument, object value)>> getPoints)
        {
            var bitmap = new Bitmap(Math.Max(1, (int)(width * scale)), Math.Max(1, (int)(height * scale)));
            using (var g = Graphics.FromImage(bitmap))
            {
                g.PageUnit = GraphicsUnit.Pixel;
                g.ScaleTransform(scale, scale);
                g.Clear(Color.White);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                var top = 4f;
                if (Title.Visible && !string.IsNullOrEmpty(Title.Text))
                {
                    g.DrawString(Title.Text, Title.Font, Brushes.Black, 4, top);
                    top += Title.Font.GetHeight(g) + 2;
                }

                var series = Series.Select(s => (series: s, points: getPoints(s.ArgumentDataColumn, s.ValueDataColumn))).ToList();
                var legendHeight = DrawLegend(g, series.Select(s => s.series).ToList(), width, height);
                var plotBottom = height - legendHeight - 4;

                if (Series.Any(s => s is StiPieSeries))
                    DrawPie(g, series, new RectangleF(4, top, width - 8, plotBottom - top));
                else
                    DrawAxes(g, series, new RectangleF(4, top, width - 8, plotBottom - top));
            }
            return bitmap;
        }

        private float DrawLegend(Graphics g, List<IStiSeries> series, int width, int height)
        {
            if (!Legend.Visible || series.Count == 0)
                return 0;
            using (var font = new Font("Arial", 7f))
            {
                var columns = Legend.Columns > 0 ? Legend.Columns : series.Count;
                var rows = (series.Count + columns - 1) / columns;
                var lineHeight = font.GetHeight(g) + 2;
                var columnWidth = (width - 8f) / columns;
                var top = height - rows * lineHeight - 2;
                for (var i = 0; i < series.Count; i++)
                {
                    var x = 4 + (i % columns) * columnWidth;
                    var y = top + (i / columns) * lineHeight;
                    using (var brush = new SolidBrush(SeriesColor(series[i], i)))
                        g.FillRectangle(brush, x, y + 2, 10, lineHeight - 5);
                    g.DrawString(((StiSeries)series[i]).LegendText, font, Brushes.Black, new RectangleF(x + 13, y, columnWidth - 14, lineHeight));
                }
                return rows * lineHeight + 4;
            }
        }

        private static readonly Color[] Palette = { Color.SteelBlue, Color.IndianRed, Color.SeaGreen, Color.DarkOrange, Color.MediumPurple, Color.SaddleBrown };

        private static Color SeriesColor(IStiSeries series, int index)
        {
            switch (series)
            {
                case StiSeries styled when styled.AllowApplyStyle:
                    return Palette[index % Palette.Length];
                case StiLineSeries line when line.LineColor != Color.Transparent && !line.LineColor.IsEmpty:
                    return line.LineColor;
                case StiClusteredColumnSeries column when column.Brush != null:
                    return column.Brush.FillColor;
                default:
                    return Palette[index % Palette.Length];
            }
        }

        private void DrawAxes(Graphics g, List<(IStiSeries series, List<(object argument, object value)> points)> series, RectangleF area)
        {
            var axisArea = Area as StiAxisArea ?? new StiAxisArea();
            var labelFont = axisArea.YAxis.Labels.Font;
            var plot = new RectangleF(area.Left + 44, area.Top + 4, area.Width - 52, area.Height - 34);
            if (plot.Width < 10 || plot.Height < 10)
                return;

            // Arguments that are not numbers or times are placed one per category.
            var categories = series.SelectMany(s => s.points.Select(p => p.argument)).Where(a => StiChartValues.ToNumber(a) == null && a != null)
                .Select(a => a.ToString()).Distinct().ToList();
            double ArgumentPosition(object argument, int index) => StiChartValues.ToNumber(argument) ?? (argument == null ? index : categories.IndexOf(argument.ToString()));

            var stacks = new Dictionary<double, double>();
            var values = new List<double>();
            var arguments = new List<double>();
            foreach (var (s, points) in series)
            {
                for (var i = 0; i < points.Count; i++)
                {
                    var x = ArgumentPosition(points[i].argument, i);
                    arguments.Add(x);
                    var v = StiChartValues.ToNumber(points[i].value);
                    if (v == null) continue;
                    if (s is StiStackedColumnSeries)
                    {
                        stacks.TryGetValue(x, out var below);
                        stacks[x] = below + v.Value;
                        values.Add(stacks[x]);
                    }
                    values.Add(v.Value);
                }
            }
            // Columns and bars grow from zero, so zero is in their range.
            if (series.Any(x => x.series is StiClusteredColumnSeries))
                values.Add(0);
            if (values.Count == 0)
                values.Add(0);
            values.AddRange(ConstantLines.OfType<StiConstantLines>().Where(l => l.Orientation == StiConstantLines.StiOrientation.Horizontal)
                .Select(l => StiChartValues.ToNumber(l.AxisValue)).Where(v => v.HasValue).Select(v => v.Value));

            var yRange = axisArea.YAxis.Range;
            var yMin = !yRange.Auto ? yRange.Minimum : values.Min();
            var yMax = !yRange.Auto ? yRange.Maximum : values.Max();
            if (yMax <= yMin) yMax = yMin + 1;
            var xMin = arguments.Count > 0 ? arguments.Min() : 0;
            var xMax = arguments.Count > 0 ? arguments.Max() : 1;
            var columnCount = Math.Max(1, arguments.Distinct().Count());
            var columnSeries = series.Where(s => s.series is StiClusteredColumnSeries && !(s.series is StiStackedColumnSeries)).ToList();
            if (columnSeries.Count > 0 || series.Any(s => s.series is StiStackedColumnSeries) || xMax <= xMin)
            {
                xMin -= 0.5;
                xMax += 0.5;
            }
            float X(double x) => (float)(plot.Left + (x - xMin) / (xMax - xMin) * plot.Width);
            float Y(double y) => (float)(plot.Bottom - (Math.Max(yMin, Math.Min(yMax, y)) - yMin) / (yMax - yMin) * plot.Height);

            foreach (var strip in Strips.Where(s => s.Visible))
            {
                var from = StiChartValues.ToNumber(strip.MinValue) ?? 0;
                var to = StiChartValues.ToNumber(strip.MaxValue) ?? 0;
                using (var brush = new SolidBrush(strip.StripBrush?.FillColor ?? Color.LightGreen))
                {
                    if (strip.Orientation == StiStrips.StiOrientation.Horizontal)
                        g.FillRectangle(brush, plot.Left, Y(Math.Max(from, to)), plot.Width, Math.Abs(Y(from) - Y(to)));
                    else
                        g.FillRectangle(brush, X(Math.Min(from, to)), plot.Top, Math.Abs(X(to) - X(from)), plot.Height);
                }
            }

            g.DrawRectangle(Pens.Gray, plot.X, plot.Y, plot.Width, plot.Height);
            var format = string.IsNullOrEmpty(axisArea.YAxis.Labels.Format) ? "0.##" : axisArea.YAxis.Labels.Format;
            for (var i = 0; i <= 5; i++)
            {
                var y = yMin + (yMax - yMin) * i / 5;
                g.DrawLine(Pens.Gainsboro, plot.Left, Y(y), plot.Right, Y(y));
                var text = y.ToString(format, CultureInfo.CurrentCulture);
                var size = g.MeasureString(text, labelFont);
                g.DrawString(text, labelFont, Brushes.Black, plot.Left - size.Width - 2, Y(y) - size.Height / 2);
            }
            DrawArgumentLabels(g, axisArea, series, categories, plot, X, ArgumentPosition);
            DrawAxisTitles(g, axisArea, area, plot);

            var stacked = new Dictionary<double, double>();
            var columnIndex = 0;
            for (var index = 0; index < series.Count; index++)
            {
                var (s, points) = series[index];
                var color = SeriesColor(s, index);
                if (s is StiClusteredColumnSeries)
                {
                    var slot = plot.Width / columnCount * 0.8f;
                    var isStacked = s is StiStackedColumnSeries;
                    var width = isStacked ? slot : slot / Math.Max(1, columnSeries.Count);
                    using (var brush = new SolidBrush(color))
                    using (var border = new Pen(((StiClusteredColumnSeries)s).BorderColor))
                    {
                        for (var i = 0; i < points.Count; i++)
                        {
                            var v = StiChartValues.ToNumber(points[i].value);
                            if (v == null) continue;
                            var xPos = ArgumentPosition(points[i].argument, i);
                            var below = 0.0;
                            if (isStacked) stacked.TryGetValue(xPos, out below);
                            var left = X(xPos) - slot / 2 + (isStacked ? 0 : columnIndex * width);
                            var top = Y(below + v.Value);
                            var bottom = Y(below);
                            g.FillRectangle(brush, left, Math.Min(top, bottom), Math.Max(1, width - 1), Math.Abs(bottom - top));
                            if (!((StiClusteredColumnSeries)s).BorderColor.IsEmpty)
                                g.DrawRectangle(border, left, Math.Min(top, bottom), Math.Max(1, width - 1), Math.Abs(bottom - top));
                            if (isStacked) stacked[xPos] = below + v.Value;
                        }
                    }
                    if (!isStacked) columnIndex++;
                    continue;
                }

                var line = s as StiLineSeries;
                using (var pen = new Pen(color, line?.LineWidth ?? 1.5f))
                {
                    PointF? previous = null;
                    for (var i = 0; i < points.Count; i++)
                    {
                        var v = StiChartValues.ToNumber(points[i].value);
                        if (v == null)
                        {
                            previous = null;
                            continue;
                        }
                        var point = new PointF(X(ArgumentPosition(points[i].argument, i)), Y(v.Value));
                        if (previous.HasValue)
                        {
                            if (s is StiSteppedLineSeries)
                            {
                                g.DrawLine(pen, previous.Value, new PointF(point.X, previous.Value.Y));
                                g.DrawLine(pen, new PointF(point.X, previous.Value.Y), point);
                            }
                            else
                            {
                                g.DrawLine(pen, previous.Value, point);
                            }
                        }
                        previous = point;
                    }
                }
            }

            foreach (var constant in ConstantLines.OfType<StiConstantLines>())
            {
                var value = StiChartValues.ToNumber(constant.AxisValue);
                if (value == null)
                {
                    if (DateTime.TryParse(constant.AxisValue, CultureInfo.CurrentCulture, DateTimeStyles.None, out var time))
                        value = time.ToOADate();
                    else
                        continue;
                }
                using (var pen = new Pen(constant.LineColor, constant.LineWidth) { DashStyle = DashStyle.Dash })
                {
                    if (constant.Orientation == StiConstantLines.StiOrientation.Horizontal)
                    {
                        g.DrawLine(pen, plot.Left, Y(value.Value), plot.Right, Y(value.Value));
                        if (constant.TitleVisible && !string.IsNullOrEmpty(constant.Text))
                            g.DrawString(constant.Text, labelFont, Brushes.Black, plot.Left + 2, Y(value.Value) - labelFont.GetHeight(g) - 1);
                    }
                    else if (value.Value >= xMin && value.Value <= xMax)
                    {
                        g.DrawLine(pen, X(value.Value), plot.Top, X(value.Value), plot.Bottom);
                    }
                }
            }
        }

        private static void DrawArgumentLabels(Graphics g, StiAxisArea axisArea, List<(IStiSeries series, List<(object argument, object value)> points)> series,
            List<string> categories, RectangleF plot, Func<double, float> x, Func<object, int, double> position)
        {
            var points = series.Select(s => s.points).FirstOrDefault(p => p.Count > 0);
            if (points == null)
                return;
            var font = axisArea.XAxis.Labels.Font;
            var step = Math.Max(1, (int)Math.Round(axisArea.XAxis.Labels.Step));
            if (axisArea.XAxis.Labels.Step <= 0)
                step = Math.Max(1, points.Count / 8);
            for (var i = 0; i < points.Count; i += step)
            {
                var argument = points[i].argument;
                var text = argument is DateTime time ? time.ToString("g", CultureInfo.CurrentCulture) : argument?.ToString() ?? "";
                var state = g.Save();
                g.TranslateTransform(x(position(argument, i)), plot.Bottom + 2);
                g.RotateTransform(axisArea.XAxis.Labels.Angle);
                g.DrawString(text, font, Brushes.Black, 0, 0);
                g.Restore(state);
            }
        }

        private static void DrawAxisTitles(Graphics g, StiAxisArea axisArea, RectangleF area, RectangleF plot)
        {
            var xTitle = axisArea.XAxis.Title;
            if (!string.IsNullOrEmpty(xTitle.Text))
            {
                var size = g.MeasureString(xTitle.Text, xTitle.Font);
                g.DrawString(xTitle.Text, xTitle.Font, Brushes.Black, plot.Left + (plot.Width - size.Width) / 2, area.Bottom - size.Height);
            }
            var yTitle = axisArea.YAxis.Title;
            if (!string.IsNullOrEmpty(yTitle.Text))
            {
                var state = g.Save();
                g.TranslateTransform(area.Left, plot.Top + plot.Height / 2);
                g.RotateTransform(-90);
                var size = g.MeasureString(yTitle.Text, yTitle.Font);
                g.DrawString(yTitle.Text, yTitle.Font, Brushes.Black, -size.Width / 2, 0);
                g.Restore(state);
            }
        }

        private static void DrawPie(Graphics g, List<(IStiSeries series, List<(object argument, object value)> points)> series, RectangleF area)
        {
            var (pie, points) = series.First(s => s.series is StiPieSeries);
            var values = points.Select(p => Math.Max(0, StiChartValues.ToNumber(p.value) ?? 0)).ToList();
            var total = values.Sum();
            if (total <= 0)
                return;
            var side = Math.Min(area.Width, area.Height) - 8;
            var circle = new RectangleF(area.Left + (area.Width - side) / 2, area.Top + 4, side, side);
            var start = -90f;
            for (var i = 0; i < values.Count; i++)
            {
                var sweep = (float)(values[i] / total * 360);
                using (var brush = new SolidBrush(i == 0 && !((StiPieSeries)pie).AllowApplyStyle && ((StiPieSeries)pie).Brush != null ? ((StiPieSeries)pie).Brush.FillColor : Palette[i % Palette.Length]))
                    g.FillPie(brush, circle.X, circle.Y, circle.Width, circle.Height, start, sweep);
                start += sweep;
            }
        }
    }
}
