/*
 * Builds the rows of a summary table of measured results, yielding them lazily in a fixed order:
 * per-phase maximum fundamental current, load factor, total active, apparent and reactive power,
 * power factor and mean temperature. Each row picks measurements from the intervals provider by
 * quantity, phase type and interval type. It aggregates their data with the record-interval
 * aggregator and rescales it with the unit scaler before storing it under a column key. GetResults
 * is an iterator, so nothing is queried until the caller enumerates it, and each enumeration
 * repeats all queries.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.Calculator;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.V3.Common.Mean;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Reporting.LANRIMEX.Resources;

namespace Elsalix.PowerView.Reporting.LANRIMEX
{
    public class ReportMeasurementResultsTable
    {
        private readonly IIntervalsProvider _intervals;
        private readonly IUnitScaler _scaler;
        private readonly IRecordIntervalAggregator _ria;
        /// <summary>
        /// Turns a measurement's quantity info into the suffix appended to "Value" to form a
        /// per-phase column key; total rows use the fixed key ValueTot instead.
        /// </summary>
        private readonly PhaseToRstMapper _phaseToRstMapper = new PhaseToRstMapper();

        public ReportMeasurementResultsTable(IIntervalsProvider intervals, IUnitScaler scaler, IRecordIntervalAggregator ria)
        {
            _intervals = intervals;
            _scaler = scaler;
            _ria = ria;
        }
        /// <summary>
        /// loadCurrent is used only by the load-factor row, as the reference for 100 percent.
        /// </summary>
        public IEnumerable<MeasurementResultRow> GetResults(double loadCurrent) 
        {
            // Deferred query: each of the two loops below evaluates it again and calls
            // GetMeasurements anew.
            IEnumerable<IMeasurementInfo> currentData = _intervals.GetMeasurements().Where(x => x.QuantityInfo.QuantityType == QuantityType.FundCurrent && x.QuantityInfo.PhaseType == PhaseType.Phase && x.IntervalType == IntervalType.RmsAvgAgg);
            MeasurementResultRow rowCurrent = new MeasurementResultRow();

            rowCurrent.SetString("Measurement", Localization.GetQuantityTypeUnit(QuantityType.FundCurrent, Unit.Amps));
            foreach (var item in currentData)
            {
                var data = _ria.GetInterval(item.Data, new DummyCalc());
                // Takes the MaxFinite of the aggregated interval and rescales it from the
                // measurement's own prefix to no prefix, matching the plain amps unit in the
                // label.
                float dataMax = _scaler.ChangePrefix(item.UnitInfo.UnitPrefix, data.MaxFinite(), UnitPrefix.None);
                rowCurrent.Set("Value" + _phaseToRstMapper.Get(item.QuantityInfo), dataMax);
            }
            yield return rowCurrent;

            var rowTemp = new MeasurementResultRow();
            rowTemp.SetString("Measurement", LanrimexResources.LoadFactor + " [" + Localization.GetUnit(Unit.Percent) + "]");
            foreach (var item in currentData)
            {
                var data = _ria.GetInterval(item.Data, new DummyCalc());
                float dataMax = _scaler.ChangePrefix(item.UnitInfo.UnitPrefix, data.MaxFinite(), UnitPrefix.None);
                // Load factor in percent is the phase maximum divided by loadCurrent, times 100:
                // 80 A with loadCurrent 200 gives 40. A loadCurrent of 0 makes the float division
                // yield infinity, or NaN when the maximum is also 0.
                rowTemp.Set("Value" + _phaseToRstMapper.Get(item.QuantityInfo), dataMax * 100 / (float)loadCurrent);
            }
            yield return rowTemp;


            MeasurementResultRow rowActivePower = new MeasurementResultRow();
            rowActivePower.SetString("Measurement", Localization.GetQuantityTypeUnit(QuantityType.ActivePower, Unit.Watts, UnitPrefix.Kilo));
            var measurementActivePower = _intervals.GetMeasurements().FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.ActivePower && x.QuantityInfo.PhaseType == PhaseType.Totals && x.IntervalType == IntervalType.RmsAvgAgg);
            var intervalActivePower = _ria.GetInterval(measurementActivePower.Data, new DummyCalc());
            // Power values are rescaled to the Kilo prefix to match the kilo units named in their
            // labels.
            var dataActivePower = _scaler.ChangePrefix(measurementActivePower.UnitInfo.UnitPrefix, intervalActivePower.MaxFinite(), UnitPrefix.Kilo);
            rowActivePower.Set("ValueTot", dataActivePower);
            yield return rowActivePower;

            var rowApparentPower = new MeasurementResultRow();
            rowApparentPower.SetString("Measurement", Localization.GetQuantityTypeUnit(QuantityType.ApparentPower, Unit.VoltAmps, UnitPrefix.Kilo));
            // First throws InvalidOperationException during enumeration when no RmsAvgAgg
            // apparent-power measurement exists.
            var measurementApparentPower = _intervals.GetMeasurements().First(x => x.QuantityInfo.QuantityType == QuantityType.ApparentPower && x.IntervalType == IntervalType.RmsAvgAgg);
            var intervalApparentPower = _ria.GetInterval(measurementApparentPower.Data, new DummyCalc());
            var dataApparentPower = _scaler.ChangePrefix(measurementApparentPower.UnitInfo.UnitPrefix, intervalApparentPower.MaxFinite(), UnitPrefix.Kilo);
            rowApparentPower.Set("ValueTot", dataApparentPower);
            yield return rowApparentPower;

            var rowReactivePower = new MeasurementResultRow();
            rowReactivePower.SetString("Measurement", Localization.GetQuantityTypeUnit(QuantityType.ReactivePower, Unit.VoltAmpsReactive, UnitPrefix.Kilo));
            var measurementReactivePower = _intervals.GetMeasurements().FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.ReactivePower && x.QuantityInfo.PhaseType == PhaseType.Totals && x.IntervalType == IntervalType.RmsAvgAgg);
            var intervalReactivePower = _ria.GetInterval(measurementReactivePower.Data, new DummyCalc());
            var dataReactivePower = _scaler.ChangePrefix(measurementReactivePower.UnitInfo.UnitPrefix, intervalReactivePower.MaxFinite(), UnitPrefix.Kilo);
            rowReactivePower.Set("ValueTot", dataReactivePower);
            yield return rowReactivePower;

            var rowPowerFactor = new MeasurementResultRow();
            rowPowerFactor.SetString("Measurement", Localization.GetQuantityTypeUnit(QuantityType.PowerFactor, Unit.Percent));
            var measurementPowerFactor = _intervals.GetMeasurements();
            // The calculator is handed every measurement rather than a filtered set. Its result is
            // multiplied by 100 for the percent unit, so 0.92 becomes 92.
            float dataPowerFactor = (float)new PowerFactorAvgCalc(measurementPowerFactor.ToList()).Calculate() * 100;
            rowPowerFactor.Set("ValueTot", dataPowerFactor);
            yield return rowPowerFactor;

            // Temperature uses the RmsAvg interval type rather than RmsAvgAgg, and its row reports
            // the mean of the interval, not the maximum.
            var measurementTemp = _intervals.GetMeasurements().FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.Temperature && x.IntervalType == IntervalType.RmsAvg);
            var dataTemp = _ria.GetInterval(measurementTemp.Data, new DummyCalc());
            float dataMean = dataTemp.Average();
            // Only the rowTemp variable is reused. A new row object is created, so the already
            // yielded load-factor row is left unchanged.
            rowTemp = new MeasurementResultRow();
            rowTemp.SetString("Measurement", Localization.GetQuantityTypeUnit(QuantityType.Temperature, Unit.Celsius));
            rowTemp.Set("ValueTot", dataMean);
            yield return rowTemp;


        }
    }
}
