namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
    /// <summary>
    /// Generic public interface for filtering certain type of object types.
    /// </summary>
    public interface IFilter<in T>
    {
        /// <summary>
        /// Returning true means the item is dropped. T is contravariant, so a filter for a base
        /// type can also filter derived types.
        /// </summary>
        bool ShouldBeExcluded(T type);
    }
}
