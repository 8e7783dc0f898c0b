namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Decides which items of a list view are shown.
    /// </summary>
    public interface IItemFilter<T>
    {
        bool Include(T item);
    }
}
