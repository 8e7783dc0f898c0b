/*
 * Fills the flicker section, or disables the "FlickerPage" template page when the setting is off.
 * When enabled, Register first registers criteria images for PST and PLT. It then plots a Pct95
 * chart with constant lines for each quantity and builds a requirement row for each from the
 * analysis results. Both rows are registered as "FlickerRequirement" data, and one combined
 * requirement row passes only when both do. GetRequirements returns that combined row list, which
 * stays empty unless Register ran with the page enabled.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Chart;
using Elsalix.PowerView.Reporting.CodigoDeRed.Logic;
using Elsalix.PowerView.Reporting.CodigoDeRed.Resources;
using Elsalix.PowerView.Reporting.CodigoDeRed.Rows;
using Stimulsoft.Base;
using Stimulsoft.Report;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Pages
{
	internal class FlickerPage : IReportPage, IReportRequirements
	{
		private readonly IPlottableIntervalsProvider _intervals;
		private readonly IPQCriteriaProvider _criteria;
		private readonly IPQAnalysisResults _results;
		private readonly CodigoDeRedReportSettings _settings;
		private readonly StiReport _report;
        private readonly IList<ReportRequirementRow> _requirements = new List<ReportRequirementRow>();
        private readonly ReportRequirementRowFactory _reportRequirementRowFactory = new ReportRequirementRowFactory();

		public FlickerPage(IStiReport report, IPlottableIntervalsProvider intervals, IPQCriteriaProvider criteria, IPQAnalysisResults results, CodigoDeRedReportSettings settings)
		{
			_intervals = intervals;
			_criteria = criteria;
			_results = results;
			_settings = settings;

			// The cast throws InvalidCastException if the report is not a StiReport.
			_report = (StiReport)report;
		}

        public bool IsApplicable => _settings.IncludeFlickerPage;

		public void Register()
		{
			if (!IsApplicable)
			{
				_report.Pages["FlickerPage"].Enabled = IsApplicable;

				return;	
			}

			var imageCriteria = new ImageCriteria(_report);

			// GetCriteria is lazy, so the criteria list is filtered only when ImageCriteria
			// enumerates the sequence.
			imageCriteria.Register(GetCriteria(QuantityType.FlickerPST));
			imageCriteria.Register(GetCriteria(QuantityType.FlickerPLT));

			PlotChart(QuantityType.FlickerPST);
			PlotChart(QuantityType.FlickerPLT);

			RegisterResults();
		}

		private void RegisterResults()
		{
			// Each quantity's results are filtered separately so that the PST row and the PLT row
			// are judged independently.
			SmartQUList<PQCriteriaResult> pstResults = _results.Results.FilterByQuantity(QuantityType.FlickerPST);
			SmartQUList<PQCriteriaResult> pltResults = _results.Results.FilterByQuantity(QuantityType.FlickerPLT);

			var factory = new RequirementRowFactory();
			// The "Normal" and 0 arguments are passed unchanged to both row factories.
			var pstRow = factory.GetRequirementRow(QuantityType.FlickerPST, "Normal", 0).GetRow(pstResults);
			var pltRow = factory.GetRequirementRow(QuantityType.FlickerPLT, "Normal", 0).GetRow(pltResults);

			var rowList = new List<MeasurementRequirementRow> { pstRow, pltRow };

            // A single combined row goes to the requirements list, while both individual rows go
            // to the report data below.
            _requirements.Add(_reportRequirementRowFactory.Build(pstRow.Passed && pltRow.Passed, 8));

            _report.RegData("FlickerRequirement", rowList);
		}

		/// <summary>
		/// Yields every criterion whose quantity type matches qType, in list order.
		/// </summary>
		private IEnumerable<PQCriteria> GetCriteria(QuantityType qType)
		{
			var criteria = _criteria.List.Where(x => x.QuantityInfo.QuantityType == qType);
			foreach (var c in criteria)
			{
				yield return c;
			}
		}

		private void PlotChart(QuantityType qType)
		{
			// Only Pct95 series are plotted, ordered by phase number so the series order is
			// stable.
			var measurements = _intervals.GetPlottableMeasurements()
			  .Where(x => x.QuantityInfo.QuantityType == qType && x.IntervalType == IntervalType.Pct95)
			  .OrderBy(x => x.QuantityInfo.PhaseNumber);

			var pqMeas = new List<PQMeasurement>();

			foreach (var meas in measurements)
			{
				var channel = new PQChannel(meas.QuantityInfo);
				channel.AddMeasurement(new PQMeasurement(meas.IntervalType, meas.UnitInfo.Unit, meas.Data));
				pqMeas.Add(channel.PQMeasurements.First());
			}

			// Flicker charts use YAxisScaling, unlike the current chart.
			var chartPlotter = new ChartPlotter(new CodigoDeRedChartPlotterAxis(), new Common.Chart.Axis.YAxisScaling());

			// The constant lines come from the same criteria provider used for the images, keyed
			// by qType.
			var constantLines = new CodigoDeRedConstantLinesFactory(_criteria).GetFlickerLines(qType);

			// The component name is built from the enum name; for example, FlickerPST becomes
			// "FlickerPSTChart", which must match a chart in the template.
			chartPlotter.TimePlot(
				_report,
				_intervals.GetTimestamps().ToArray(),
				pqMeas,
				$"{qType}Chart", constantLines);

		}

        public IEnumerable<ReportRequirementRow> GetRequirements()
        {
            return _requirements;
        }
    }
}
