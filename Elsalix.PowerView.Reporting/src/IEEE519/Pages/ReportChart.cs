/*
 * Configures a named chart in a Stimulsoft report during construction. It looks the chart up by
 * component name, sets the X-axis label and tick step to one tenth of the record's sample count,
 * and applies the enabled flag. The static CreateLineSeries builds a styled line series whose
 * argument and value columns are "<name>.Time" and "<name>.Value", and links the series and its
 * labels to the given chart.
 */
using System.Drawing;
using Elsalix.PowerView.PQ;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;

namespace Elsalix.PowerView.Reporting.IEEE519.Pages
{
    class ReportChart
    {
        private readonly PQDataSingleRecord _rec;
        private readonly StiReport _report;
        private readonly string _chartString;
        private readonly bool _enabled;

        public ReportChart(PQDataSingleRecord rec, StiReport report, string chartString, bool enabled = true)
        {
            _rec = rec;
            _report = report;
            _chartString = chartString;
            _enabled = enabled;
            SetChartProperties();
        }

        private void SetChartProperties()
        {
            // If the named component is not a chart, the method returns and nothing is configured.
            var chart = _report.GetComponents()[_chartString] as StiChart;
            if (chart == null)
            {
                return;
            }
            // Cast throws if the chart area is not an axis area. Example step: 600 samples give
            // 60. Fewer than 10 samples give a step of 0.
            var axisArea = (StiAxisArea)chart.Area;
            ((StiAxis)axisArea.XAxis).Labels.Step = (int)_rec.PQTimeAxis.NumberOfSamples/10;
            ((StiAxis)axisArea.XAxis).Ticks.Step = (int)_rec.PQTimeAxis.NumberOfSamples/10;
            chart.Enabled = _enabled;
        }

        internal static StiLineSeries CreateLineSeries(string chartDataName, string title, StiChart chart)
        {
            // The data source named by chartDataName must expose Time and Value columns. Null
            // values are not drawn.
            var lineSeries = new StiLineSeries
            {
                DrillDownPageGuid = null,
                LineColor = Color.FromArgb(255, 79, 129, 189),
                LineColorNegative = Color.Firebrick,
                CoreTitle = title,
                TitleValue = title,
                ArgumentDataColumn = chartDataName + ".Time",
                ValueDataColumn = chartDataName + ".Value",
                ShowNulls = false,
                ShowShadow = false
            };

            var lineMarker = new StiLineMarker
            {
                BorderColor = Color.FromArgb(255, 0, 0, 39),
                Brush = new StiSolidBrush(Color.FromArgb(255, 129, 179, 239))
            };
            // Size 0 hides the point markers.
            var marker = new StiMarker
            {
                BorderColor = Color.FromArgb(255, 0, 29, 89),
                Brush = new StiSolidBrush(Color.FromArgb(255, 179, 229, 255)),
                Size = 0
            };
            var seriesLabels = new StiCenterAxisLabels
            {
                BorderColor = Color.FromArgb(255, 88, 86, 75),
                LabelColor = Color.FromArgb(255, 88, 86, 75),
                MarkerSize = new Size( 8, 6 ),
                ValueTypeSeparator = "-",
                Brush = new StiSolidBrush(Color.FromArgb(238, 238, 236, 225)),
                Font = new Font("Calibri", 6)
            };
            var seriesTopN = new StiSeriesTopN();
            // No trend line is drawn. The color and shadow settings only matter if the trend type
            // is changed.
            var trendLine = new StiTrendLineNone
            {
                LineColor = Color.Black,
                ShowShadow = false
            };
            // The series labels get their own chart reference as well as the series.
            lineSeries.Chart = chart;
            lineSeries.LineMarker = lineMarker;
            lineSeries.Marker = marker;
            lineSeries.SeriesLabels = seriesLabels;
            lineSeries.TopN = seriesTopN;
            seriesLabels.Chart = chart;

            return lineSeries;
        }
    }
}
