/*
 * Fills a named chart in a Stimulsoft report with one time series per measurement, plus horizontal
 * limit lines and vertical day or hour markers. TimePlot clears the chart and sets its properties,
 * then adds the constant lines. For each measurement it registers a new business-object data
 * source in the report dictionary and binds a series to it. After that it hands the chart to the
 * Y-axis scaler and sets the legend and axis titles. The two-argument constructor supplies a
 * default color scheme, series namer and date expander.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dictionary;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Common.Chart.Axis;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.Common.Chart
{
    internal sealed class ChartPlotter : IChartPlotter
    {
        private readonly IChartPlotterAxis _chartPlotterAxis;
        private readonly IYAxisScaling _yAxisScaling;
        private readonly ILineColorScheme _colorScheme;
        private readonly IChartPlotterSeriesNameProvider _seriesNameProvider;
        private readonly IDateTimeRangeExpander _dateRangeExpander;

        public ChartPlotter(IChartPlotterAxis chartPlotterAxis, IYAxisScaling yAxisScaling)
            : this(chartPlotterAxis, yAxisScaling, new LineColorScheme(), new ChartPlotterSeriesNameProvider(), new DateTimeRangeExpander())
        {
        }

        public ChartPlotter(IChartPlotterAxis chartPlotterAxis, IYAxisScaling yAxisScaling, ILineColorScheme colorScheme, IChartPlotterSeriesNameProvider seriesNameProvider, IDateTimeRangeExpander dateRangeExpander)
        {
            _colorScheme = colorScheme;
            _seriesNameProvider = seriesNameProvider;
            _chartPlotterAxis = chartPlotterAxis;
            _yAxisScaling = yAxisScaling;
            _dateRangeExpander = dateRangeExpander;
        }

        public void TimePlot(StiReport report, DateTime[] dateTime, IEnumerable<IPQMeasurement> measurements, string plotName, IEnumerable<IConstantLine> limitLines)
        {
            // dateTime must hold at least one value, because the expander reads its first and last
            // entries; spans of three hours or less yield no markers.
            var expandedDateRange = _dateRangeExpander.ExpandDateRange(dateTime);
            // The markers are drawn in a translucent blue with alpha 80 of 255.
            var vLines = expandedDateRange.Select(x => new TimeLine(x, System.Drawing.Color.FromArgb(80, 0, 174, 239)));

            var reportChart = new ReportChart((StiChart)report.GetComponentByName(plotName), true);

            reportChart.ClearChart();
            // The argument is a tenth of the sample count, so 600 samples pass 60.
            reportChart.SetChartProperties(dateTime.Length / 10);
            reportChart.AddLines(limitLines);
            reportChart.AddLines(vLines);

            foreach (var measurement in measurements)
            {
                // Measurements without a quantity type get neither a data source nor a series.
                if (measurement.QuantityInfo.QuantityType == QuantityType.None)
                    continue;

                // A GUID name keeps each series' data source distinct within the report
                // dictionary, even across repeated plots into the same report.
                string strDataSource = $"{System.Guid.NewGuid()}";
                var dataSource = new StiBusinessObjectSource(strDataSource, strDataSource, strDataSource);
                dataSource.Columns.Add(new StiDataColumn("Time", "Time", typeof(DateTime)));
                dataSource.Columns.Add(new StiDataColumn("Value", "Value", typeof(float)));
                report.Dictionary.DataSources.Add(dataSource);

                string label = _seriesNameProvider.GetName(measurement);

                var chartData = new ChartDataCollection(dateTime, measurement);
                reportChart.SetChartData(strDataSource, label, chartData, _colorScheme.GetLineColor(measurement.QuantityInfo));
            }

            // Scaling runs only after every series is added and also receives the limit lines.
            _yAxisScaling.SetAdditionalChartProperties(reportChart, measurements, limitLines);

            reportChart.SetLegendColumns(measurements);
            reportChart.SetXAxisTitle(_chartPlotterAxis.GetXAxisTitle());
            // The Y-axis title comes from the first measurement and is left unchanged when there
            // are none.
            if (measurements.Any())
            {
                reportChart.SetYAxisTitle(_chartPlotterAxis.GetYAxisTitle(measurements.FirstOrDefault()));
            }
        }

        public void TimePlot(StiReport report, DateTime[] dateTime, IEnumerable<IPQMeasurement> measurements, string plotName)
        {
            // Plots without limit lines by passing an empty array.
            TimePlot(report, dateTime, measurements, plotName, new IConstantLine[0]);
        }
    }
}
