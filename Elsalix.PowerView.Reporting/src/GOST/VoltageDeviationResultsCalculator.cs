/*
 * Builds the Stimulsoft report variables for voltage deviation for phases 1 to 3. For each phase
 * it looks up the positive and negative deviation results and emits their maxima, limits and a
 * combined T2 percentage as named variables. It also feeds both results into the report
 * conclusion. Because the method uses yield return, the lookups and conclusion updates run only as
 * the caller enumerates the variables.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Stimulsoft.Base;
using Elsalix.PowerView.Common;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Elsalix.PowerView.Reporting.GOST
{
    internal class VoltageDeviationResultsCalculator : IVoltageDeviationResultsCalculator
    {

        public IEnumerable<StiVariable> VoltageDeviationResults(IDictionary<QuantityDef, PQCriteriaResult> results, IReportConclusion reportConclusion, PhaseType phaseType)
        {
            for (int ph = 1; ph <= 3; ph++)
            {
                // Lookup keys use PercentIntervals 100 and the given phase type, so only results
                // stored under exactly that key are found. A missing result is tolerated through
                // the ?. accesses and CoalesceValue.
                var voltagePosResult = results.GetOrDefault(new QuantityDef { QuantityType = QuantityType.VoltagePositiveDeviationPerc, PhaseType = phaseType, PhaseNo = ph, PercentIntervals = 100 });
                var voltageNegResult = results.GetOrDefault(new QuantityDef { QuantityType = QuantityType.VoltageNegativeDeviationPerc, PhaseType = phaseType, PhaseNo = ph, PercentIntervals = 100 });

                var voltagePosLimit = voltagePosResult?.PQCriteria;
                var voltageNegLimit = voltageNegResult?.PQCriteria;

                var voltageT2 = GetVoltageTotalT2(voltagePosResult, voltageNegResult);

                yield return new StiVariable(string.Empty, $"T1U{ph}DeltaPosPerc", GostReportGenerator.CoalesceValue(voltagePosResult, r => r.MaxPositiveError));
                // The negative deviation is reported as the negated MaxPositiveError. Its limit is
                // negated the same way, so both appear with a minus sign.
                yield return new StiVariable(string.Empty, $"T1U{ph}DeltaNegPerc", GostReportGenerator.CoalesceValue(voltageNegResult, r => -r.MaxPositiveError));
                yield return new StiVariable(string.Empty, $"T1U{ph}DeltaPosLimit", GostReportGenerator.CoalesceValue(voltagePosLimit, r => r.MaxThreshold));
                yield return new StiVariable(string.Empty, $"T1U{ph}DeltaNegLimit", GostReportGenerator.CoalesceValue(voltageNegLimit, r => -r.MaxThreshold));
                yield return new StiVariable(string.Empty, $"T1U{ph}T2Perc", GostReportGenerator.CoalesceValue(voltageT2, v => v.Value));

                // Both results are merged into the single Voltage conclusion. Each phase adds two
                // updates, six in total.
                reportConclusion.UpdateConclusion(QuantityType.Voltage, voltagePosResult);
                reportConclusion.UpdateConclusion(QuantityType.Voltage, voltageNegResult);
            }
        }

        public void RegisterComponent(IStiReport report)
        {
            // The cast requires a concrete StiReport. Removing DataBandB2 from its parent keeps
            // that band out of the rendered report.
            var component = ((StiReport)report).GetComponentByName("DataBandB2");
            component.Parent.Components.Remove(component);
        }

        private static double? GetVoltageTotalT2(PQCriteriaResult voltagePosResult, PQCriteriaResult voltageNegResult)
        {
            double? voltageT2 = null;

            if (voltagePosResult != null && voltageNegResult != null)
            {
                // Only the positive result's interval count is used as the denominator. For
                // example, 3 and 2 intervals outside limits out of 1000 considered gives T2 = 0.5.
                var totalIntervalsConsidered = voltagePosResult.NumberOfIntervalsConsidered;
                // The double cast makes this floating division, so a zero count yields NaN or
                // Infinity rather than throwing.
                voltageT2 = (voltagePosResult.NumberOfIntervalsOutsideLimits + (double)voltageNegResult.NumberOfIntervalsOutsideLimits) / totalIntervalsConsidered * 100;
            }
            return voltageT2;
        }
    }
}
