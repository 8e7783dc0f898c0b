/*
 * Evaluates the negative-sequence voltage ratio results against the normal requirement and exposes
 * that row to the report as a data source. It records pass or fail for the summary and plots every
 * matching plottable measurement with the criteria's limit lines. Register must run before
 * GetRequirements, because only Register fills the requirement list.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.CodigoDeRed.Logic;
using Elsalix.PowerView.Reporting.CodigoDeRed.Resources;
using Elsalix.PowerView.Reporting.CodigoDeRed.Rows;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Chart;
using Elsalix.PowerView.Reporting.Common.Chart.Axis;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Pages
{
    /// <summary>
    /// Report page for voltage unbalance, as the current unbalance page is built: requirement row
    /// (number 3 of the summary), criteria text and a time chart with the limit line.
    /// </summary>
    internal class VoltageUnbalancePage : IReportPage, IReportRequirements
    {
        private readonly StiReport _report;
        private readonly CodigoDeRedReportSettings _settings;
        private readonly IPQCriteriaProvider _criteria;
        private readonly IPlottableIntervalsProvider _intervals;
        private readonly IPQAnalysisResults _analysisResults;
        private readonly double _intervalDuration;
        private readonly ReportRequirementRowFactory _reportRequirementRowFactory = new ReportRequirementRowFactory();
        /// <summary>
        /// Filled only by Register, one row per call; it stays empty when the page is not
        /// applicable.
        /// </summary>
        private readonly IList<ReportRequirementRow> _requirements = new List<ReportRequirementRow>();

        public VoltageUnbalancePage(
            IStiReport report,
            CodigoDeRedReportSettings settings,
            IPQCriteriaProvider criteria,
            IPlottableIntervalsProvider intervals,
            IPQAnalysisResults analysisResults,
            double intervalDuration)
        {
            // The cast throws InvalidCastException when the report passed in is not a StiReport.
            _report = (StiReport)report;
            _settings = settings;
            _criteria = criteria;
            _intervals = intervals;
            _analysisResults = analysisResults;
            _intervalDuration = intervalDuration;
        }

        public bool IsApplicable => _settings.IncludeVoltageUnbalancePage;

        public void Register()
        {
            if (!IsApplicable)
            {
                // IsApplicable is false here, so this hides the page; the requirement list is left
                // empty.
                _report.Pages["VoltageUnbalancePage"].Enabled = IsApplicable;
                return;
            }

            var results = _analysisResults.Results.Where(x => x.QuantityInfo.QuantityType == QuantityType.NegativeSequenceVoltageRatio);
            // The row is built from all results of the quantity, using the interval duration given
            // to the constructor.
            var normal = new RequirementRowFactory()
                .GetRequirementRow(QuantityType.NegativeSequenceVoltageRatio, "Normal", _intervalDuration)
                .GetRow(results);
            // The row is registered as a one-item list, so the data source has a single row.
            _report.RegData("VoltageUnbalanceRequirement", new List<MeasurementRequirementRow> { normal });
            // Only the row's pass flag reaches the summary, as requirement number 3.
            _requirements.Add(_reportRequirementRowFactory.Build(normal.Passed, 3));
            _report.Register(new StiVariable("", "VoltageUnbalanceCriteria", CodigoDeRedResources.VoltageUnbalanceCriteria));
            PlotChart();
        }

        private void PlotChart()
        {
            var measurements = new List<PQMeasurement>();
            // Every plottable measurement of the quantity is collected, and all of them go to the
            // plotter together.
            foreach (var info in _intervals.GetPlottableMeasurements().Where(x => x.QuantityInfo.QuantityType == QuantityType.NegativeSequenceVoltageRatio))
            {
                // A measurement takes its quantity from the channel it is added to.
                var channel = new PQChannel(info.QuantityInfo);
                channel.AddMeasurement(new PQMeasurement(info.IntervalType, info.UnitInfo.Unit, info.Data));
                measurements.Add(channel.PQMeasurements.First());
            }

            // The constant lines come from the same criteria provider, so the chart's limit lines
            // follow the criteria in use.
            new ChartPlotter(new CodigoDeRedChartPlotterAxis(), new YAxisScaling()).TimePlot(_report,
                _intervals.GetTimestamps().ToArray(),
                measurements,
                "VoltageUnbalanceChart",
                new CodigoDeRedConstantLinesFactory(_criteria).GetVoltageUnbalanceLines());
        }

        public IEnumerable<ReportRequirementRow> GetRequirements()
        {
            return _requirements;
        }
    }
}
