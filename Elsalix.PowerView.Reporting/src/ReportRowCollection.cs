/*
 * Typed wrapper over CollectionBase for report rows of type T, filled from a sequence in the
 * constructor and then edited through methods that forward to List or InnerList.
 */
using System.Collections;
using System.Collections.Generic;

namespace Elsalix.PowerView.Reporting
{
    public class ReportRowCollection<T> : CollectionBase
    {
        public ReportRowCollection(IEnumerable<T> obj)
        {
            foreach (var j in obj)
            {
                Add(j);
            }
        }

        public void Add(T h)
        {
            List.Add(h);
        }

        public void AddRange(T[] h)
        {
            // InnerList skips the OnInsert and OnValidate hooks that List runs; this class
            // overrides none, so both paths add alike.
            InnerList.AddRange(h);
        }

        public bool Contains(T h)
        {
            return List.Contains(h);
        }

        public int IndexOf(T h)
        {
            return List.IndexOf(h);
        }

        public void Insert(int index, T h)
        {
            List.Insert(index, h);
        }

        public void Remove(T h)
        {
            List.Remove(h);
        }
    }
}
