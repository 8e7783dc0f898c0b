/*
 * Declares reading a StartDay value.
 */
using Elsalix.PowerView.V3.Common.Mean;

namespace Elsalix.PowerView.Reporting.Common.Interfaces
{
    public interface ISupportStartWeekDay
    {
        StartDay GetStartDay();
    }
}
