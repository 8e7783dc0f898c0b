/*
 * Final step of the fluent chain, returning PQFactoryParams.
 */
namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    public interface IBuild
    {
        PQFactoryParams Build();
    }
}
