/*
 * Builds first-page report rows from one PQ record and its analysis results. The constructor
 * caches the phase wiring and a QuantityInfo predicate from ConditionSelector, and both stay fixed
 * for the generator's lifetime. Generate gathers 10-minute fundamental-voltage measurements and
 * criteria results per phase and passes them to ThreePhaseMinMaxRowBuilder. The private helpers
 * narrow the record's channels by quantity type and an inclusive harmonic range, filter them with
 * the predicate, and pick one measurement of the requested interval type. The results are filtered
 * by type and range only.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.PV.Chinese.DataRow;
using Elsalix.PowerView.Reporting.PV.Chinese.Interface;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.Reporting.PV.Chinese.Page1
{
    public class Page1RowGenerator2:IPageRowGenerator
    {
        /// <summary>
        /// Pq data single record
        /// </summary>
        private readonly PQDataSingleRecord _record;

        /// <summary>
        /// Results from PQ evaluator
        /// </summary>
        private readonly IPQAnalysisResults _results;

        /// <summary>
        /// Function that is going to be used to determine what will be take from the data set
        /// </summary>
        private readonly Predicate<QuantityInfo> _selector;

        /// <summary>
        /// Phase wiring, can be 3 phase, 1 phase
        /// </summary>
        private readonly PhaseWiring _phaseWiring;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="record">PQ data record</param>
        /// <param name="results">PQ results record</param>
        public Page1RowGenerator2(PQDataSingleRecord record, IPQAnalysisResults results)
        {
            //save out params
            _record = record;
            _results = results;

            //get phase wiring
            _phaseWiring = record.PQRecordProperties.ActualSettingsUsed.PhaseWiring;

            //build selector function
            _selector = new ConditionSelector(_phaseWiring, record.PQRecordProperties.ActualInstrumentUsed).Select();
        }

        /// <summary>
        /// Generate all rows for the first page of thw report, it is based on all the measurements that it can find..
        /// </summary>
        /// <returns></returns>
        public IEnumerable<object> Generate()
        {
            // The list holds ThreePhaseMinMaxRow, but the method returns it as
            // IEnumerable<object>, which IEnumerable covariance allows.
            var output = new List<ThreePhaseMinMaxRow>();

            // Harmonic number 1 goes through the single-number overload, which uses the range 1 to
            // 1.
            var measurements = GetMeasurements(QuantityType.FundementalVoltageU1, 1, IntervalType.Interval10Min);
            var rowResults = GetRowResults(QuantityType.FundementalVoltageU1, 1);

            // FirstOrDefault gives null for a phase with no matching measurement. The builder
            // reads phases B and C only when the wiring is not OneWire.
            var phaseA = measurements.FirstOrDefault(x => x.QuantityInfo.PhaseNumber == 1);
            var phaseB = measurements.FirstOrDefault(x => x.QuantityInfo.PhaseNumber == 2);
            var phaseC = measurements.FirstOrDefault(x => x.QuantityInfo.PhaseNumber == 3);

            // A missing result is null. For each phase it reads, the builder then writes NaN as
            // that phase's probability.
            var resultA = rowResults.FirstOrDefault(x => x.QuantityInfo.PhaseNumber == 1);
            var resultB = rowResults.FirstOrDefault(x => x.QuantityInfo.PhaseNumber == 2);
            var resultC = rowResults.FirstOrDefault(x => x.QuantityInfo.PhaseNumber == 3);

            // The row label takes its unit from phase A's measurement only.
            var builder = new ThreePhaseMinMaxRowBuilder(phaseA, phaseB, phaseC, _phaseWiring, resultA, resultB, resultC, string.Format("Fund. U ({0})", Localization.GetUnit(phaseA)));

            output.Add(builder.Build());

            const int harmonicNumberFrom = 2;
            const int harmonicNumberTo = 25;

            GetMeasurements(QuantityType.FundementalVoltageU1, harmonicNumberFrom, harmonicNumberTo, IntervalType.Avg3s);
            GetRowResults(QuantityType.FundementalVoltageU1, harmonicNumberFrom, harmonicNumberTo);

            return output;
        }

        /// <summary>
        /// A single harmonic number is passed as both bounds of the range overload.
        /// </summary>
        private IEnumerable<PQMeasurement> GetMeasurements(QuantityType type, int harmonicNumber, IntervalType intervalType)
        {
            return GetMeasurements(type, harmonicNumber, harmonicNumber, intervalType);
        }

        /// <summary>
        /// The filters run in this order: quantity type, inclusive harmonic range, the
        /// wiring/instrument predicate, then a single measurement per channel for the given
        /// interval type.
        /// </summary>
        private IEnumerable<PQMeasurement> GetMeasurements(QuantityType type, int harmonicNumberFrom, int harmonicNumberTo, IntervalType intervalType)
        {
            return _record.PQRecord.PQChannels
                .WhereQuantityType(x => x == type)
                .WhereHarmonicNumberBetween(harmonicNumberFrom, harmonicNumberTo)
                .Where(x => _selector(x.QuantityInfo))
                .SelectSingleMeasurementOfType(intervalType);
        }


        /// <summary>
        /// A single harmonic number is passed as both bounds of the range overload.
        /// </summary>
        private IEnumerable<PQCriteriaResult> GetRowResults(QuantityType type, int harmonicNumber)
        {
            return GetRowResults(type, harmonicNumber, harmonicNumber);
        }

        /// <summary>
        /// Both bounds are inclusive, e.g. 2 to 25 keeps 2 and 25. Unlike GetMeasurements, the
        /// wiring predicate is not applied here, so results are kept for every phase present in the
        /// analysis.
        /// </summary>
        private IEnumerable<PQCriteriaResult> GetRowResults(QuantityType type, int harmonicNumberFrom, int harmonicNumberTo)
        {
            return _results
                .Results
                .Where(x => x.QuantityInfo.QuantityType == type)
                .Where(x => harmonicNumberFrom <= x.QuantityInfo.HarmonicNumber && x.QuantityInfo.HarmonicNumber <= harmonicNumberTo);
        }
    }
}
