/*
 * Fluent step that takes a data properties builder and leads to IWithSiteProperties.
 */
namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    public interface IWithDataProperties
    {
        IWithSiteProperties WithDataProperties(IPQDataPropertiesBuilder dataPropertiesBuilder);
    }
}
