/*
 * Builds report variables for tariff-based voltage deviation. For each phase from 1 to 3, it picks
 * the tariff results of the VoltagePosMaxT1 and VoltageNegMinT1 quantities that match the
 * requested phase type. It splits them into LowTariff and HighTariff criteria and yields ten
 * StiVariables per phase. The format helpers and GetVoltageTotalT2 turn those result sets into
 * values, and each phase's result sets are also passed to the report conclusion as
 * QuantityType.Voltage. RegisterComponent separately removes one band from the report layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Presentation;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Elsalix.PowerView.Reporting.GOST
{
    internal class VoltageDeviationTariffResultsCalculator : IVoltageDeviationResultsCalculator
    {
        /// <summary>
        /// This is an iterator, so nothing runs until the caller enumerates it. Each phase's
        /// conclusion updates happen only after that phase's ten variables have been pulled, so
        /// stopping enumeration early leaves later phases out of the conclusion.
        /// </summary>
        public IEnumerable<StiVariable> VoltageDeviationResults(IDictionary<QuantityDef, PQCriteriaResult> results, IReportConclusion reportConclusion, PhaseType phaseType)
        {
            for (int ph = 1; ph <= 3; ph++)
            {
                #region По норме напряжения с тарифами
                IEnumerable<PQCriteriaResult> voltagePosMaxResults_t1;
                IEnumerable<PQCriteriaResult> voltageNegMinResults_t1;

                var voltagePosMaxResults_t1Info = results
                    .Where(x => x.Value.QuantityInfo.QuantityType == QuantityType.VoltagePosMaxT1 && x.Value.QuantityInfo.PhaseType == phaseType && x.Value.QuantityInfo.PhaseNumber == ph && x.Value.PQCriteria.IsTariff)
                    .ToList();

                // An empty match is replaced by one default QuantityDef/PQCriteriaResult pair.
                // This keeps the downstream Select non-empty and means the conclusion update still
                // receives an entry for that phase.
                if (EnumerableHelper.IsEmpty(voltagePosMaxResults_t1Info))
                {
                    voltagePosMaxResults_t1Info = new List<KeyValuePair<QuantityDef, PQCriteriaResult>>() { new KeyValuePair<QuantityDef, PQCriteriaResult>(new QuantityDef(), new PQCriteriaResult()) };
                }
                // Select is lazy over the materialised list, so the Where filters below re-run on
                // each use.
                voltagePosMaxResults_t1 = voltagePosMaxResults_t1Info
                    .Select(x => x.Value);

                var voltageNegMinResults_t1Info = results
                    .Where(x => x.Value.QuantityInfo.QuantityType == QuantityType.VoltageNegMinT1 && x.Value.QuantityInfo.PhaseType == phaseType && x.Value.QuantityInfo.PhaseNumber == ph && x.Value.PQCriteria.IsTariff)
                    .ToList();

                if (EnumerableHelper.IsEmpty(voltageNegMinResults_t1Info))
                {
                    voltageNegMinResults_t1Info = new List<KeyValuePair<QuantityDef, PQCriteriaResult>>() { new KeyValuePair<QuantityDef, PQCriteriaResult>(new QuantityDef(), new PQCriteriaResult()) };
                }
                voltageNegMinResults_t1 = voltageNegMinResults_t1Info
                    .Select(x => x.Value);

                // These are the enum member names, "LowTariff" and "HighTariff", compared against
                // PQCriteria.Identifier. The T1Min* variables use LowTariff results and the T1Max*
                // variables use HighTariff results.
                const string minIdentifier = nameof(PQCriteriaTariffEnum.LowTariff);
                const string maxIdentifier = nameof(PQCriteriaTariffEnum.HighTariff);

                var voltagePosResults_t1Min = voltagePosMaxResults_t1.Where(x => x.PQCriteria.Identifier == minIdentifier);
                var voltagePosResults_t1Max = voltagePosMaxResults_t1.Where(x => x.PQCriteria.Identifier == maxIdentifier);
                var voltageNegResults_t1Min = voltageNegMinResults_t1.Where(x => x.PQCriteria.Identifier == minIdentifier);
                var voltageNegResults_t1Max = voltageNegMinResults_t1.Where(x => x.PQCriteria.Identifier == maxIdentifier);

                // If no criterion has the identifier, a fresh PQCriteriaResult stands in so the
                // limit lambdas below get a non-null argument.
                var voltageMaxResults_t1Min = voltagePosResults_t1Min.FirstOrDefault() ?? new PQCriteriaResult();
                var voltageMaxResults_t1Max = voltagePosResults_t1Max.FirstOrDefault() ?? new PQCriteriaResult();
                var voltageMinResults_t1Min = voltageNegResults_t1Min.FirstOrDefault() ?? new PQCriteriaResult();
                var voltageMinResults_t1Max = voltageNegResults_t1Max.FirstOrDefault() ?? new PQCriteriaResult();

                yield return new StiVariable("", $"T1MinU{ph}DeltaPosPerc", FormatMaxPositiveError(voltagePosResults_t1Min));
                yield return new StiVariable("", $"T1MinU{ph}DeltaNegPerc", FormatNegatedMaxPositiveError(voltageNegResults_t1Min));
                yield return new StiVariable("", $"T1MinU{ph}DeltaPosLimit", GostReportGenerator.CoalesceValue(voltageMaxResults_t1Min, r => r.PQCriteria.MaxThreshold));
                // The negative limit is the negative-side criterion's MaxThreshold with its sign
                // flipped, so a threshold of 10 is reported as -10.
                yield return new StiVariable("", $"T1MinU{ph}DeltaNegLimit", GostReportGenerator.CoalesceValue(voltageMinResults_t1Min, r => -r.PQCriteria.MaxThreshold));
                var voltageTotalT2V_t1Min = GetVoltageTotalT2(voltagePosResults_t1Min, voltageNegResults_t1Min);
                yield return new StiVariable("", $"T1MinU{ph}T2Perc", GostReportGenerator.CoalesceValue(voltageTotalT2V_t1Min, v => v));

                yield return new StiVariable("", $"T1MaxU{ph}DeltaPosPerc", FormatMaxPositiveError(voltagePosResults_t1Max));
                yield return new StiVariable("", $"T1MaxU{ph}DeltaNegPerc", FormatNegatedMaxPositiveError(voltageNegResults_t1Max));
                yield return new StiVariable("", $"T1MaxU{ph}DeltaPosLimit", GostReportGenerator.CoalesceValue(voltageMaxResults_t1Max, r => r.PQCriteria.MaxThreshold));
                yield return new StiVariable("", $"T1MaxU{ph}DeltaNegLimit", GostReportGenerator.CoalesceValue(voltageMinResults_t1Max, r => -r.PQCriteria.MaxThreshold));
                var voltageTotalT2V_t1Max = GetVoltageTotalT2(voltagePosResults_t1Max, voltageNegResults_t1Max);
                yield return new StiVariable("", $"T1MaxU{ph}T2Perc", GostReportGenerator.CoalesceValue(voltageTotalT2V_t1Max, v => v));

                // Both full result lists, including any placeholder entry, are passed regardless
                // of tariff identifier.
                reportConclusion.UpdateConclusion(QuantityType.Voltage, voltagePosMaxResults_t1Info.Select(x => x.Value));
                reportConclusion.UpdateConclusion(QuantityType.Voltage, voltageNegMinResults_t1Info.Select(x => x.Value));
                #endregion
            }
        }

        /// <summary>
        /// Returns the share of considered intervals that fall outside limits on either side, as a
        /// percentage. Both outside counts are added, but only the positive side's considered count
        /// is used as the denominator. For example, 3 positive and 2 negative outside intervals
        /// over 100 considered give (3 + 2) / 100 * 100 = 5.0.
        /// </summary>
        private static double GetVoltageTotalT2(IEnumerable<PQCriteriaResult> voltagePosResult, IEnumerable<PQCriteriaResult> voltageNegResult)
        {
            double voltageTotalT2V = Double.NaN;
            var numberIntervalsOutsideLimitPos = voltagePosResult.Sum(x => x.NumberOfIntervalsOutsideLimits);
            var numberIntervalsOutsideLimitNeg = voltageNegResult.Sum(x => x.NumberOfIntervalsOutsideLimits);
            var numberIntervalsConsidered = voltagePosResult.Sum(x => x.NumberOfIntervalsConsidered);
            // A zero denominator, including the case where the positive set is empty, yields NaN
            // instead of dividing.
            if (numberIntervalsConsidered == 0)
            {
                return voltageTotalT2V;
            }
            if (voltagePosResult != null && voltageNegResult != null)
            {
                // The double cast makes the sum and the division floating-point.
                voltageTotalT2V = (numberIntervalsOutsideLimitPos + (double)numberIntervalsOutsideLimitNeg) / numberIntervalsConsidered * 100.0;
            }
            return voltageTotalT2V;
        }

        /// <summary>
        /// Looks up the component named "DataBandB1" in the report and detaches it from its
        /// parent's component collection.
        /// </summary>
        public void RegisterComponent(IStiReport report)
        {
            var component = ((StiReport)report).GetComponentByName("DataBandB1");
            component.Parent.Components.Remove(component);
        }

        internal static string FormatMaxPositiveError(IEnumerable<PQCriteriaResult> pqCriteriaResults)
        {
            // An empty set gets the localized "ReportValueNotAvailable" text instead of a number.
            if (!pqCriteriaResults.Any())
            {
                return Localization.GetString("ReportValueNotAvailable");
            }
            // Takes the largest MaxPositiveError in the set and passes that maximum to
            // CoalesceValue.
            return GostReportGenerator.CoalesceValue(pqCriteriaResults, r => r.Max(x => x.MaxPositiveError));
        }

        internal static string FormatNegatedMaxPositiveError(IEnumerable<PQCriteriaResult> pqCriteriaResults)
        {
            if (!pqCriteriaResults.Any())
            {
                return Localization.GetString("ReportValueNotAvailable");
            }
            // This negates the maximum of MaxPositiveError, not the minimum, so a largest value of
            // 4.2 is reported as -4.2.
            return GostReportGenerator.CoalesceValue(pqCriteriaResults, r => -r.Max(x => x.MaxPositiveError));
        }
    }
}
