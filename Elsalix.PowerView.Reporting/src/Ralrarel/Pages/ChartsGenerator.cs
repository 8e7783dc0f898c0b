/*
 * Fills four report charts with time series against the record's ActualDateTime axis. Chart1 shows
 * the deviation of measured voltage from Ucg as a fraction of Ucg. Chart3 shows each
 * reactive-power RmsAvg series divided by Pmax, and Chart4 shows the first active-power RmsAvg
 * series divided by Pmax. Chart2 shows raw frequency on a fixed Y range. Normalised values go into
 * new arrays wrapped in new PQChannel and PQMeasurement objects. Pmax from the settings is taken
 * as kilowatts and converted to each channel's prefix before dividing.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.Ralrarel.Pages
{
    public class ChartsGenerator : IReportPageGenerator
    {
        private readonly PQDataSingleRecord _record;
        /// <summary>
        /// Voltage series for Chart1; its Length also sizes the normalised active-power array.
        /// </summary>
        private readonly PQMeasurement _uemMeasurement;
        private readonly RalrarelReportSettings _reportSettings;

        public ChartsGenerator(PQDataSingleRecord record, PQMeasurement uemMeasurement, RalrarelReportSettings reportSettings)
        {
            _record = record;
            _uemMeasurement = uemMeasurement;
            _reportSettings = reportSettings;
        }

        public void Generate(Stimulsoft.Report.StiReport report)
        {
            // This plotter scales the Y axis from the data, for the three normalised charts.
            var chartPlotter = new Common.Chart.ChartPlotter(new RalrarelChartPlotterAxis(), new Common.Chart.Axis.YAxisScaling(), new Common.Chart.LineColorScheme(), new Characteristics.RalrarelPlotterSeriesNameProvider(), new Common.Chart.DateTimeRangeExpander());

            // The helpers are iterators or return ready lists; the reactive and power ones run
            // only when TimePlot enumerates them.
            var uemNormed = GetNormedVoltage();
            chartPlotter.TimePlot(report, _record.PQTimeAxis.ActualDateTime, uemNormed, "Chart1");

            var normedReactivePowers = GetNormedReactivePowers();
            chartPlotter.TimePlot(report, _record.PQTimeAxis.ActualDateTime, normedReactivePowers, "Chart3");

            var normedPower = GetNormedPower();
            chartPlotter.TimePlot(report, _record.PQTimeAxis.ActualDateTime, normedPower, "Chart4");

            var nominalFrequency = _record.PQRecordProperties.ActualSettingsUsed.NominalFrequency;
            // range = 3/fn makes the axis fn·(1 ± 3/fn) = fn ± 3, e.g. 47–53 for a nominal 50.
            var range = 3.0 / nominalFrequency;
            var chartPlotter2 = new Common.Chart.ChartPlotter(new RalrarelChartPlotterAxis(), new Common.Chart.Axis.PredefinedYAxisScaling(new Range<double>(nominalFrequency * (1 - range), nominalFrequency * (1 + range))), new Common.Chart.LineColorScheme(), new Characteristics.RalrarelPlotterSeriesNameProvider(), new Common.Chart.DateTimeRangeExpander());

            // First throws if the record has no frequency channel; every RmsAvg measurement of
            // that channel is plotted.
            var frequencyMeasurement = _record.PQRecord.PQChannels
                .First(x => x.QuantityInfo.QuantityType == QuantityType.Frequency).PQMeasurements
                .Where(x => x.IntervalType == IntervalType.RmsAvg).ToList();
            chartPlotter2.TimePlot(report, _record.PQTimeAxis.ActualDateTime, frequencyMeasurement, "Chart2");
        }

        /// <summary>
        /// Yields one Pmax-normalised trend measurement per reactive-power channel that has a Trend
        /// measurement, so each such channel becomes its own series.
        /// </summary>
        private IEnumerable<IPQMeasurement> GetNormedReactivePowers()
        {
            var pMax = _reportSettings.Pmax;
            // Matching ignores qualifier and sign, so inductive and capacitive channels both
            // qualify; channels without RmsAvg are dropped by the null filter.
            var reactivePowerMeasurements = _record.PQRecord.PQChannels
                .Where(x => x.QuantityInfo.QuantityType.GetQuantityTypeWithoutQualifierAndSign() == QuantityType.ReactivePower)
                .Select(x => x.PQMeasurements.FirstOrDefault(y => y.IntervalType == IntervalType.RmsAvg)).Where(x => x != null);
            foreach (var reactivePowerMeasurement in reactivePowerMeasurements)
            {
                // Pmax is in kilowatts, so it is rescaled to the channel's prefix before dividing.
                // A channel in W with Pmax 200 gives 200 * 1000 / 1 = 200000 W.
                var scaledPMax = pMax;
                if (reactivePowerMeasurement.UnitInfo.UnitPrefix != UnitPrefix.Kilo)
                {
                    var fromRatio = reactivePowerMeasurement.UnitInfo.UnitPrefix.GetRatioFromUnitPrefix();
                    var toRatio = UnitPrefix.Kilo.GetRatioFromUnitPrefix();
                    scaledPMax = (float)(pMax * toRatio / fromRatio);
                }

                // The new channel copies the source channel's QuantityInfo so the series is still
                // titled and named as reactive power.
                var channel = new PQChannel(reactivePowerMeasurement.ParentChannel.QuantityInfo);
                var values = new float[reactivePowerMeasurement.Length];
                // Each sample is divided by the prefix-matched Pmax, giving a dimensionless ratio.
                for (int i = 0; i < values.Length; i++)
                    values[i] = reactivePowerMeasurement[i] / scaledPMax;

                var measurement = new PQMeasurement(reactivePowerMeasurement.IntervalType, reactivePowerMeasurement.UnitInfo, values);
                channel.AddMeasurement(measurement);

                foreach (var pqMeasurement in channel.PQMeasurements)
                {
                    yield return pqMeasurement;
                }
            }
        }

        private IEnumerable<PQMeasurement> GetNormedVoltage()
        {
            // Both reference and divisor are Ucg, so each value is (Ucg − U)/Ucg: Ucg 230, U 225.4
            // gives 0.02, and voltages above Ucg give negatives.
            var uref = _reportSettings.Ucg;
            var un = uref;

            var values = new float[_uemMeasurement.Length];
            for (int i = 0; i < values.Length; i++)
                values[i] = (uref - _uemMeasurement[i]) / un;

            var channel = new PQChannel(_uemMeasurement.QuantityInfo);
            // Unit.None because the values are ratios, not volts.
            var measurement = new PQMeasurement(IntervalType.RmsAvg, Unit.None, values);
            channel.AddMeasurement(measurement);

            return channel.PQMeasurements;
        }

        private IEnumerable<PQMeasurement> GetNormedPower()
        {
            // Sized by the voltage series, so the loop below reads that many power samples.
            var values = new float[_uemMeasurement.Length];
            // Only the first active-power channel is taken; if it has no RmsAvg measurement, or
            // none exists, the method yields nothing and Chart4 gets no series.
            var powerMeasurement = _record.PQRecord.PQChannels
                .Where(x => x.QuantityInfo.QuantityType.GetQuantityTypeWithoutQualifierAndSign() == QuantityType.ActivePower)
                .Select(x => x.PQMeasurements.FirstOrDefault(y => y.IntervalType == IntervalType.RmsAvg)).FirstOrDefault();
            if (powerMeasurement == null)
                yield break;

            // Same conversion as for reactive power: pMax · ratio(Kilo) / ratio(channel prefix),
            // skipped when the channel is already in kilo.
            var pMax = _reportSettings.Pmax;
            if (powerMeasurement.UnitInfo.UnitPrefix != UnitPrefix.Kilo)
            {
                var fromRatio = powerMeasurement.UnitInfo.UnitPrefix.GetRatioFromUnitPrefix();
                var toRatio = UnitPrefix.Kilo.GetRatioFromUnitPrefix();
                pMax = (float)(pMax * toRatio / fromRatio);
            }

            for (int i = 0; i < values.Length; i++)
                values[i] = powerMeasurement.AsArray[i] / pMax;

            var channel = new PQChannel(powerMeasurement.QuantityInfo);
            var measurement = new PQMeasurement(IntervalType.RmsAvg, Unit.Watts, values);
            channel.AddMeasurement(measurement);

            foreach (var pqMeasurement in channel.PQMeasurements)
            {
                yield return pqMeasurement;
            }
        }
    }
}
