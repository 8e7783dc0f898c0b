/*
 * Merges a second T into a destination T and returns the result.
 */
namespace Elsalix.PowerView.V3.Common
{
    public interface IPQMerger<T>
    {
        T Merge(T destination, T second);
    }
}
