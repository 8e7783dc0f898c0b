/*
 * Builds a text description from an input of type T; T is contravariant.
 */
namespace Elsalix.PowerView.Presentation.V3
{
    public interface IPowerMasterDescriptionProvider<in T>
    {
        string GetDescription(T clamdData);
    }
}
