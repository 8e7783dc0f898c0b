/*
 * Fluent step that takes a time axis builder and leads to IWithRecord.
 */
namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    public interface IWithTimeAxis
    {
        IWithRecord WithTimeAxis(IPQTimeAxisBuilder timeAxisBuilder);
    }
}
