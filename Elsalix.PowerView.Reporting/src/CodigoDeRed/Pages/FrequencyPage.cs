/*
 * Fills the frequency page of the report, or disables it when the settings exclude it. When
 * enabled, it registers criterion images for the "Normal" and "30Min" frequency criteria and
 * builds one requirement row for each. Both rows are registered as a data source and kept as
 * summary rows with the fixed arguments 4 and 5. It then registers one in-limit count variable per
 * frequency result plus an invalid count. Last, it plots the detailed 10-second frequency series
 * against the frequency constant lines. GetRequirements stays empty until Register has run on an
 * enabled page.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.CodigoDeRed.Logic;
using Elsalix.PowerView.Reporting.CodigoDeRed.Rows;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Chart;
using Elsalix.PowerView.Reporting.Common.Chart.Axis;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using System.Linq;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Pages
{
    internal class FrequencyPage : IReportPage, IReportRequirements
    {
        private readonly IPlottableIntervalsProvider _intervals;
        private readonly IPQCriteriaProvider _criteria;
        private readonly CodigoDeRedReportSettings _settings;
        private readonly IPQAnalysisResults _analysisResults;
        private readonly double _intervalDuration;
        private readonly StiReport _report;
        private readonly ReportRequirementRowFactory _reportRequirementRowFactory = new ReportRequirementRowFactory();
        private readonly IList<ReportRequirementRow> _requirements = new List<ReportRequirementRow>();

        public FrequencyPage(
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

        public bool IsApplicable => _settings.IncludeFrequencyPage;

        public void Register()
        {
            if (!IsApplicable)
            {
                _report.Pages["FrequencyPage"].Enabled = IsApplicable;
                return;
            }

            var imageCriteria = new ImageCriteria(_report);
            // GetCriteria uses First, so registration throws InvalidOperationException when either
            // the "Normal" or the "30Min" frequency criterion is missing.
            imageCriteria.Register(GetCriteria());

            var measurements = _intervals.GetPlottableMeasurements()
            .Where(x => x.QuantityInfo.QuantityType == QuantityType.Frequency10sDetailed);
        
            // This lazy query is enumerated once by each GetRow call, once by the loop below, and
            // again by FirstOrDefault.
            var current = _analysisResults.Results.Where(x => x.QuantityInfo.QuantityType == QuantityType.Frequency10sDetailed);
            var factory = new RequirementRowFactory();
            var normal = factory.GetRequirementRow(QuantityType.Frequency10sDetailed, "Normal", _intervalDuration)
                .GetRow(current);
            var avg30 = factory.GetRequirementRow(QuantityType.Frequency10sDetailed, "30Min", _intervalDuration)
                .GetRow(current);
            var requirement = new List<MeasurementRequirementRow> {normal, avg30};
            _requirements.Add(_reportRequirementRowFactory.Build(normal.Passed, 4));
            _requirements.Add(_reportRequirementRowFactory.Build(avg30.Passed, 5));
            _report.RegData("Frequency10SDetailedRequirement", requirement);

            // One variable is created per result, and its name is the criterion identifier
            // appended to "Frequency10sDetailed", for example Frequency10sDetailedNormal.
            foreach (var result in current)
            {
                // Only finite deltas count toward the total. For example, 10 finite deltas with 3
                // out of limit give an in-limit count of 7.
                var sum = result.AllDeltas.Count(x => x.Value.IsFinite());
                var outOfLimitCount = result.AllOutOfLimitDeltas.Length;
                var inLimitCount = sum - outOfLimitCount;
                _report.Register(new StiVariable("", "Frequency10sDetailed" + result.PQCriteria.Identifier ,  inLimitCount));
            }

            // The invalid count is the number of non-finite deltas in the first result only; if
            // there are no frequency results, the count is zero.
            _report.Register(new StiVariable("", "Frequency10sDetailedInvalid", current.FirstOrDefault()?.AllDeltas.Count(x => !x.Value.IsFinite()) ?? 0));
            // Each filtered series gets its own channel, and that channel's first measurement is
            // collected for plotting.
            var measurmentsList = new List<PQMeasurement>();
            foreach (IMeasurementInfo info in measurements)
            {
                PQChannel channel = new PQChannel(info.QuantityInfo);
                channel.AddMeasurement(new PQMeasurement(info.IntervalType, info.UnitInfo.Unit, info.Data));
                measurmentsList.Add(channel.PQMeasurements.First());
            }
  
            var chart = new ChartPlotter(new CodigoDeRedChartPlotterAxis(), new YAxisScaling());
            var lines = new CodigoDeRedConstantLinesFactory(_criteria).GetFrequencyLines();
            // Times come from the first filtered measurement, not from the timestamp provider, so
            // at least one detailed frequency measurement must exist here.
            chart.TimePlot(_report,
                measurements.FirstOrDefault().Times,
                measurmentsList,"FrequencyChart", lines);

        }

        private IEnumerable<PQCriteria> GetCriteria()
        {
            var frequencies = _criteria.List.Where(x => x.QuantityInfo.QuantityType == QuantityType.Frequency10sDetailed);
            yield return frequencies.First(x => x.Identifier == "Normal");
            yield return frequencies.First(x => x.Identifier == "30Min");
        }

        public IEnumerable<ReportRequirementRow> GetRequirements()
        {
            return _requirements;
        }
    }
}
