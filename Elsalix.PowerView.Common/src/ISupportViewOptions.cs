/*
 * Lets an object hand out view options of a caller-chosen type T.
 */
namespace Elsalix.PowerView.Common
{
    public interface ISupportViewOptions<T>
    {
        T GetViewOptions();
    }
}
