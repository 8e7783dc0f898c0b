/*
 * Builds a table of up to six operating points where measured reactive power matches the
 * characteristic's target. For each sample it takes active power and voltage and computes the
 * target Qem. It compares Qem with measured Qmer, which is capacitive minus inductive reactive
 * power. Matches whose (power, voltage) class pair ICharacteristicsCalculator accepts go straight
 * into the results; that calculator accepts each pair once. Other matches compete for fallback
 * slots that keep the largest Pem values. The combined list is registered as "RalrarelResult", and
 * footer and empty-table components are toggled.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Ralrarel.Characteristics;

namespace Elsalix.PowerView.Reporting.Ralrarel.Pages
{
    public class ResultsGenerator : IReportPageGenerator
    {
        /// <summary>
        /// Table size, shared by accepted results and fallback slots.
        /// </summary>
        private const int NumberOfResults = 6;
        private readonly IReactivePowerCharacteristics _reactivePowerCalculator;
        private readonly ICharacteristicsCalculator _calculator;
        private readonly PQDataSingleRecord _record;
        private readonly PQMeasurement _voltagesAvg;
        private readonly RalrarelReportSettings _reportSettings;

        public ResultsGenerator(IReactivePowerCharacteristics reactivePowerCalculator, ICharacteristicsCalculator calculator, RalrarelReportSettings reportSettings, PQDataSingleRecord record, PQMeasurement voltagesAvg)
        {
            _reactivePowerCalculator = reactivePowerCalculator;
            _calculator = calculator;
            _record = record;
            _voltagesAvg = voltagesAvg;
            _reportSettings = reportSettings;
        }

        public void Generate(Stimulsoft.Report.StiReport report)
        {
            // Settings Pmax is multiplied by 1000 to sit on the same scale as the prefix-rescaled
            // power copy; displayed values are divided back by 1000.
            var pMax = _reportSettings.Pmax * 1000;
            var powerMeasurementOriginal = _record.PQRecord.PQChannels
                .First(x => x.QuantityInfo.QuantityType.GetQuantityTypeWithoutQualifierAndSign() == QuantityType.ActivePower)
                .FindMeasurement(IntervalType.RmsAvg);
            // Rescaling acts on the object from GetUniqueDeepCopy, not on the measurement held in
            // the record's channel.
            var measurementCopy = powerMeasurementOriginal.GetUniqueDeepCopy();
            var toRatio = powerMeasurementOriginal.UnitInfo.UnitPrefix.GetRatioFromUnitPrefix();
            measurementCopy.Rescale(toRatio);

            // All three voltages are Ucg, so the target's voltage term is (Ucg − um)/(k·Ucg).
            var un = _reportSettings.Ucg;
            var ucg = _reportSettings.Ucg;
            var uref = _reportSettings.Ucg;

            var qmerMeasurements = CalculateQMer();
            List<RalrarelResult> results = new List<RalrarelResult>(NumberOfResults);

            // Fallback slots start as placeholder entries; each non-accepted match replaces the
            // first entry with the smallest PemValue if its own PemValue is at least that.
            RalrarelResult[] fakeRalrarelResults = new RalrarelResult[NumberOfResults];
            fakeRalrarelResults.Populate(new RalrarelResult());

            // The loop runs over the power samples and uses the same index into the voltage and
            // Qmer arrays, which are sized by the voltage series.
            for (var i = 0; i < measurementCopy.Length; i++)
            {
                var pem = measurementCopy.AsArray[i];
                var um = _voltagesAvg[i];
                var qem = _reactivePowerCalculator.Calculate(pMax, pem, ucg, um, un);
                // Called for every sample before the match test, so a pair accepted here is
                // recorded even when this sample doesn't match; a later matching sample with that
                // pair then lands in the fallback slots.
                var result = _calculator.GetResult(pem, pMax, uref, um, un);

                var diff = qmerMeasurements[i] - qem.Value;
                // Strict band: with Pmax 250 kW the offset is 25 000, so for Qem 50 000 only Qmer
                // strictly between 25 000 and 75 000 matches.
                var isRalrarel = diff < qem.MaxOffset && diff > -qem.MaxOffset;
                if (isRalrarel)
                {
                    var ralrarelResult = new RalrarelResult
                    {
                        PemValue = pem / 1000,
                        Qem = (qem.Value / 1000).ToString("N2"),
                        QmerDivQem = ((qmerMeasurements[i] - qem.Value) / 1000).ToString("N2"),
                        Uem = _voltagesAvg.AsArray[i].ToString("N2"),
                        Qmer = (qmerMeasurements[i] / 1000).ToString("N2"),
                        Uref = uref.ToString("N2"),
                        IsFit = true
                    };
                    if (result.Success)
                        results.Add(ralrarelResult);
                    else
                    {
                        // Example: fallback PemValues {120, 80, 90, 100, 110, 95} and a new match
                        // at 85 replaces the 80; one at 70 is dropped.
                        var smallest = fakeRalrarelResults.Min(x => x.PemValue);
                        var indexOfFirstSmallest = fakeRalrarelResults.IndexOfFirst(x => x.PemValue == smallest);
                        if (ralrarelResult.PemValue >= smallest)
                            fakeRalrarelResults[indexOfFirstSmallest] = ralrarelResult;
                    }
                }
            }

            // The footer shows whenever the accepted count differs from six.
            report.GetComponentByName("TableFooter").Enabled = results.Count != NumberOfResults;

            // Accepted results first, then the first (6 − count) fallback slots; with 4 accepted,
            // slots 0 and 1 are appended.
            var ralrarelResults = results.Concat(fakeRalrarelResults.SubArray(0, NumberOfResults - results.Count)).ToList();

            // Every matched row sets IsFit, so this stays off only when all six rows carry that
            // flag.
            report.GetComponentByName("TableEmpty").Enabled = ralrarelResults.Count(x => x.IsFit) != NumberOfResults;

            report.Register(nameof(RalrarelResult), ralrarelResults);
        }

        /// <summary>
        /// Measured Qmer per sample as capacitive minus inductive reactive power, after each copy
        /// is rescaled by its prefix ratio: inductive 30 and capacitive 10 give −20. First throws
        /// if either qualifier has no RmsAvg reactive-power measurement. The result is sized by the
        /// voltage series.
        /// </summary>
        private float[] CalculateQMer()
        {
            var reactivePowerMeasurements = _record.PQRecord.PQChannels
                .Where(x => x.QuantityInfo.QuantityType.GetQuantityTypeWithoutQualifierAndSign() == QuantityType.ReactivePower)
                .Select(x => x.PQMeasurements.FirstOrDefault(y => y.IntervalType == IntervalType.RmsAvg)).Where(x => x != null).ToList();

            var q1 = reactivePowerMeasurements.First(x => x.QuantityInfo.Qualifier == Qualifier.Inductive);
            var q3 = reactivePowerMeasurements.First(x => x.QuantityInfo.Qualifier == Qualifier.Capacitive);

            var q1Copy = q1.GetUniqueDeepCopy();
            q1Copy.Rescale(q1Copy.UnitInfo.UnitPrefix.GetRatioFromUnitPrefix());
            var q3Copy = q3.GetUniqueDeepCopy();
            q3Copy.Rescale(q3Copy.UnitInfo.UnitPrefix.GetRatioFromUnitPrefix());

            var result = new float[_voltagesAvg.Length];
            for (var i = 0; i < _voltagesAvg.Length; i++)
            {
                result[i] = -q1Copy.AsArray[i] + q3Copy.AsArray[i];
            }

            return result;
        }
    }
}
