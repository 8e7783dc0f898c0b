/*
 * Fills the power-factor page of the report, or disables it when the settings exclude it. When
 * enabled, it first plots one averaged power-factor series, which PowerFactorAvgCalc derives from
 * every plottable measurement, against the power-factor constant lines. It then turns the
 * PowerFactorVector results into a "Normal" requirement row. That row is registered as a data
 * source and kept as a summary row with the fixed argument 6. Its effective value feeds a two-row
 * stacked chart source. Last, it registers the criterion image for the "Normal" power-factor
 * criterion. GetRequirements is empty until Register has run on an enabled page.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Chart;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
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
    internal class PowerFactorPage : IReportPage, IReportRequirements
    {
        private readonly StiReport _report;
        private readonly IPlottableIntervalsProvider _intervals;
        private readonly IPQCriteriaProvider _criteria;
        private readonly IPQAnalysisResults _results;
        private readonly CodigoDeRedReportSettings _settings;
        private readonly double _intervalDuration;
        public static String RedHtml { get; } = "#c0392b";
        public static String GreenHtml { get; } = "#52be80";
        public static String BlueHtml { get; } = "#548DD4";
        private readonly ReportRequirementRowFactory _reportRequirementRowFactory = new ReportRequirementRowFactory();
        private readonly IList<ReportRequirementRow> _requirements = new List<ReportRequirementRow>();

        public PowerFactorPage(
            IStiReport report,
            IPlottableIntervalsProvider intervals,
            IPQCriteriaProvider criteria,
            IPQAnalysisResults results,
            CodigoDeRedReportSettings settings,
            double intervalDuration)
        {
            _report = (StiReport) report;
            _intervals = intervals;
            _criteria = criteria;
            _results = results;
            _settings = settings;
            _intervalDuration = intervalDuration;
        }

        public IEnumerable<ReportRequirementRow> GetRequirements()
        {
            return _requirements;
        }

        public bool IsApplicable => _settings.IncludePowerFactorPage;

        public void Register()
        {
            if (!IsApplicable)
            {
                // IsApplicable is false here, so this disables the template page named
                // PowerFactorPage and skips all data registration.
                _report.Pages["PowerFactorPage"].Enabled = IsApplicable;
                return;
            }

            PlotChart();
            CalculateResults();
            var imageCriteria = new ImageCriteria(_report);
            imageCriteria.Register(GetCriteria());
        }

        private void CalculateResults()
        {
            var factory = new RequirementRowFactory();
            // The results are filtered to PowerFactorVector only, and GetRow enumerates this lazy
            // query.
            var noFunda = _results.Results.Where(x => x.QuantityInfo.QuantityType == QuantityType.PowerFactorVector);
            var normal = factory.GetRequirementRow(QuantityType.PowerFactorVector, "Normal", _intervalDuration)
                .GetRow(noFunda);
            var requirement = new List<MeasurementRequirementRow>
            {
                normal
            };
            _requirements.Add(_reportRequirementRowFactory.Build(normal.Passed, 6));
            _report.RegData("PowerFactorRequirement", requirement);
            // The row's Effective value becomes the measured bar in the stacked chart data.
            CreateStackedChart(normal.Effective);
        }

        /// <summary>
        /// Builds the PowerFactorResult data source with exactly two rows. "Required" sets Value to
        /// the fixed 95, while "Effective" sets DummyValue to the measured figure, so the two rows
        /// fill different fields.
        /// </summary>
        private void CreateStackedChart(float actual)
        {
            var rows = new List<PowerFactorResult>();

            var value = new PowerFactorResult("Required")
            {
                Value = 95,
            };
            rows.Add(value);
            value = new PowerFactorResult("Effective")
            {
                DummyValue = actual
            };
            rows.Add(value);
            _report.RegData("PowerFactorResult", rows);
        }

        private void PlotChart()
        {
            var intervals = _intervals.GetPlottableMeasurements();

            // The calculator receives every plottable measurement, unfiltered, and returns the
            // single series that is charted.
            PQMeasurement powerFactor = new PowerFactorAvgCalc(intervals.ToList()).GetPowerFactorResults();
            var lines = new CodigoDeRedConstantLinesFactory(_criteria).GetPowerFactorLines();

            var chart = new ChartPlotter(new CodigoDeRedChartPlotterAxis(), new YAxisScaling());
            // The x axis uses the provider's timestamps, and the one series is drawn on the chart
            // component named PowerFactorChart.
            chart.TimePlot(_report,
                _intervals.GetTimestamps().ToArray(),
                new[] {powerFactor},
                "PowerFactorChart",
                lines);
        }

        private IEnumerable<PQCriteria> GetCriteria()
        {
            var powerFactor = _criteria.List.Where(x => x.QuantityInfo.QuantityType == QuantityType.PowerFactorVector);
            // First throws InvalidOperationException when no PowerFactorVector criterion has the
            // identifier "Normal".
            yield return powerFactor.First(x => x.Identifier == "Normal");
        }
    }
}
