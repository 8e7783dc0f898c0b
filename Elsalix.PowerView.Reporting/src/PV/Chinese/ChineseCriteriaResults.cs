/*
 * Runs the GB/T power-quality evaluation for one record when the object is constructed, so every
 * assigned property is ready as soon as the constructor returns. The evaluation first picks
 * criteria, then picks an intervals provider from the record's wiring. It then computes voltage
 * results and appends the current results to the same list.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using System.Collections.Generic;

namespace Elsalix.PowerView.Reporting.PV.Chinese
{
    public class ChineseCriteriaResults : ICriteriaResults
    {
        public IPQAnalysisResults AnalysisResults { get; private set; }
        public IPQAnalysisResults SpecialResults { get; private set; }
        public IPQCriteriaProvider CriteriaProvider { get; private set; }
        public PQDataSingleRecord Record { get; private set; }

        public ChineseCriteriaResults(PQDataSingleRecord record)
        {
            Record = record;
            Init();
        }

        private void Init()
        {
            // This must come first because the intervals provider and both calculators all consume
            // this criteria provider.
            CriteriaProvider = GetCriteriaProvider(Record);

            IIntervalsProvider intervalsProvider;
            // Three-wire and one-wire records use the Chinese three-wire provider. Every other
            // wiring uses the full provider, which filters intervals by the default flag codes.
            if (Record.GetPhaseWiring() == PhaseWiring.ThreeWire || 
                Record.GetPhaseWiring() == PhaseWiring.OneWire)
            {
                intervalsProvider = new Chinese3WFullIntervalsProvider(Record, CriteriaProvider);
            }
            else
            {
                intervalsProvider = new FullIntervalsProvider(Record, CriteriaProvider, new FlagIntervalChecker(new DefaultApplicableFlagCodes()), new TargetPhaseType(Record), true);
            }

            VoltageQualityCalculator vqc = new VoltageQualityCalculator(
                intervalsProvider, CriteriaProvider, new IgnorableCriteriaProvider().GetCriteria());

            // The cast requires Results to be a List<PQCriteriaResult> at runtime. Otherwise
            // AddRange is never reached and an InvalidCastException is thrown.
            AnalysisResults = vqc.CalculateResults();

            ((List<PQCriteriaResult>)AnalysisResults.Results).AddRange(new CurrentQualityCalculator(
                intervalsProvider, CriteriaProvider).CalculateResults().Results);
        }


        IPQCriteriaProvider GetCriteriaProvider(PQDataSingleRecord rec)
        {
            PQVoltageQualityData vqData = rec.PQRecord.PQVoltageQualityData;
            IList<PQCriteria> criteriaList = vqData.CriteriaList;

            var settings = CriteriaProviderFactory.GetAnalysisSettingsForRecord(rec);
            // Stored criteria are kept only when they are non-empty and the record's standard is
            // STANDARD_GB_T_PQ. For example, a record holding ten criteria under another standard
            // still gets the defaults.
            if (criteriaList.Count == 0 || vqData.PQStandard != PQStandard.STANDARD_GB_T_PQ)
                criteriaList = new ChineseDefaultCriteriaProvider().GetDefault(settings, rec).List;

            // The provider is labelled STANDARD_GB_T whether the criteria came from the record or
            // from the defaults.
            return new ListCriteriaProvider(PQStandard.STANDARD_GB_T, settings, criteriaList);
        }

    }
}
