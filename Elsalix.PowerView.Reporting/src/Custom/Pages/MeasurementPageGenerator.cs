/*
 * Builds a measurement report page. A table data source named Data receives one row per
 * measurement, holding its localized label, minimum, maximum and mean. A time chart named Chart1
 * is then drawn on the record's time axis. The three values in a row share one formatter sized
 * from that measurement's min and max. When energies are plotted as a summary, the chart receives
 * measurements rebuilt through CumulativeEnergyMultipleIntervals instead of the original ones,
 * while the table keeps the originals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Stimulsoft.Report;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ.Calculator;
using Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement;

namespace Elsalix.PowerView.Reporting.Custom.Pages
{
    class MeasurementPageGenerator : IReportPageGenerator
    {
        private readonly IChartPlotter _chartPlotter;
        private readonly IEnumerable<PQMeasurement> _measurements;
        /// <summary>
        /// A single mean calculator is reused for every measurement on every Generate call.
        /// </summary>
        private readonly MeanCalc _averageCalculator = new MeanCalc();

        public MeasurementPageGenerator(IChartPlotter chartPlotter, IEnumerable<PQMeasurement> measurements)
        {
            _chartPlotter = chartPlotter;
            _measurements = measurements;
        }

        public void Generate(StiReport report, PQDataSingleRecord record, bool plotEnergiesAsSummary)
        {
            var measurements = _measurements;
            List<DataRow> rows = new List<DataRow>();

            foreach (var measurement in measurements)
            {
                string quantity = Localization.GetSymbolPhaseUnitInterval(measurement);
                float min = measurement.AsArray.MinFinite();
                float max = measurement.AsArray.MaxFinite();
                double avg = _averageCalculator.Calculate(measurement.AsArray);
                // The formatter is built from this measurement's own min and max, so Min, Max and
                // Avg in a row are printed with the same precision.
                var formatter = new RangeBasedFloatingPoint(min, max);

                var dt = new DataRow()
                {
                    Description = quantity, Min = formatter.GetFormattedString(min), Max = formatter.GetFormattedString(max), Avg = formatter.GetFormattedString(avg)
                };

                rows.Add(dt);
            }

            // Rows keep the order of the measurement sequence.
            report.RegData("Data", rows);

            // The variable is reassigned only after the table is registered, so the table always
            // reflects the original measurements.
            measurements = GetPlottableMeasurements(plotEnergiesAsSummary, measurements);

            // The chart's time values come from the record's PQTimeAxis.ActualDateTime.
            _chartPlotter.TimePlot(report, record.PQTimeAxis.ActualDateTime, measurements, "Chart1");
        }

        private IEnumerable<PQMeasurement> GetPlottableMeasurements(bool plotEnergiesAsSummary, IEnumerable<PQMeasurement> measurements)
        {
            // When plotEnergiesAsSummary is true, at least one measurement is required because
            // First throws on an empty sequence. The first measurement's category alone decides
            // the path for the whole set.
            if (plotEnergiesAsSummary && measurements.First().QuantityInfo.QuantityCategory == QuantityCategory.Energy)
            {
                // when plotting energies, switch to the cumulative energy

                var resultChannel = new PQChannel(_measurements.First().QuantityInfo)
                                    {
                                        ParentRecord = _measurements.First().ParentChannel.ParentRecord
                                    };

                foreach (var measurement in measurements)
                {
                    resultChannel.AddMeasurement(new PQMeasurement(measurement.IntervalType, measurement.UnitInfo.Unit, measurement.AsArray));
                }

                // The rebuilt channel is wrapped with IntervalType.All and then in the cumulative
                // wrapper. The wrapper's QuantityInfo, not the originals', describes the new
                // channel.
                MultipleIntervals intervals = new CumulativeEnergyMultipleIntervals(new MultipleIntervals(resultChannel, IntervalType.All));
                var newChannel = new PQChannel(intervals.QuantityInfo);

                foreach (var interval in intervals.GetAllIntervals())
                {
                    // The cumulative intervals yield double values (an untyped list); they are narrowed to float
                    // because PQMeasurement takes float arrays.
                    newChannel.AddMeasurement(new PQMeasurement(interval.IntervalType, interval.UnitInfo, Array.ConvertAll(interval.Data.Cast<object>().ToArray(), Convert.ToSingle)));
                }

                // The chart then plots the new channel's measurements, one per interval returned
                // by GetAllIntervals.
                measurements = newChannel.PQMeasurements;
            }

            return measurements;
        }
    }
}
