/*
 * Renders a numeric range as localized text in the form "from – to unit". Each bound gets group
 * separators and exactly two decimals.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Interfaces;

namespace Elsalix.PowerView.Reporting.Common
{
    public class MeasurementRangeRenderer : IMeasurementRangeRenderer
    {
        public string RenderValueRange(Range<double> range, UnitInfo unitInfo)
        {
            return @"{0} – {1} {2}".FormatWith(DoubleToString(range.From), DoubleToString(range.To), Localization.GetUnit(unitInfo));
        }

        public string DoubleToString(double value)
        {
            // The format rounds to two places, so 1234.567 becomes 1,234.57 where the culture
            // groups with commas.
            return Localization.Format("{0:#,##0.00}", value);
        }
    }
}
