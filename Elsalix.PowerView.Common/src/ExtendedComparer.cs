using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// A comparer that can be built from key projections and chained: CompareBy(a).ThenBy(b)
    /// orders by a, and by b where a is equal. Keys compare with their default comparer.
    /// </summary>
    public abstract class ExtendedComparer<T> : IComparer<T>
    {
        public abstract int Compare(T x, T y);

        public static ExtendedComparer<T> CompareBy<TKey>(Func<T, TKey> projection)
        {
            var keyComparer = Comparer<TKey>.Default;
            return new ComparisonComparer<T>((x, y) => keyComparer.Compare(projection(x), projection(y)));
        }

        public ExtendedComparer<T> ThenBy<TKey>(Func<T, TKey> projection)
        {
            var next = CompareBy(projection);
            return new ComparisonComparer<T>((x, y) =>
            {
                int result = Compare(x, y);
                return result != 0 ? result : next.Compare(x, y);
            });
        }
    }

    /// <summary>
    /// Orders items by a key taken from each item.
    /// </summary>
    public static class ProjectionComparer<T>
    {
        public static ExtendedComparer<T> Create<TKey>(Func<T, TKey> projection)
        {
            return ExtendedComparer<T>.CompareBy(projection);
        }
    }

    /// <summary>
    /// ProjectionComparer.Create(x => x.Key) without naming the item type.
    /// </summary>
    public static class ProjectionComparer
    {
        public static ExtendedComparer<T> Create<T, TKey>(Func<T, TKey> projection)
        {
            return ExtendedComparer<T>.CompareBy(projection);
        }
    }

    /// <summary>
    /// Items are equal when their keys are.
    /// </summary>
    public class ProjectionEqualityComparer<T, TKey> : IEqualityComparer<T>
    {
        private readonly Func<T, TKey> _projection;
        private readonly IEqualityComparer<TKey> _keyComparer = EqualityComparer<TKey>.Default;

        public ProjectionEqualityComparer(Func<T, TKey> projection)
        {
            _projection = projection;
        }

        public bool Equals(T x, T y) => _keyComparer.Equals(_projection(x), _projection(y));

        public int GetHashCode(T obj) => _keyComparer.GetHashCode(_projection(obj));
    }
}
