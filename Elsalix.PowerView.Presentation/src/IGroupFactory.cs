/*
 * Produces a group object of type T for an instrument family; T is covariant.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public interface IGroupFactory<out T>
    {
        T GetGroup(Family instrumentFamily);
    }
}
