/*
 * Reduces per-phase measurements of one quantity and order to a three-phase min/max row. Each
 * phase gets the maximum and minimum of its non-NaN samples, an RMS value as its mean, and
 * MaxPositiveError from stored analysis results as its probability. Phase A decides everything:
 * when it is missing or holds only NaN samples, a blank row comes back. Phases B and C are filled
 * only on wiring other than OneWire and only when both are present. GBValue takes the MaxThreshold
 * of the phase A criterion.
 */
namespace Elsalix.PowerView.Reporting.PV.Chinese.Page1
{
    using Interface;
    using Elsalix.PowerView.PQ;
    using Elsalix.PowerView.Reporting.PV.Chinese.DataRow;
    using Elsalix.PowerView.V3.Common.Extensions;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal class RowType1Builder : IThreePhaseMinMaxRowBuilder
    {
        private readonly PhaseWiring _phase;

        /// <summary>
        /// Holds the criteria results searched by GetCriteriaResult; a phase with no matching
        /// result gets NaN as its probability.
        /// </summary>
        private readonly IPQAnalysisResults _results;

        public RowType1Builder(
            PhaseWiring phase,
            IPQAnalysisResults results)
        {
            _phase = phase;
            _results = results;
        }

        public ThreePhaseMinMaxRow Build(
            IEnumerable<PQMeasurement> measurments)
        {
            if (measurments == null)
                return new ThreePhaseMinMaxRow();

            // Null and empty input both yield a default row, so callers can pass an empty filter
            // result without checking it.
            if (measurments.Count() == 0)
                return new ThreePhaseMinMaxRow();

            // SingleOrDefault throws when two measurements claim phase 1, so each phase may appear
            // at most once in the input.
            var measurementsA = measurments
                .SingleOrDefault(y => y.QuantityInfo.PhaseNumber == 1);

            if (measurementsA == null)
                return new ThreePhaseMinMaxRow();

            // Rejecting an all-NaN phase A guarantees that the Max and Min below see at least one
            // value; on an empty float sequence they would throw.
            if (!measurementsA.AsArray.Where(x => !Single.IsNaN(x)).Any())
                return new ThreePhaseMinMaxRow();

            // Phases B and C are null when absent, as on single-phase wiring; their columns then
            // stay blank.
            var measurementsB = measurments
                .SingleOrDefault(y => y.QuantityInfo.PhaseNumber == 2);

            var measurementsC = measurments
                .SingleOrDefault(y => y.QuantityInfo.PhaseNumber == 3);

            var harmonicNumber = measurementsA
                .QuantityInfo
                .HarmonicNumber;

            var info = measurementsA.QuantityInfo;

            var result = new ThreePhaseMinMaxRow();

            result.Parameter = measurementsA
                .QuantityInfo
                .HarmonicNumber
                .ToString(System.Globalization.CultureInfo.InvariantCulture);

            result.HarmonicNumber = harmonicNumber;

            result.MaximumA = measurementsA.AsArray.Where(x => !Single.IsNaN(x)).Max();
            result.MinimumA = measurementsA.AsArray.Where(x => !Single.IsNaN(x)).Min();
            result.MeanA = (Single)measurementsA.AsArray.RootMeanSquare();

            var criteriaResult1A = GetCriteriaResult(harmonicNumber, 1, info);

            result.ProbabilityA = criteriaResult1A != null ? (Single)criteriaResult1A.MaxPositiveError : Single.NaN;

            if (_phase != PhaseWiring.OneWire && measurementsB != null && measurementsC != null)
            {
                // Phase A's harmonic number and quantity info drive the lookups for B and C too,
                // so all three phases are matched against the same order.
                var criteriaResult2A = GetCriteriaResult(harmonicNumber, 2, info);

                // Unlike phase A, phases B and C are not pre-checked, so DefaultIfEmpty(NaN) turns
                // an all-NaN phase into NaN instead of letting Max throw.
                result.MaximumB = measurementsB.AsArray.Where(x => !Single.IsNaN(x)).DefaultIfEmpty(Single.NaN).Max();
                result.MinimumB = measurementsB.AsArray.Where(x => !Single.IsNaN(x)).DefaultIfEmpty(Single.NaN).Min();
                result.MeanB = (Single)measurementsB.AsArray.RootMeanSquare();

                result.ProbabilityB = criteriaResult2A != null ? (Single)criteriaResult2A.MaxPositiveError : Single.NaN;

                var criteriaResult3A = GetCriteriaResult(harmonicNumber, 3, info);

                result.MaximumC = measurementsC.AsArray.Where(x => !Single.IsNaN(x)).DefaultIfEmpty(Single.NaN).Max();
                result.MinimumC = measurementsC.AsArray.Where(x => !Single.IsNaN(x)).DefaultIfEmpty(Single.NaN).Min();
                result.MeanC = (Single)measurementsC.AsArray.RootMeanSquare();

                result.ProbabilityC = criteriaResult3A != null ? (Single)criteriaResult3A.MaxPositiveError : Single.NaN;
            }

            // The NaN test stands in for a found phase A result; GBValue is also skipped when a
            // found result's MaxPositiveError is itself NaN.
            if (!Single.IsNaN(result.ProbabilityA))
            {
                result.GBValue = (Single)criteriaResult1A.PQCriteria.MaxThreshold;
            }

            return result;
        }

        /// <summary>
        /// Finds the first analysis result with matching quantity type and phase. The harmonic
        /// number is compared for harmonic quantities and for voltage channels that carry a harmonic
        /// number; for others, such as frequency, any order matches.
        /// </summary>
        private PQCriteriaResult GetCriteriaResult(
            Int32 harmonicNumber,
            Int32 phaseNumber,
            QuantityInfo info)
        {
            Predicate<QuantityInfo> harmonicCondition = x => x.HarmonicNumber == harmonicNumber;

            if (!info.IsHarmonic && info.HarmonicNumber == 0)
                harmonicCondition = x => true;

            // FirstOrDefault takes the earliest match in Results order and returns null when none
            // fits, which Build maps to NaN.
            var result = _results
                .Results
                .FirstOrDefault(x =>
                    x.QuantityInfo.QuantityType == info.QuantityType &&
                    harmonicCondition(x.QuantityInfo) &&
                    x.QuantityInfo.PhaseNumber == phaseNumber);

            return result;
        }
    }
}
