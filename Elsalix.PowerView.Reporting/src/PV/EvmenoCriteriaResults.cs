/*
 * Runs two voltage-quality calculations for one Evmeno record as soon as it is constructed. The
 * first applies the default Evmeno criteria to the record's full intervals, with the voltage
 * tolerance bounds overridden by the operating condition. The second applies a small hand-built
 * criteria set to the extra series from EvmenoSpecificIntervalsProvider. The results and the main
 * criteria provider are exposed with private setters, so different report criteria need a new
 * instance.
 */
using System.Linq;
using Elsalix.PowerView.Reporting.Evmeno.Intro;
using Elsalix.PowerView.Reporting.Evmeno.Page3;
using Elsalix.PowerView.Reporting.Evmeno.Page7;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.PV
{
    public class EvmenoCriteriaResults : ICriteriaResults
    {
        private readonly ReportCriteria _reportCriteria;

        public IPQAnalysisResults AnalysisResults { get; private set; }
        public IPQAnalysisResults SpecialResults { get; private set; }
        public IPQCriteriaProvider CriteriaProvider { get; private set; }
        public PQDataSingleRecord Record { get; private set; }

        public EvmenoCriteriaResults(PQDataSingleRecord record, ReportCriteria reportCriteria)
        {
            _reportCriteria = reportCriteria;
            Record = record;
            Init();
        }

        /// <summary>
        /// CriteriaProvider must be assigned before the first calculator is built, because both the
        /// FullIntervalsProvider and the calculator take it. The special calculation builds its own
        /// provider and does not use the first result.
        /// </summary>
        private void Init()
        {
            CriteriaProvider = GetCriteriaProvider(Record);
            VoltageQualityCalculator calculator = new VoltageQualityCalculator(
                new FullIntervalsProvider(
                        Record,
                        CriteriaProvider,
                        new DefaultFlagIntervalChecker()),
                CriteriaProvider);

            AnalysisResults = calculator.CalculateResults();

            IPQCriteriaProvider specialCriteriaProvider = GetSpecialCriteriaProvider(Record, _reportCriteria.NominalFrequency);
            VoltageQualityCalculator special = new VoltageQualityCalculator(new EvmenoSpecificIntervalsProvider(Record, specialCriteriaProvider), specialCriteriaProvider);
            SpecialResults = special.CalculateResults();
        }

        /// <summary>
        /// Settings come from the record. The default list is built from the report's nominal
        /// voltage and frequency, and the harmonic flag is true only for
        /// OperatingConditionHarm.MediaYBaya.
        /// </summary>
        private IPQCriteriaProvider GetCriteriaProvider(PQDataSingleRecord rec)
        {
            AnalysisSettings analysisSettings = CriteriaProviderFactory.GetAnalysisSettingsForRecord(rec);

            var criteriaList = new EvmenoDefaultCriteriaProvider().GetDefault(analysisSettings, rec, _reportCriteria.NominalVoltage,
                _reportCriteria.NominalFrequency, _reportCriteria.OperatingConditionHarm == OperatingConditionHarm.MediaYBaya).List;

            // Only the VoltageTolerance criterion with the smallest PercentOfIntervalsToConsider
            // is changed, and it is changed in place inside criteriaList. First throws
            // InvalidOperationException if there is none. Urban sets the bounds to -5 and 5, Rural
            // and UrbanRural set them to -7.5 and 7.5, and any other condition keeps the defaults.
            if (_reportCriteria.OperatingCondition == OperatingCondition.Urban)
            {
                //Excepcion UT
                PQCriteria voltageDipUT = (from item in criteriaList
                                           where item.QuantityInfo.QuantityType == QuantityType.VoltageTolerance
                                           orderby item.PercentOfIntervalsToConsider
                                           select item).First();

                voltageDipUT.MaxThreshold = 5;
                voltageDipUT.MinThreshold = -5;
            }
            else if(_reportCriteria.OperatingCondition == OperatingCondition.Rural || _reportCriteria.OperatingCondition == OperatingCondition.UrbanRural)
            {
                //Excepcion RT
                PQCriteria voltageDipRT = (from item in criteriaList
                                           where item.QuantityInfo.QuantityType == QuantityType.VoltageTolerance
                                           orderby item.PercentOfIntervalsToConsider
                                           select item).First();

                voltageDipRT.MaxThreshold = 7.5;
                voltageDipRT.MinThreshold = -7.5;
            }

            // The adjusted list is wrapped in a ListCriteriaProvider tagged EVMENO, together with
            // the record's analysis settings.
            return new ListCriteriaProvider(PQStandard.EVMENO, analysisSettings, criteriaList);
        }

        /// <summary>
        /// Settings are read from the record as in GetCriteriaProvider. The criteria themselves are
        /// fixed except for the nominal frequency.
        /// </summary>
        private IPQCriteriaProvider GetSpecialCriteriaProvider(PQDataSingleRecord rec, float nominalFrequency)
        {
            AnalysisSettings analysisSettings = CriteriaProviderFactory.GetAnalysisSettingsForRecord(rec);
            // Both frequency criteria use the given nominal frequency in Hz. The Freq10Sec one is
            // built with -0.6, 0.6 and 99.0, and the Freq20Seconds_50Hz one with -1, 1 and 100.
            PQCriteria vsf1ACriteria = new PQCriteria(
                            new QuantityInfo(QuantityType.Freq10Sec, PhaseType.Neutral, 0, IntervalType.Interval_10_sec),
                            new UnitInfo(Unit.Hz),
                            nominalFrequency, -0.6, 0.6, 99.0);

            PQCriteria vsf20sCriteria = new PQCriteria(
                            new QuantityInfo(QuantityType.Freq20Seconds_50Hz, PhaseType.Neutral, 0, IntervalType.Interval_10_sec),
                            new UnitInfo(Unit.Hz),
                            nominalFrequency, -1, 1, 100);

            // These three FlickerPst criteria differ only in harmonic number (1, 2, 3);
            // EvmenoCriteriaProvider matches on quantity type alone, so they all match the
            // same measurements.
            PQCriteria emergencyEvent = new PQCriteria(
                            new QuantityInfo(QuantityType.FlickerPst, PhaseType.Neutral, 1, IntervalType.Interval_10_msec),
                            UnitInfo.Empty,
                            0,
                            0,
                            1.0,
                            95.0);

            // Built with the same empty unit and the same values 0, 0, 1.0 and 95.0 as
            // emergencyEvent.
            PQCriteria flagsEvent = new PQCriteria(
                            new QuantityInfo(QuantityType.FlickerPst, PhaseType.Neutral, 2, IntervalType.Interval_10_msec),
                            UnitInfo.Empty,
                            0,
                            0,
                            1.0,
                            95.0);
            
            PQCriteria periodic = new PQCriteria(
                            new QuantityInfo(QuantityType.FlickerPst, PhaseType.Neutral, 3, IntervalType.Interval_10_msec),
                            UnitInfo.Empty,
                            0,
                            0,
                            1.0,
                            95.0);
            
            // The array becomes the provider's IList, so its items can be replaced, but Add or
            // Remove on List would throw NotSupportedException.
            var criteria = new EvmenoCriteriaProvider( 
                                                PQStandard.EVMENO,
                                                analysisSettings,
                                                new []{ vsf1ACriteria, vsf20sCriteria, emergencyEvent, flagsEvent, periodic});
            return criteria;
        }   

    }
}
