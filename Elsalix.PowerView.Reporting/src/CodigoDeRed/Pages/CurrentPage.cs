/*
 * Fills the current section of the report, or disables the "CurrentPage" template page when the
 * setting is off. Register picks the Pct95 current measurements, ordered by phase number. It plots
 * them on "CurrentChart" and registers a table of the five largest current samples across all
 * phases as "MaxCurrentRow" data. Both the chart and the table read the provider's shared
 * timestamp list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Chart;
using Elsalix.PowerView.Reporting.CodigoDeRed.Rows;
using Elsalix.PowerView.Presentation;
using Stimulsoft.Base;
using Stimulsoft.Report;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Pages
{
	internal class CurrentPage : IReportPage
	{
		private readonly StiReport _report;
		private readonly IPlottableIntervalsProvider _intervalsProvider;
		private readonly CodigoDeRedReportSettings _settings;

		public CurrentPage(StiReport report, IPlottableIntervalsProvider intervalsProvider, CodigoDeRedReportSettings settings)
		{
			_report = report;
			_intervalsProvider = intervalsProvider;
			_settings = settings;
		}

        public bool IsApplicable => _settings.IncludeCurrentPage;

		public void Register()
		{
			if (!IsApplicable)
			{
				_report.Pages["CurrentPage"].Enabled = IsApplicable;

				return;	
			}

			// This query is lazy and is enumerated separately by PlotChart and by
			// GetMaxCurrentsTable.
			var currents = _intervalsProvider
				.GetPlottableMeasurements()
				.Where(x => x.QuantityInfo.QuantityType == QuantityType.Current && x.IntervalType == IntervalType.Pct95)
				.OrderBy(x => x.QuantityInfo.PhaseNumber);

			PlotChart(currents);
			var tableData = GetMaxCurrentsTable(currents);
			// GetMaxCurrentsTable is an iterator, so its rows are only built when the registered
			// sequence is enumerated.
			_report.Register("MaxCurrentRow", tableData);
		}

		private void PlotChart(IEnumerable<IMeasurementInfo> currents)
		{
            var pqMeas = new List<PQMeasurement>();

			foreach (var meas in currents)
			{
				// Each series is wrapped in a new channel just to obtain a PQMeasurement, and the
				// channel's first measurement is collected.
				var channel = new PQChannel(meas.QuantityInfo);
				channel.AddMeasurement(new PQMeasurement(meas.IntervalType, meas.UnitInfo.Unit, meas.Data));
				pqMeas.Add(channel.PQMeasurements.First());
			}

			// The current chart uses NoYAxisScaling and draws no limit lines, unlike the flicker
			// charts.
			var chartPlotter = new ChartPlotter(new CodigoDeRedChartPlotterAxis(), new Common.Chart.Axis.NoYAxisScaling());

			chartPlotter.TimePlot(
				_report,
				_intervalsProvider.GetTimestamps().ToArray(),
				pqMeas,
				"CurrentChart");
		}

		private IEnumerable<MaxCurrentRow> GetMaxCurrentsTable(IEnumerable<IMeasurementInfo> currents)
		{
			var result = new List<IndexedValueItem>();

			foreach (var meas in currents)
			{
				// Each sample is paired with its index so its timestamp can be found later. Only
				// each phase's top five samples are kept before the overall top five is taken
				// below.
				var top5 = meas.Data
					.Select((x, c) => new Tuple<float, int>(x, c))
					.OrderByDescending(x => x.Item1)
					.Take(5)
					.ToList();

				result.AddRange(top5.Select(item => new IndexedValueItem(item.Item1, item.Item2, meas.QuantityInfo, meas.UnitInfo)));
			}

			// Example: phase 1 has [10, 50, 30] and phase 2 has [40, 60], giving rows 60, 50, 40,
			// 30, 10. With fewer than five samples in total, fewer rows are produced.
			var results = result
				.OrderByDescending(x => x.Value)
				.Take(5);

			// Id is the 1-based rank. Time looks up OriginalIndex in GetTimestamps, which relies
			// on sample positions lining up with that timestamp list.
			for (var i = 0; i < results.Count(); i++)
			{
				var data = results.ElementAt(i);
				yield return new MaxCurrentRow
				{
					Id = (i + 1).ToString(),
					Time = Localization.GetLongDateTimeWithoutMs(_intervalsProvider.GetTimestamps()[data.OriginalIndex]),
					Value = Localization.GetValueWithUnit(data.Value, data.UnitInfo),
					Phase = Localization.GetPhase(data.QuantityInfo)
				};
			}
		}
	}
}
