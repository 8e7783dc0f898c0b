/*
 * Decides whether a measurement is to be removed, given its quantity info and interval type.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
    public interface IProfileBasedDependencies
    {
        bool MeasurementToRemove(QuantityInfo qInfo, IntervalType intervalType);
    }
}
