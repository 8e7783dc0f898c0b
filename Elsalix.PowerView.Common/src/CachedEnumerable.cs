/*
 * Wraps a sequence so each source item is pulled only once: items are appended to a shared list
 * when an enumeration first reaches them. Later or concurrent enumerations read that list and pull
 * from the source enumerator only past its end.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Elsalix.PowerView.Common
{
    public class CachedEnumerable<T> : IEnumerable<T>, IEnumerable
    {
        public CachedEnumerable(IEnumerable<T> enumerable)
        {
            this.baseEnumerator = enumerable.GetEnumerator();
        }

        private bool CacheNextItem(int currentIndex)
        {
            lock (this.baseEnumerator)
            {
                // The count is rechecked inside the lock, so when another enumeration has already
                // cached this index, nothing more is pulled.
                while (currentIndex >= this.cachedItems.Count)
                {
                    if (!this.baseEnumerator.MoveNext())
                    {
                        return false;
                    }
                    cachedItems.Add(baseEnumerator.Current);
                }
            }
            return true;
        }

        public IEnumerator<T> GetEnumerator()
        {
            int currentIndex = 0;
            while (currentIndex < this.cachedItems.Count || this.CacheNextItem(currentIndex))
            {
                yield return this.cachedItems[currentIndex++];
            }
            yield break;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        private IEnumerator<T> baseEnumerator;

        private IList<T> cachedItems = new List<T>();
    }
}
