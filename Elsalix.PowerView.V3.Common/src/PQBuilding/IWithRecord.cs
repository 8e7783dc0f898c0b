/*
 * Fluent step that takes a record builder and leads to the final IBuild.
 */
namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    public interface IWithRecord
    {
        IBuild WithRecord(IPQRecordBuilder recordBuilder);
    }
}
