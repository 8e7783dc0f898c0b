/*
 * Turns each criterion of a sequence into one formatted legend variable on the report. The chart
 * legend can then show the limits and the interval share without looking anything up.
 */
using System.Collections.Generic;
using System.Globalization;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.CodigoDeRed.Resources;
using Elsalix.PowerView.Reporting.Common;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Pages
{
    /// <summary>
    /// The legend under a chart: one variable "{quantity}ImageCriteria{n}" per criterion of the
    /// quantity (n counts from 1), holding the criterion's label, its limits and its share of intervals.
    /// </summary>
    internal class ImageCriteria
    {
        private readonly StiReport _report;

        public ImageCriteria(StiReport report)
        {
            _report = report;
        }

        public void Register(IEnumerable<PQCriteria> criteria)
        {
            // Numbering restarts on each call and follows the order of the sequence, so the first
            // criterion gets suffix 1 and the third gets suffix 3. The invariant culture keeps the
            // digits of the variable name the same in every locale.
            int number = 0;
            foreach (var criterion in criteria)
            {
                number++;
                string name = criterion.QuantityInfo.QuantityType + "ImageCriteria" + number.ToString(CultureInfo.InvariantCulture);
                // When there is no localized text under the variable's own name, the criterion's
                // Identifier is used as the label.
                string label = CODIGO_DE_REDResources.ResourceManager.GetString(name, Localization.CurrentCulture) ?? criterion.Identifier;
                // Each limit is the reference value shifted by a threshold: a reference of 230
                // with thresholds -23 and 23 gives "207 - 253".
                string min = Localization.GetValueWithUnit(criterion.ReferenceValue + criterion.GetMinThreshold(), criterion.UnitInfo);
                string max = Localization.GetValueWithUnit(criterion.ReferenceValue + criterion.GetMaxThreshold(), criterion.UnitInfo);
                string share = Localization.GetValueWithUnit(criterion.PercentOfIntervalsToConsider, Unit.Percent);
                _report.Register(new StiVariable("", name, $"{label}: {min} - {max}, {share}"));
            }
        }
    }
}
