/*
 * Finds the total active power measurement among the plottable intervals. It publishes the peak
 * and its time as one text variable and plots the series on the demand chart. When that
 * measurement is missing, or the page is not applicable, it only disables the page.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.CodigoDeRed.Resources;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Chart;
using Elsalix.PowerView.Reporting.Common.Chart.Axis;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Pages
{
    /// <summary>
    /// Report page of the power demand: the total active power over the record and its highest
    /// interval value with the time it was reached. Shown whenever the current page is.
    /// </summary>
    internal class MaximumDemandPage : IReportPage
    {
        private readonly StiReport _report;
        private readonly IPlottableIntervalsProvider _intervals;
        private readonly CodigoDeRedReportSettings _settings;

        public MaximumDemandPage(StiReport report, IPlottableIntervalsProvider intervals, CodigoDeRedReportSettings settings)
        {
            _report = report;
            _intervals = intervals;
            _settings = settings;
        }

        public bool IsApplicable => _settings.IncludeCurrentPage;

        public void Register()
        {
            var demand = _intervals.GetPlottableMeasurements()
                .FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.ActivePower && x.QuantityInfo.PhaseType == PhaseType.Totals);
            if (!IsApplicable || demand == null)
            {
                _report.Pages["MaxDemandPage"].Enabled = false;
                return;
            }

            var values = demand.Data.ToArray();
            int index = 0;
            // Scans for the peak. A NaN at the current index gives way to any later value, and the
            // strict > keeps the earliest of equal peaks: {NaN, 3, 5, 5} ends at index 2.
            for (int i = 1; i < values.Length; i++)
            {
                if (float.IsNaN(values[index]) || values[i] > values[index])
                {
                    index = i;
                }
            }

            var times = _intervals.GetTimestamps();
            // An empty series skips the loop and is caught by the length test before values[0] is
            // read. An all-NaN series ends on a NaN and also yields NotAvailable. The time is read
            // at the peak's index, so timestamps and data must line up.
            string text = values.Length == 0 || float.IsNaN(values[index])
                ? Localization.NotAvailable
                : string.Format(CodigoDeRedResources.MaximumDemand, Localization.GetValueWithUnit(values[index], demand.UnitInfo), Localization.GetLongDateTimeWithoutMs(times[index]));
            _report.Register(new StiVariable("", "MaximumDemand", text));

            // The data is wrapped in a fresh channel of the demand's quantity and taken back out
            // as that channel's only measurement for the plotter.
            var channel = new PQChannel(demand.QuantityInfo);
            channel.AddMeasurement(new PQMeasurement(demand.IntervalType, demand.UnitInfo.Unit, values));
            new ChartPlotter(new CodigoDeRedChartPlotterAxis(), new NoYAxisScaling()).TimePlot(_report,
                times.ToArray(),
                new List<PQMeasurement> { channel.PQMeasurements.First() },
                "MaxDemandChart");
        }
    }
}
