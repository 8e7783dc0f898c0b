/*
 * Builds the voltage page of a report. When the settings include it, Register writes the per-phase
 * in-limit counts as report variables, adds images for the first two criteria, computes two
 * pass/fail requirement rows and plots the line voltages with limit lines. The requirement list is
 * filled only inside RegisterResults, so GetRequirements returns rows only after Register has run
 * on an applicable page. When the page is excluded, Register only disables the page named
 * VoltagePage. Analysis results feed the variables and the requirement rows, while the intervals
 * provider feeds the chart.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Itenso.TimePeriod;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.CodigoDeRed.Logic;
using Elsalix.PowerView.Reporting.CodigoDeRed.Rows;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Chart;
using Elsalix.PowerView.Reporting.Common.Chart.Axis;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
#endregion

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Pages
{
    internal class VoltagePage : IReportPage, IReportRequirements
    {
        private readonly IPlottableIntervalsProvider _intervalsProvider;
        private readonly IPQCriteriaProvider _criteria;
        private readonly IPQAnalysisResults _analysisResults;
        private readonly CodigoDeRedReportSettings _settings;
        /// <summary>
        /// Interval length that is handed to the consecutive-intervals calculator and to the
        /// requirement-row factory; its unit is defined by those classes.
        /// </summary>
        private readonly double _intervalDuration;
        private readonly ReportRequirementRowFactory _reportRequirementRowFactory = new ReportRequirementRowFactory();
        /// <summary>
        /// Receives exactly two rows, with indexes 1 and 2, per applicable Register call; it stays
        /// empty otherwise.
        /// </summary>
        private readonly List<ReportRequirementRow> _requirements = new List<ReportRequirementRow>();
        /// <summary>
        /// Kept as the concrete StiReport because page lookup, Register and RegData are called on
        /// it.
        /// </summary>
        private readonly StiReport _report;

        public VoltagePage(
            IStiReport report,
            IPlottableIntervalsProvider intervalsProvider,
            IPQCriteriaProvider criteria,
            IPQAnalysisResults analysisResults,
            CodigoDeRedReportSettings settings,
            double intervalDuration
        )
        {
            _intervalsProvider = intervalsProvider;
            _criteria = criteria;
            _analysisResults = analysisResults;
            _settings = settings;
            _intervalDuration = intervalDuration;
            // The cast throws InvalidCastException if the report passed in is not a StiReport.
            _report = (StiReport) report;
        }

        public IEnumerable<ReportRequirementRow> GetRequirements()
        {
            return _requirements;
        }

        public bool IsApplicable => _settings.IncludeVoltagePage;

        public void Register()
        {
            if (!IsApplicable)
            {
                // IsApplicable is false on this path, so this disables the page and nothing else
                // is registered.
                _report.Pages["VoltagePage"].Enabled = IsApplicable;
                return;
            }

            // Keeps only line voltage results. The query is lazy and is enumerated again by the
            // loop below and by RegisterResults.
            var phase = _analysisResults.Results
                .Where(x => x.QuantityInfo.QuantityType == QuantityType.Voltage &&
                            x.QuantityInfo.PhaseType == PhaseType.Line);

            foreach (var result in phase)
            {
                // Registers the in-limit count, which is all deltas minus out-of-limit deltas (for
                // example 1008 - 12 = 996). The variable name is Voltage followed by the criteria
                // identifier and the phase number.
                _report.Register(
                    new StiVariable("", "Voltage" + result.PQCriteria.Identifier + result.QuantityInfo.PhaseNumber, (result.AllDeltas.Length - result.AllOutOfLimitDeltas.Length))
                );
            }

            var imageCriteria = new ImageCriteria(_report);
            // Only the first two criteria get images.
            imageCriteria.Register(_criteria.List.Take(2));

            RegisterResults(phase);
            PlotChart();
        }

        private void RegisterResults(IEnumerable<PQCriteriaResult> resultsResults)
        {
            // The in-limit counter wraps a consecutive-intervals counter, which is built from the
            // interval duration and a fixed 20-minute span.
            var calculator = new InLimitDeltasCounter(new ConsecutiveIntervalsCounter(
                new ConsecutiveIntervalsCalculator(_intervalDuration), TimeSpan.FromMinutes(20.0)));
            // The LeftMid and RightMid counts are taken separately and are exposed to the report
            // as two variables.
            var leftMidCount = calculator.GetInLimitDeltasCount(resultsResults, "LeftMid");
            var rightMidCount = calculator.GetInLimitDeltasCount(resultsResults, "RightMid");

            _report.Register(
                new StiVariable(
                    "VoltageLeftMidCount",
                    leftMidCount
                )
            );
            _report.Register(
                new StiVariable(
                    "VoltageRightMidCount",
                    rightMidCount
                )
            );

            // Builds one row from the Normal rule and one from the 20Min rule, both from the same
            // results.
            var factory = new RequirementRowFactory();
            var requirement1Base = factory
                .GetRequirementRow(QuantityType.Voltage, "Normal", _intervalDuration)
                .GetRow(resultsResults);
            var requirement2Base = factory
                .GetRequirementRow(QuantityType.Voltage, "20Min", _intervalDuration)
                .GetRow(resultsResults);
            var requirements = new List<MeasurementRequirementRow>
            {
                requirement1Base, requirement2Base
            };

            // The 20-minute requirement passes only if its own row passed and both mid counts are
            // zero. For example, Passed true with leftMidCount 1 becomes false. This must happen
            // before Build so that the summary row gets the final result.
            requirement2Base.Passed = requirement2Base.Passed && leftMidCount == 0 && rightMidCount == 0;
            _requirements.Add(_reportRequirementRowFactory.Build(requirement1Base.Passed, 1));
            _requirements.Add(_reportRequirementRowFactory.Build(requirement2Base.Passed, 2));

            // Registers both measurement rows as the VoltageRequirement data source.
            _report.RegData("VoltageRequirement", requirements, false);
        }

        private void PlotChart()
        {
            // Selects line voltage measurements of interval type and orders them by phase number,
            // so the series appear in phase order.
            var plottableResults = _intervalsProvider.GetPlottableMeasurements().Where(x =>
                x.QuantityInfo.QuantityType == QuantityType.Voltage &&
                ((IPQMeasurementInfo) x).IntervalType == IntervalType.Interval &&
                x.QuantityInfo.PhaseType == PhaseType.Line).OrderBy(x => x.QuantityInfo.PhaseNumber);
            var ch = new List<PQMeasurement>();

            foreach (var line in plottableResults)
            {
                // Wraps each item in a new channel and reads its first measurement back, which
                // turns the plottable item into a PQMeasurement built from its interval type, unit
                // and data.
                var ch1 = new PQChannel(line.QuantityInfo);
                ch1.AddMeasurement(new PQMeasurement(((IPQMeasurementInfo) line).IntervalType, line.UnitInfo,
                    line.Data));

                ch.Add(ch1.PQMeasurements.First());
            }

            var chartPlotter = new ChartPlotter(new CodigoDeRedChartPlotterAxis(), new YAxisScaling());

            var limitLines =
                new CodigoDeRedConstantLinesFactory(_criteria)
                    .GetVoltageLines();
            // Plots every channel against the provider's timestamps into the VoltageChart
            // component, along with the voltage limit lines built from the criteria.
            chartPlotter.TimePlot(_report, _intervalsProvider.GetTimestamps().ToArray(), ch, "VoltageChart",
                limitLines);
        }
    }
}
