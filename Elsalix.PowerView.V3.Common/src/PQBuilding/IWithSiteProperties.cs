/*
 * Fluent step that takes a site builder and leads to IWithDataSingleRecord.
 */
namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    public interface IWithSiteProperties
    {
        IWithDataSingleRecord WithSiteProperties(IPQSiteBuilder dataPropertiesBuilder);
    }
}
