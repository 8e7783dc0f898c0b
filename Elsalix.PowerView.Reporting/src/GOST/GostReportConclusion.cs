/*
 * Keeps a pass/fail verdict for each tracked GOST quantity and turns the verdicts into report
 * conclusion lines. InitConclusion must run first: it fills the ordered table with eight
 * quantities marked NotMeasured, and uses the GOST flicker types when the family is GOST. The
 * UpdateConclusion overloads fold criteria results into the table. GetConclusionRows emits one
 * bulleted, localized line per quantity that received at least one result, in the table's
 * insertion order.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.GOST
{
    public class GostReportConclusion : IReportConclusion
    {
        private enum ResultType
        {
            NotMeasured,
            Passed,
            Failed
        }

        /// <summary>
        /// Null until InitConclusion runs; only the keys added there are ever tracked.
        /// </summary>
        private IOrderedDictionary<QuantityType, ResultType> _passed;


        public IEnumerable<ConclusionRow> GetConclusionRows()
        {
            // Quantities that never received a result are left out. The query is lazy, so it
            // reflects the table as it stands when enumerated.
            return _passed
                .Where(kvp => kvp.Value != ResultType.NotMeasured)
                .Select(FormatConclusion)
                .Select(result => new ConclusionRow
                {
                    Result = result
                });
        }

        private string FormatConclusion(KeyValuePair<QuantityType, ResultType> kvp)
        {
            string satisfying = kvp.Value == ResultType.Passed ? "Corresponds" : "DoesNotCorrespond";
            QuantityType qType = kvp.Key;
            // The GOST flicker types are mapped back to the general ones, so both families share
            // one localization key of the form "GostConclusion" plus the type name.
            if (kvp.Key == QuantityType.GOST_FlickerValues_Plt)
            {
                qType = QuantityType.FlickerValues_Plt;
            }
            if (kvp.Key == QuantityType.GOST_ShortTermFlickerValues_Pst)
            {
                qType = QuantityType.ShortTermFlickerValues_Pst;
            }

            var qtAndStatus = Localization.GetString("GostConclusion" + qType) + " " + HtmlHelper.TextBold(Localization.GetString(satisfying));
            return "● " + qtAndStatus + ";";
        }

        public void InitConclusion(Family family)
        {
            QuantityType plt = QuantityType.FlickerValues_Plt;
            QuantityType pst = QuantityType.ShortTermFlickerValues_Pst;
            if (family == Family.GOST)
            {
                plt = QuantityType.GOST_FlickerValues_Plt;
                pst = QuantityType.GOST_ShortTermFlickerValues_Pst;
            }
            _passed = new OrderedDictionary<QuantityType, ResultType>
            {
                {QuantityType.Voltage, ResultType.NotMeasured},
                {QuantityType.VoltageHarmonicValues_Uh, ResultType.NotMeasured},
                {plt, ResultType.NotMeasured},
                {pst, ResultType.NotMeasured},
                {QuantityType.ToleranceOfFundamentalComponentGivenValues_U95, ResultType.NotMeasured},
                {QuantityType.VoltageUnbalance_UnbalValues_ku, ResultType.NotMeasured},
                {QuantityType.VoltageUV_p_f_Values_Dupdown, ResultType.NotMeasured},
                {QuantityType.VoltageAverageValues_Uav_Udc, ResultType.NotMeasured}
            };
        }

        public void UpdateConclusion(QuantityType quantityType, PQCriteriaResult result)
        {
            // A null result is ignored and leaves the verdict unchanged.
            if (result == null)
                return;
            UpdateConclusion(quantityType, result.Passed);
        }

        public void UpdateConclusion(QuantityType quantityType, IEnumerable<PQCriteriaResult> result)
        {
            // Results are applied in order; an empty sequence leaves the quantity NotMeasured.
            result.ForEach(x => UpdateConclusion(quantityType, x.Passed));
        }

        private void UpdateConclusion(QuantityType quantityType, bool passed)
        {
            // Quantities not added by InitConclusion are silently ignored.
            if (!_passed.TryGetValue(quantityType, out var result))
                return;
            // Once Failed, a quantity stays Failed. For example, the results passed, failed,
            // passed end as Failed, while passed, passed end as Passed.
            if (result != ResultType.Failed)
            {
                _passed[quantityType] = passed ? ResultType.Passed : ResultType.Failed;
            }
        }
    }
}
