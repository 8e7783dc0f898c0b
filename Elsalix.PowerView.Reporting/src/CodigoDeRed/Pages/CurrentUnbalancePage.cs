/*
 * Fills the current-unbalance page of the report, or disables that page when the settings exclude
 * it. When enabled, the negative-sequence current ratio results become one "Normal" requirement
 * row, registered as the CurrentUnbalanceRequirement data source. Its pass flag is also kept, with
 * the fixed argument 7, as a summary row that GetRequirements returns. Register then adds the
 * criteria text variable and plots the 3-second average series against the constant criteria
 * lines. GetRequirements yields an empty list until Register has run on an enabled page.
 */
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.CodigoDeRed.Logic;
using Elsalix.PowerView.Reporting.CodigoDeRed.Resources;
using Elsalix.PowerView.Reporting.CodigoDeRed.Rows;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Chart;
using Elsalix.PowerView.Reporting.Common.Chart.Axis;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using System.Linq;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Pages
{
    internal class CurrentUnbalancePage : IReportPage, IReportRequirements
    {
        private readonly IPlottableIntervalsProvider _intervals;
        private readonly IPQCriteriaProvider _criteria;
        private readonly CodigoDeRedReportSettings _settings;
        private readonly IPQAnalysisResults _analysisResults;
        private readonly double _intervalDuration;
        private readonly StiReport _report;
        private readonly ReportRequirementRowFactory _reportRequirementRowFactory = new ReportRequirementRowFactory();
        private readonly IList<ReportRequirementRow> _requirements = new List<ReportRequirementRow>();

        public CurrentUnbalancePage(
            IStiReport report,
            IPlottableIntervalsProvider intervals,
            IPQCriteriaProvider criteria,
            CodigoDeRedReportSettings settings,
            IPQAnalysisResults analysisResults,
            double intervalDuration)
        {
            _intervals = intervals;
            _criteria = criteria;
            _settings = settings;
            _analysisResults = analysisResults;
            _intervalDuration = intervalDuration;
            _report = (StiReport) report;
        }

        public bool IsApplicable => _settings.IncludeCurrentUnbalancePage;

        public void Register()
        {
            if (!IsApplicable)
            {
                // IsApplicable is false at this point, so this switches the template page off, and
                // the name must match a page in the loaded template.
                _report.Pages["CurrentUnbalancePage"].Enabled = IsApplicable;
                return;
            }

            var factory = new RequirementRowFactory();
            // This query is lazy, so GetRow enumerates the analysis results when it builds the
            // row.
            var current = _analysisResults.Results.Where(x => x.QuantityInfo.QuantityType == QuantityType.NegativeSequenceCurrentRatio);
            var normal = factory.GetRequirementRow(QuantityType.NegativeSequenceCurrentRatio, "Normal", _intervalDuration)
                .GetRow(current);
            var requirement = new List<MeasurementRequirementRow> {normal};
            _report.RegData("CurrentUnbalanceRequirement", requirement);
            // Each Register call appends another summary row, because the list is never cleared.
            _requirements.Add(_reportRequirementRowFactory.Build(normal.Passed, 7));
            RegisterDescription();
            PlotChart();
        }

        private void RegisterDescription()
        {
            var content = CodigoDeRedResources.CurrentUnbalanceCriteria;
            var variable = new StiVariable("", "CurrentUnbalanceCriteria", content);
            _report.Register(variable);
        }

        private void PlotChart()
        {
            // Only Avg3s series are charted, while the requirement row above uses every
            // negative-sequence result regardless of interval type.
            var measurements = _intervals.GetPlottableMeasurements()
                .Where(x => x.QuantityInfo.QuantityType == QuantityType.NegativeSequenceCurrentRatio && x.IntervalType == IntervalType.Avg3s);
            var measurementsList = new List<PQMeasurement>();
            // Each filtered series is wrapped in its own new channel, and the channel's first
            // measurement is read back, giving one PQMeasurement per series.
            foreach (IMeasurementInfo info in measurements)
            {
                PQChannel channel = new PQChannel(info.QuantityInfo);
                channel.AddMeasurement(new PQMeasurement(info.IntervalType,info.UnitInfo.Unit,info.Data));
                measurementsList.Add(channel.PQMeasurements.First());
            }

            var chart = new ChartPlotter(new CodigoDeRedChartPlotterAxis(), new YAxisScaling());
            var lines = new CodigoDeRedConstantLinesFactory(_criteria).GetCurrentUnbalanceLines();
            // The x axis uses the provider's shared timestamps, and the series go to the chart
            // component named CurrentUnbalanceChart.
            chart.TimePlot(_report,
                _intervals.GetTimestamps().ToArray(),
                measurementsList,
                "CurrentUnbalanceChart",
                lines);
        }

        public IEnumerable<ReportRequirementRow> GetRequirements()
        {
            return _requirements;
        }
    }
}
