/*
 * Builds the minimum, maximum and average table for one record. It yields a row per voltage and
 * current channel, then three power rows from KoreanMaximumPower, a power factor row and a
 * frequency row, in that order. Each row regroups a measurement array into report intervals
 * through the aggregator and finds the largest and smallest finite interval with their positions.
 * It averages with a calculator picked by quantity type and reads times from the aggregator's
 * timeline at those positions. A negative position is treated as no finite value and is shown as
 * not available.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.Calculator;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Korean.KoreanV2;
using Elsalix.PowerView.V3.Common.Calculator;
using Elsalix.PowerView.V3.Common.Mean;
using Elsalix.PowerView.Reporting.LANRIMEX.Resources;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Reporting.LANRIMEX;

public class MinMaxResultsTable
{
    /// <summary>
    /// Built from the same record in the constructor; it supplies the series for the three power
    /// rows.
    /// </summary>
    private readonly KoreanMaximumPower _maximumPower;
    private readonly PQDataSingleRecord _rec;
    private readonly IRecordIntervalAggregator _ria;
    /// <summary>
    /// Passed to every GetInterval call here, so all rows are regrouped the same way.
    /// </summary>
    private readonly ICalculator _dummyCalc = new DummyCalc();
    private readonly PhaseToRstMapper _nameMapper = new();
    /// <summary>
    /// Hands out the averaging calculator for a quantity type, one lookup per row.
    /// </summary>
    private readonly AverageCalculatorProvider _calculator = new();

    /// <summary>
    /// The aggregator must describe the same record, because positions found in its intervals index
    /// its own timeline.
    /// </summary>
    public MinMaxResultsTable(PQDataSingleRecord rec, IRecordIntervalAggregator ria)
    {
        _rec = rec;
        _ria = ria;
        _maximumPower = new KoreanMaximumPower(_rec);
    }

    /// <summary>
    /// Each enumeration recomputes every row, including building the power factor series anew.
    /// </summary>
    public IEnumerable<MinMaxResultRow> GetResults()
    {
        foreach (var row in GenerateVoltageAndCurrents())
            yield return row;

        yield return GetPTotPlusValue();

        yield return GetSvFundTotPlusValue();

        yield return GetNTotIndPlusValue();

        yield return GetPowerFactorValue();

        yield return GetFrequencyValue();
    }

    #region [Private Methods]

    private MinMaxResultRow GetFrequencyValue()
    {
        // Uses the first frequency channel and its first RmsAvg measurement, not the aggregated
        // RmsAvgAgg kind used for voltage and current. First throws if either is absent.
        var powerQ = _rec.PQRecord.GetChannels(x => x.QuantityType == QuantityType.Frequency).First().PQMeasurements.First(x => x.IntervalType == IntervalType.RmsAvg);
        var intervals = _ria.GetInterval(powerQ.AsArray, _dummyCalc);
        var (maxValue, maxIndex) = intervals.MaxFiniteWithIndex();
        var (minValue, minIndex) = intervals.MinFiniteWithIndex();
        var timeline = _ria.GetTimeLine();
        var row = new MinMaxResultRow();
        row.SetString("Measurement", Localization.GetSymbolUnit(powerQ));
        row.Set("ValueMax", maxValue);
        row.Set("ValueMin", minValue);
        var avgCalc = _calculator.GetCalculator(QuantityType.Frequency);
        row.Set("ValueAvg", avgCalc.Calculate(intervals));
        // Only the times fall back to not available here; the values above are written with
        // whatever the searches returned.
        row.SetString("TimeMin", minIndex == -1 ? Localization.NotAvailable : Localization.GetLongDateTimeWithoutMs(timeline[minIndex]));
        row.SetString("TimeMax", maxIndex == -1 ? Localization.NotAvailable : Localization.GetLongDateTimeWithoutMs(timeline[maxIndex]));

        return row;
    }

    private MinMaxResultRow GetPowerFactorValue()
    {
        // The power factor is computed from the full-interval measurements of
        // LanrimexFullIntervalsProvider and then handled like any other series.
        var powerFactorCalculator = new PowerFactorAvgCalc(new LanrimexFullIntervalsProvider(_rec).GetMeasurements().ToList());
        var powerFactor = powerFactorCalculator.GetPowerFactorResults();
        var intervals = _ria.GetInterval(powerFactor.AsArray, _dummyCalc);
        var (maxValue, maxIndex) = intervals.MaxFiniteWithIndex();
        var (minValue, minIndex) = intervals.MinFiniteWithIndex();
        var timeline = _ria.GetTimeLine();
        var row = new MinMaxResultRow();
        // The label is always the inductive power factor symbol rather than one derived from the
        // series.
        row.SetString("Measurement", Localization.GetString("QTypeSymbolPowerFactorInductive"));
        var avgCalc = _calculator.GetCalculator(QuantityType.PowerFactor);
        row.Set("ValueAvg", avgCalc.Calculate(intervals));
        // With no finite interval, the value is forced to NaN, which Set writes as the culture's
        // NaN symbol.
        if (minIndex >= 0)
        {
            row.SetString("TimeMin", Localization.GetLongDateTimeWithoutMs(timeline[minIndex]));
            row.Set("ValueMin", minValue);
        }
        else
        {
            row.SetString("TimeMin", Localization.NotAvailable);
            row.Set("ValueMin", double.NaN);
        }
        if (maxIndex >= 0)
        {
            row.Set("ValueMax", maxValue);
            row.SetString("TimeMax", Localization.GetLongDateTimeWithoutMs(timeline[maxIndex]));
        }
        else
        {
            row.SetString("TimeMax", Localization.NotAvailable);
            row.Set("ValueMax", double.NaN);
        }
        return row;
    }

    private MinMaxResultRow GetNTotIndPlusValue()
    {
        // This series is averaged with the UnscaledReactivePower calculator, while its label comes
        // from the series itself.
        var nTotInd = _maximumPower.GetNTotIndPlusValue();
        var intervals = _ria.GetInterval(nTotInd.AsArray, _dummyCalc);
        var (maxValue, maxIndex) = intervals.MaxFiniteWithIndex();
        var (minValue, minIndex) = intervals.MinFiniteWithIndex();
        var timeline = _ria.GetTimeLine();
        var row = new MinMaxResultRow();
        row.SetString("Measurement", Localization.GetSymbolUnit(nTotInd));
        // The calculator is picked by this fixed quantity type, not by the series' own type.
        var avgCalc = _calculator.GetCalculator(QuantityType.UnscaledReactivePower);
        row.Set("ValueAvg", avgCalc.Calculate(intervals));
        if (minIndex >= 0)
        {
            row.SetString("TimeMin", Localization.GetLongDateTimeWithoutMs(timeline[minIndex]));
            row.Set("ValueMin", minValue);
        }
        else
        {
            row.SetString("TimeMin", Localization.NotAvailable);
            row.Set("ValueMin", double.NaN);
        }

        if (maxIndex >= 0)
        {
            row.Set("ValueMax", maxValue);
            row.SetString("TimeMax", Localization.GetLongDateTimeWithoutMs(timeline[maxIndex]));
        }
        else
        {
            row.SetString("TimeMax", Localization.NotAvailable);
            row.Set("ValueMax", double.NaN);
        }

        return row;
    }

    private MinMaxResultRow GetSvFundTotPlusValue()
    {
        // Follows the frequency pattern: values are written unconditionally and only the times
        // check for a negative position.
        var svFundTot = _maximumPower.GetSvfundtotPlusValue();
        var intervals = _ria.GetInterval(svFundTot.AsArray, _dummyCalc);
        var (maxValue, maxIndex) = intervals.MaxFiniteWithIndex();
        var (minValue, minIndex) = intervals.MinFiniteWithIndex();
        var timeline = _ria.GetTimeLine();
        var row = new MinMaxResultRow();
        row.SetString("Measurement", Localization.GetSymbolUnit(svFundTot));
        row.Set("ValueMax", maxValue);
        row.Set("ValueMin", minValue);
        // Averaging uses the FundamentalApparentPower calculator.
        var avgCalc = _calculator.GetCalculator(QuantityType.FundamentalApparentPower);
        row.Set("ValueAvg", avgCalc.Calculate(intervals));
        row.SetString("TimeMin", minIndex < 0 ? Localization.NotAvailable : Localization.GetLongDateTimeWithoutMs(timeline[minIndex]));
        row.SetString("TimeMax", maxIndex < 0 ? Localization.NotAvailable : Localization.GetLongDateTimeWithoutMs(timeline[maxIndex]));
        return row;
    }

    private MinMaxResultRow GetPTotPlusValue()
    {
        // Same pattern as the apparent power row, averaged with the ActivePower calculator.
        var pTot = _maximumPower.GetPTotPlusValue();

        var intervals = _ria.GetInterval(pTot.AsArray, _dummyCalc);
        var timeline = _ria.GetTimeLine();
        var (maxValue, maxIndex) = intervals.MaxFiniteWithIndex();
        var (minValue, minIndex) = intervals.MinFiniteWithIndex();
        var row = new MinMaxResultRow();
        row.SetString("Measurement", Localization.GetSymbolUnit(pTot));
        row.Set("ValueMax", maxValue);
        row.Set("ValueMin", minValue);
        var avgCalc = _calculator.GetCalculator(QuantityType.ActivePower);
        row.Set("ValueAvg", avgCalc.Calculate(intervals));
        // A negative index, the no-finite-value case, keeps timeline from being read out of range.
        row.SetString("TimeMin", minIndex < 0 ? Localization.NotAvailable : Localization.GetLongDateTimeWithoutMs(timeline[minIndex]));
        row.SetString("TimeMax", maxIndex < 0 ? Localization.NotAvailable : Localization.GetLongDateTimeWithoutMs(timeline[maxIndex]));
        return row;
    }

    /// <summary>
    /// Loops over all voltage channels and then all current channels, so voltage rows always come
    /// before current rows, one row per channel.
    /// </summary>
    private IEnumerable<MinMaxResultRow> GenerateVoltageAndCurrents()
    {
        var voltageQuantities = _rec.PQRecord.GetChannels(x => x.QuantityType == QuantityType.Voltage);
        var currentQuantities = _rec.PQRecord.GetChannels(x => x.QuantityType == QuantityType.Current);
        foreach (var q in new[] { voltageQuantities, currentQuantities })
            foreach (var channel in q)
            {
                // FirstOrDefault gives null if a channel has no integrated (aggregated) measurement.
                // The next line then throws.
                var quantity = channel.PQMeasurements.FirstOrDefault(x => x.IntervalType == IntervalType.RmsAvgAgg);
                var intervals = _ria.GetInterval(quantity.AsArray, _dummyCalc);
                var timeline = _ria.GetTimeLine();
                // The label is the symbol, then the resource text for phase type plus suffix plus
                // "SmallCaps", then the unit in brackets; symbol "U", text "x" and unit "V" give
                // "Ux [V]".
                var quantityStr = LanrimexResources.ResourceManager.GetString(channel.QuantityInfo.PhaseType + _nameMapper.Get(channel.QuantityInfo) + "SmallCaps");
                var symbol = Localization.GetSymbolOnly(channel.QuantityInfo.QuantityType);
                var unit = Localization.GetUnit(quantity);
                var row = new MinMaxResultRow();
                row.SetString("Measurement", symbol + quantityStr + " [" + unit + "]");
                var (maxValue, maxIndex) = intervals.MaxFiniteWithIndex();
                var (minValue, minIndex) = intervals.MinFiniteWithIndex();
                // The calculator follows each channel's own quantity type, Voltage or Current.
                var avgCalc = _calculator.GetCalculator(channel.QuantityInfo.QuantityType);
                row.Set("ValueAvg", avgCalc.Calculate(intervals));
                // With no finite interval, the time shows not available and the value is NaN,
                // matching the power factor and reactive rows.
                if (minIndex >= 0)
                {
                    row.SetString("TimeMin", Localization.GetLongDateTimeWithoutMs(timeline[minIndex]));
                    row.Set("ValueMin", minValue);
                }
                else
                {
                    row.SetString("TimeMin", Localization.NotAvailable);
                    row.Set("ValueMin", double.NaN);
                }

                if (maxIndex >= 0)
                {
                    row.Set("ValueMax", maxValue);
                    row.SetString("TimeMax", Localization.GetLongDateTimeWithoutMs(timeline[maxIndex]));
                }
                else
                {
                    row.SetString("TimeMax", Localization.NotAvailable);
                    row.Set("ValueMax", double.NaN);
                }

                yield return row;
            }
    }

    #endregion
}
