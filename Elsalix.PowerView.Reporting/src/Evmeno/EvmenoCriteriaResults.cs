/*
 * Computes two sets of voltage-quality results for one PQ record under Evmeno report settings. The
 * constructor stores the record and the report criteria, then runs Init. Init first builds a
 * provider from the Evmeno defaults, with the voltage band widened by operating condition, and
 * calculates the main results over full intervals with flag checks. It then builds a second
 * provider of five fixed criteria (frequency, supply-voltage variation and three flicker indices)
 * and calculates the special results over Evmeno-specific intervals.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Evmeno.Intro;
using Elsalix.PowerView.Reporting.Evmeno.Page3;

namespace Elsalix.PowerView.Reporting.Evmeno
{
    public class EvmenoCriteriaResults : ICriteriaResults
    {
        /// <summary>
        /// This and the next two properties are assigned only inside Init, so they hold values once
        /// construction ends.
        /// </summary>
        public IPQAnalysisResults AnalysisResults { get; private set; }
        public IPQAnalysisResults SpecialResults { get; private set; }
        public IPQCriteriaProvider CriteriaProvider { get; private set; }
        public PQDataSingleRecord Record { get; }
        private readonly ReportCriteria _reportCriteria;

        public EvmenoCriteriaResults(PQDataSingleRecord record, ReportCriteria reportCriteria)
        {
            // This must be assigned before Init runs, because both provider builders read the
            // nominal values and operating conditions from it.
            _reportCriteria = reportCriteria;
            Record = record;
            Init();
        }

        private void Init()
        {
            CriteriaProvider = GetCriteriaProvider(Record);

            // The main calculation filters intervals by the default applicable flag codes and the
            // record's target phase type, and gets its ignorable criteria with a null argument.
            var calculator = new VoltageQualityCalculator(new FullIntervalsProvider(Record, CriteriaProvider, new FlagIntervalChecker(new DefaultApplicableFlagCodes()), new TargetPhaseType(Record), true), CriteriaProvider, new IgnorableCriteriaProvider().GetCriteria(null));
            AnalysisResults = calculator.CalculateResults();

            // The special provider depends on the report only through the nominal frequency.
            var specialCriteriaProvider = GetSpecialCriteriaProvider(Record, _reportCriteria.NominalFrequency);
            var specialCalculator = new VoltageQualityCalculator(new EvmenoSpecificIntervalsProvider(Record, specialCriteriaProvider), specialCriteriaProvider, new IgnorableCriteriaProvider().GetCriteria(null));
            SpecialResults = specialCalculator.CalculateResults();
        }

        private IPQCriteriaProvider GetCriteriaProvider(PQDataSingleRecord rec)
        {
            var settings = CriteriaProviderFactory.GetAnalysisSettingsForRecord(rec);
            var provider = new EvmenoDefaultCriteriaProvider();

            // The last argument is true only when the harmonic operating condition is MediaYBaya.
            var list = provider.GetDefault(settings, rec, _reportCriteria.NominalVoltage, _reportCriteria.NominalFrequency, _reportCriteria.OperatingConditionHarm == OperatingConditionHarm.MediaYBaya)
                .List;

            // Urban narrows the chosen voltage band to ±5; Rural and UrbanRural set it to ±7.5;
            // any other condition keeps the defaults unchanged.
            if (_reportCriteria.OperatingCondition == OperatingCondition.Urban)
            {
                // First() throws when the defaults contain no EvmenoFrecuenciaEnergia
                // criterion. Only the one with the lowest percent of intervals is widened, and it
                // is changed in place inside the list that the provider wraps.
                var item = list.Where(x => x.QuantityInfo.QuantityType == QuantityType.Voltage)
                    .OrderBy(x => x.PercentOfIntervalsToConsider)
                    .First();

                item.MaxThreshold = 5;
                item.MinThreshold = -5;
            }
            else if (_reportCriteria.OperatingCondition == OperatingCondition.Rural || _reportCriteria.OperatingCondition == OperatingCondition.UrbanRural)
            {
                // Same selection as the Urban branch; OrderBy is stable, so on equal percentages
                // the earliest criterion in the list is the one changed.
                var item = list.Where(x => x.QuantityInfo.QuantityType == QuantityType.Voltage)
                    .OrderBy(x => x.PercentOfIntervalsToConsider)
                    .First();

                item.MaxThreshold = 7.5;
                item.MinThreshold = -7.5;
            }

            // The returned provider wraps the same list, including any threshold set above.
            return new ListCriteriaProvider(PQStandard.EVMENO, settings, list);
        }

        private IPQCriteriaProvider GetSpecialCriteriaProvider(PQDataSingleRecord rec, float nominalFrequency)
        {
            var settings = CriteriaProviderFactory.GetAnalysisSettingsForRecord(rec);

            // The frequency criterion passes nominalFrequency with bounds -0.6 and 0.6 and 99,
            // over ten-second intervals.
            var pc1 = new PQCriteria(new QuantityInfo(QuantityType.Frequency10sDetailed, PhaseType.Undefined, 0, IntervalType.Interval10Sec),
                new UnitInfo(Unit.Percent), nominalFrequency, -0.6, 0.6, 99);

            // The supply-voltage variation criterion also receives nominalFrequency, with bounds
            // -1 and 1 and 100.
            var pc2 = new PQCriteria(new QuantityInfo(QuantityType.PowerSupplyVoltageVariationVSF, PhaseType.Undefined, 0, IntervalType.Interval10Sec),
                new UnitInfo(Unit.Percent), nominalFrequency, -1, 1, 100);

            // The three flicker (Pst) criteria differ only in the index, 1, 2 and 3, and each one is
            // evaluated over ten-minute intervals.
            var pc3 =
                new PQCriteria(new QuantityInfo(QuantityType.FlickerPST, 0, 1, IntervalType.Interval10Min), UnitInfo.Empty,
                    0, 0, 1, 95);

            var pc4 = new PQCriteria(new QuantityInfo(QuantityType.FlickerPST, 0, 2, IntervalType.Interval10Min), UnitInfo.Empty,
                0, 0, 1, 95);

            var pc5 = new PQCriteria(new QuantityInfo(QuantityType.FlickerPST, 0, 3, IntervalType.Interval10Min), UnitInfo.Empty,
                0, 0, 1, 95);

            var criteria = new[] { pc1, pc2, pc3, pc4, pc5 };

            // Unlike the main path, these criteria go to an EvmenoCriteriaProvider instead of a
            // ListCriteriaProvider.
            return new EvmenoCriteriaProvider(PQStandard.EVMENO, settings, criteria);
        }
    }
}
