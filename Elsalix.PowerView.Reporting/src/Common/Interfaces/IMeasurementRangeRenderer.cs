/*
 * Declares formatting a double range together with its unit as text, and formatting a single
 * double value.
 */
#region

using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

#endregion

namespace Elsalix.PowerView.Reporting.Common.Interfaces
{
    public interface IMeasurementRangeRenderer
    {
        string RenderValueRange(Range<double> range, UnitInfo unitInfo);
        string DoubleToString(double value);
    }
}
