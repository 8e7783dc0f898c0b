/*
 * Wraps a Stimulsoft chart for clustered column series that plot one value column of a HarmonicRow
 * data source against its Harmonic column. Unlike ReportChart, it registers no data with the
 * report. The series only names the columns it reads.
 */
using System.Collections;
using System.Drawing;
using Elsalix.PowerView.Common;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Chart;
using StiChart = Stimulsoft.Report.Chart.StiChart;

namespace Elsalix.PowerView.Reporting.Common.Chart;

internal class ReportColumnChart : ReportChartBase
{
    #region Constructor

    public ReportColumnChart(StiChart chart, bool enabled = true) : base(chart, enabled)
    {
    }

    #endregion

    #region Methods

    public override void SetChartData(string dataSourceName, string seriesName, ICollection data) => SetChartData(dataSourceName, seriesName, data, Color.Transparent);

    /// <summary>
    /// The first argument is a column name, not a data source name. The series value is read from
    /// the HarmonicRow column of that name, so such a column must exist.
    /// </summary>
    public override void SetChartData(string qType, string seriesName, ICollection data, Color color)
    {
        if (_chart == null)
        {
            Log.DebugWriteLine("Warning! Report does not contain a chart named: " + _chart?.Name);
            return;
        }

        IStiClusteredColumnSeries newSeries = CreateSeries(qType, seriesName);
        SetSeriesProperties(newSeries, color);
        // The series is linked to this chart before it is added to the chart's series list.
        newSeries.Chart = _chart;
        _chart.Series.Add(newSeries);
    }

    /// <summary>
    /// Create IStiSeries instance, it's properties are set according the received parameters.
    /// </summary>
    private static IStiClusteredColumnSeries CreateSeries(string qType, string title)
    {
        StiClusteredColumnSeries result = new StiClusteredColumnSeries();

        result.DrillDownPageGuid            = null;
        result.CoreTitle                    = title;
        result.TitleValue                   = title;
        result.ArgumentDataColumn           = $"HarmonicRow.Harmonic";
        result.ValueDataColumn              = $"HarmonicRow.{qType}";
        result.ShowShadow                   = false;

        return result;
    }

    /// <summary>
    /// Color.Transparent leaves the series brush and border at their defaults. Any other color sets
    /// both the fill and the border.
    /// </summary>
    private static void SetSeriesProperties(IStiClusteredColumnSeries series, Color color)
    {
        if (color == Color.Transparent)
            return;

        series.Brush = new StiSolidBrush(color);
        series.BorderColor = color;
    }
    #endregion
}
