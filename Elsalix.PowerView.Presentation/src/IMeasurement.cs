/*
 * Combines naming, measurement, unit and quantity info with a sample count, the owning record and
 * site names, and a way to drop cached data.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public interface IMeasurement : INamedMeasurement, IPQMeasurementInfo, ISupportQuantityUnit, ISupportQuantityInfo
    {
        int NumberOfSamples { get; }

        void InvalidateCache();

        string RecordName { get; }
        string SiteName   { get; }
    }
}
