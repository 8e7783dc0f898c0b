/*
 * Fluent step that takes a single-record builder and leads to IWithInstrument.
 */
namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    public interface IWithDataSingleRecord
    {
        IWithInstrument WithDataSingleRecord(IPQDataSingleRecordBuilder dataSingleRecordBuilder);
    }
}
