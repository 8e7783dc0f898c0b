/*
 * Yields exactly one row of line-to-line voltage RMS values, with one column per line of the
 * record. For each line number from 1 to the record's line count, it regroups that line's
 * aggregated voltage measurement into report intervals. It takes the root mean square of those
 * intervals. _scaler.ChangePrefix then converts the result from the measurement's prefix to
 * UnitPrefix.None, matching the plain volts unit in the label.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.Calculator;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.V3.Common.Mean;


namespace Elsalix.PowerView.Reporting.LANRIMEX;

public class ReportMeasurementResultsLineTable
{
    private readonly PQDataSingleRecord _rec;
    private readonly IRecordIntervalAggregator _ria;
    private readonly IUnitScaler _scaler;
    private readonly ICalculator _dummyCalc = new DummyCalc();
    private readonly PhaseToRstMapper _phaseToRstMapper = new PhaseToRstMapper();

    public ReportMeasurementResultsLineTable(PQDataSingleRecord rec, IRecordIntervalAggregator ria, IUnitScaler scaler)
    {
        _rec = rec;
        _ria = ria;
        _scaler = scaler;
    }

    public IEnumerable<MeasurementResultLineRow> GetResults()
    {
        var rms = new RootMeanSquareCalc();
        var row = new MeasurementResultLineRow();
        var quantityString = Localization.GetQuantityType(QuantityType.Voltage) + " (" + Localization.GetString("VoltagePhaseLL") + ")" + " [" + Localization.GetUnit(Unit.Volts, UnitPrefix.None) + "]";
        row.SetString("Measurement", quantityString);
        // Line numbers start at 1, matching the PhaseNumber values searched by
        // GetMeasurementByPhase.
        for (var i = 1; i <= _rec.GetLineCount(); i++)
        {
            var f = GetMeasurementByPhase(i);
            var intervals = _ria.GetInterval(f.AsArray, _dummyCalc);
            // The RMS is narrowed to float before rescaling, keeping about seven significant
            // digits.
            var rmsVal = _scaler.ChangePrefix(f.UnitInfo.UnitPrefix, (float)rms.Calculate(intervals), UnitPrefix.None);
            // The cell key is "Value" plus the mapper's suffix for the phase, so each line fills
            // its own column of the single row.
            row.Set("Value" + _phaseToRstMapper.Get(f.QuantityInfo), rmsVal);
        }
        yield return row;
    }

    /// <summary>
    /// Needs a Line-type voltage channel with that number and an RmsAvgAgg measurement; First
    /// throws when either is missing.
    /// </summary>
    private PQMeasurement GetMeasurementByPhase(int phaseNo)
    {
        return _rec.PQRecord.PQChannels.First(x => x.QuantityInfo.QuantityType == QuantityType.Voltage && x.QuantityInfo.PhaseNumber == phaseNo && x.QuantityInfo.PhaseType == PhaseType.Line).PQMeasurements.First(x => x.IntervalType == IntervalType.RmsAvgAgg);
    }
}
