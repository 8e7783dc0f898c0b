/*
 * Wraps a sequence so it can be returned as EnumerableExt<T>; a null sequence becomes an empty
 * one.
 */
using System.Collections;
using System.Collections.Generic;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// A sequence returned by EnumerableHelper; it enumerates the wrapped items lazily.
    /// </summary>
    public class EnumerableExt<T> : IEnumerable<T>
    {
        private readonly IEnumerable<T> _items;

        public EnumerableExt(IEnumerable<T> items)
        {
            // The items are not copied: every enumeration goes straight to the wrapped sequence,
            // so later changes to it show up.
            _items = items ?? new T[0];
        }

        public static EnumerableExt<T> Empty => new EnumerableExt<T>(new T[0]);

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
