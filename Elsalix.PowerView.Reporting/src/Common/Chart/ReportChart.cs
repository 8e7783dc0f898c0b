/*
 * Wraps a Stimulsoft chart for trend reports. It adds stepped-line series bound to "<source>.Time"
 * and "<source>.Value" columns, registers the row collection with the report under the same source
 * name, and draws constant reference lines. It also styles series and axes. ScaleYAxis takes a
 * range, from YAxisScaling for example, and sets the axis limits and a rounded label step. The
 * title setters shrink the axis title font to size 8.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Elsalix.PowerView.Common;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dictionary;
using Font = System.Drawing.Font;
using StiChart = Stimulsoft.Report.Chart.StiChart;

namespace Elsalix.PowerView.Reporting.Common.Chart;

internal class ReportChart : ReportChartBase
{
    #region Constructor

    public ReportChart(StiChart chart, bool enabled = true) : base(chart, enabled)
    {
    }

    #endregion

    #region Methods

    /// <summary>
    /// A null sequence is a no-op. Otherwise each line is turned into a Stimulsoft constant line
    /// and appended to the lines already on the chart.
    /// </summary>
    public void AddLines(IEnumerable<IConstantLine> lines)
    {
        if (lines == null)
        {
            return;
        }

        var line = lines.Select(CreateConstantLines).ToArray();
        _chart.ConstantLines.AddRange(line);
    }

    public override void SetChartData(string dataSourceName, string seriesName, ICollection data) => SetChartData(dataSourceName, seriesName, data, Color.Transparent);

    /// <summary>
    /// The same dataSourceName is used both in the series column bindings and in RegData, so the
    /// two must match for the series to find its Time and Value columns. Color.Transparent means
    /// the default series line color is kept.
    /// </summary>
    public override void SetChartData(string dataSourceName, string seriesName, ICollection data, Color color)
    {
        if (_chart == null)
        {
            Log.DebugWriteLine("Warning! Report does not contain a chart named: " + _chart?.Name);
            return;
        }

        IStiSteppedLineSeries newSeries = CreateLineSeries(dataSourceName, seriesName);
        SetSeriesProperties(newSeries, color);
        _chart.Series.Add(newSeries);

        //ok, expect one report from chart object
        _chart.Parent.Report.RegData(dataSourceName, data);
    }

    /// <summary>
    /// Applies the shared marker and label styling to series already on a chart. Every series must
    /// be a line series, because each item is cast to IStiBaseLineSeries.
    /// </summary>
    public static void SetChartSeriesProperties(StiChart chart)
    {
        foreach (IStiBaseLineSeries series in chart.Series)
        {
            SetSeriesProperties(series, Color.Transparent);
        }
    }

    /// <summary>
    /// With a step of n, only every n-th X argument gets a label and a tick. The labels are drawn
    /// at 30 degrees, and the chart's enabled flag is applied here.
    /// </summary>
    public void SetChartProperties(int chartStep)
    {
        var xAxis             = ((StiAxisArea)_chart.Area).XAxis;
        xAxis.Labels.Step     = chartStep;
        xAxis.Ticks.Step      = chartStep;
        xAxis.Labels.Angle    = 30;
        _chart.Enabled        = _enabled;
    }

    /// <summary>
    /// The title is shown only when it is non-empty, and the axis position is the string form of
    /// the line's value.
    /// </summary>
    private static IStiConstantLines CreateConstantLines(IConstantLine line) =>
        new StiConstantLines
        {
            Text                = line.Title,
            AllowApplyStyle     = false,
            TitleVisible        = !string.IsNullOrEmpty(line.Title),
            AxisValue           = line.ObjValue.ToString(),
            LineColor           = line.Color,
            Orientation         = line.Orientation,
            LineWidth           = 2
        };

    #region support methods

    private static IStiSteppedLineSeries CreateLineSeries(string chartDataName, string title)
    {
        StiSteppedLineSeries result = new StiSteppedLineSeries();

        result.DrillDownPageGuid    = null;
        result.LineColor            = Color.FromArgb(255, 79, 129, 189);
        result.LineColorNegative    = Color.Firebrick;
        result.CoreTitle            = title;
        result.TitleValue           = title;
        result.ArgumentDataColumn   = $"{chartDataName}.Time";
        result.ValueDataColumn      = $"{chartDataName}.Value";
        result.ShowNulls            = false;
        result.ShowShadow           = false;

        return result;
    }

    /// <summary>
    /// The point marker is hidden and has size 0, so only the line is drawn. The line color is
    /// replaced only when a non-transparent color is given.
    /// </summary>
    private static void SetSeriesProperties(IStiBaseLineSeries series, Color color)
    {
        StiLineMarker marker = new StiLineMarker()
        {
            BorderColor = Color.FromArgb(255, 0, 0, 39),
            Brush       = new StiSolidBrush(Color.FromArgb(255, 129, 179, 239))
        };

        StiMarker marker2 = new StiMarker()
        {
            BorderColor = Color.FromArgb(255, 0, 29, 89),
            Brush       = new StiSolidBrush(Color.FromArgb(255, 179, 229, 255)),
            Size        = 0,
            Visible     = false
        };

        StiCenterAxisLabels seriesLabel = new StiCenterAxisLabels();

        seriesLabel.BorderColor             = Color.FromArgb(255, 88, 86, 75);
        seriesLabel.LabelColor              = Color.FromArgb(255, 88, 86, 75);
        seriesLabel.MarkerSize              = new Size(8, 6);
        seriesLabel.ValueTypeSeparator      = "-";
        seriesLabel.Brush                   = new StiSolidBrush(Color.FromArgb(238, 238, 236, 225));
        seriesLabel.Font                    = new Font("Calibri", 6);

        StiSeriesTopN topN = new StiSeriesTopN();

        var notrendline = new StiTrendLineNone
        {
            LineColor           = Color.Black,
            ShowShadow          = false
        };

        if (color != Color.Transparent)
        {
            series.LineColor = color;
        }

        series.LineMarker       = marker;
        series.Marker           = marker2;
        series.SeriesLabels     = seriesLabel;
        series.TopN             = topN;
    }

    /// <summary>
    /// Multiplies by 10 until the magnitude reaches 1, counting the steps, then rounds the input to
    /// that many decimals. For example, 0.0347 takes two steps and becomes 0.03. A value of 1 or
    /// more takes no steps and is rounded to a whole number, so 4.4 becomes 4. Math.Round uses
    /// round-half-to-even here.
    /// </summary>
    private static float RoundFirstSignificantDigit(float input)
    {
        var digits      = 0;
        var temp        = input;

        if (temp == 0)
        {
            return 0;
        }

        while (Math.Abs(temp) < 1)
        {
            temp *= 10;
            digits++;
        }

        return (float)Math.Round(input, digits);
    }

    /// <summary>
    /// The span is divided into about five label steps. For example, the range 9 to 31 has a span
    /// of 22, so the raw step 4.4 rounds to 4. Labels show at most two decimals.
    /// </summary>
    public void ScaleYAxis(Range<double> range)
    {
        float step = (float)((range.To - range.From) / 5);
        step         = RoundFirstSignificantDigit(step);
        var yAxis    = ((StiAxisArea)_chart.Area).YAxis;
        // The false first argument turns off automatic ranging, so the axis is fixed to the given
        // limits.
        yAxis.Range  = new StiAxisRange(false, range.From, range.To);
        yAxis.Labels.Step   = step;
        yAxis.Labels.Format = "0.##";
    }

    public void SetXAxisTitle(string title)
    {
        var xAxis = ((StiAxisArea)_chart.Area).XAxis;
        // Keeps the existing font family but forces size 8 regular.
        var titleFont = new Font(xAxis.Title.Font.FontFamily, 8, FontStyle.Regular);

        xAxis.Title.Font = titleFont;
        // Adds a space so that if the text is centered on the axis, it's not on top of the dashed digital stream
        xAxis.Title.Text = $"{title} \u200B";
    }

    public void SetYAxisTitle(string title)
    {
        var yAxis = ((StiAxisArea)_chart.Area).YAxis;
        var titleFont = new Font(yAxis.Title.Font.FontFamily, 8, FontStyle.Regular);

        yAxis.Title.Font = titleFont;
        yAxis.Title.Text = title;
    }
    #endregion

    #endregion
}
