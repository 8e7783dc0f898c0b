/*
 * One name/value pair of text, as listed inside an info group.
 */
namespace Elsalix.PowerView.Presentation
{
    public interface IInfoItem
    {
        string Name { get; }

        string Value { get; }
    }
}
