/*
 * Wraps a private List as a mutable collection of page 9 fault rows, forwarding every ICollection
 * member to it and adding a ToString summary.
 */
namespace Elsalix.PowerView.Reporting.Evmeno.Page9
{
    using Resources;
    using System.Collections;
    using System.Collections.Generic;

    public class Page9FaultsCollection : ICollection<Page9FaultyIntervalsModel>
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so every member works on the same
        /// list, which accepts duplicates and null items.
        /// </summary>
        private readonly List<Page9FaultyIntervalsModel> _list;

        public Page9FaultsCollection()
        {
            _list = new List<Page9FaultyIntervalsModel>();
        }

        public IEnumerator<Page9FaultyIntervalsModel> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        /// <summary>
        /// The non-generic enumerator forwards to the typed one, so both walk the list in insertion
        /// order.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Add(Page9FaultyIntervalsModel item)
        {
            _list.Add(item);
        }

        public void Clear()
        {
            _list.Clear();
        }

        public bool Contains(Page9FaultyIntervalsModel item)
        {
            return _list.Contains(item);
        }

        public void CopyTo(Page9FaultyIntervalsModel[] array, int arrayIndex)
        {
            _list.CopyTo(array, arrayIndex);
        }

        public bool Remove(Page9FaultyIntervalsModel item)
        {
            return _list.Remove(item);
        }

        public int Count
        {
            get
            {
                return _list.Count;
            }
        }

        /// <summary>
        /// Always false, since Add, Remove and Clear all change the underlying list.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Shows the count and then the localized faults text, for example "3 " followed by
        /// OSResource.faults; an empty collection gives "0 " and that text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} {1}", this.Count, OSResource.faults);
        }
    }
}
