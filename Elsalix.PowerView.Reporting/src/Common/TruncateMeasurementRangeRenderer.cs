/*
 * Renders a range in the same "from – to unit" form as MeasurementRangeRenderer, but cuts values
 * to two decimals instead of rounding them.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Math = System.Math;

namespace Elsalix.PowerView.Reporting.Common
{
    public class TruncateMeasurementRangeRenderer : IMeasurementRangeRenderer
    {
        public string RenderValueRange(Range<double> range, UnitInfo unitInfo)
        {
            return @"{0} – {1} {2}".FormatWith(DoubleToString(range.From), DoubleToString(range.To), Localization.GetUnit(unitInfo));
        }

        public string DoubleToString(double value)
        {
            // Truncation goes toward zero: 1.239 gives 1.23 and -1.239 gives -1.23, where rounding
            // would show 1.24 and -1.24.
            var trunc = Math.Truncate(value * 100) / 100;
            return Localization.Format("{0:#,##0.00}", trunc);
        }
    }
}
