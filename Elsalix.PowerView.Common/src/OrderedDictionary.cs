/*
 * Keeps key-value pairs in a Dictionary for lookup and the keys in a List for order; every change
 * goes to both so they hold the same keys, and enumeration, Keys, Values and CopyTo all follow the
 * list.
 */
using System.Collections;
using System.Collections.Generic;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// A dictionary that enumerates its entries in the order their keys were first added.
    /// </summary>
    public interface IOrderedDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
    }

    public class OrderedDictionary<TKey, TValue> : IOrderedDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> _values = new Dictionary<TKey, TValue>();
        private readonly List<TKey> _keys = new List<TKey>();

        public TValue this[TKey key]
        {
            get { return _values[key]; }
            set
            {
                // Only a new key is appended, so overwriting a value keeps the key's place.
                if (!_values.ContainsKey(key))
                    _keys.Add(key);
                _values[key] = value;
            }
        }

        public ICollection<TKey> Keys => _keys.AsReadOnly();

        /// <summary>
        /// Builds a new list on every call, so it is a snapshot that later changes do not reach.
        /// </summary>
        public ICollection<TValue> Values => _keys.ConvertAll(k => _values[k]).AsReadOnly();

        public int Count => _keys.Count;

        public bool IsReadOnly => false;

        public void Add(TKey key, TValue value)
        {
            // Dictionary.Add throws on a duplicate key before the list is touched, so the two stay
            // in step.
            _values.Add(key, value);
            _keys.Add(key);
        }

        public void Add(KeyValuePair<TKey, TValue> item) => Add(item.Key, item.Value);

        public void Clear()
        {
            _values.Clear();
            _keys.Clear();
        }

        public bool Contains(KeyValuePair<TKey, TValue> item) => ((ICollection<KeyValuePair<TKey, TValue>>)_values).Contains(item);

        public bool ContainsKey(TKey key) => _values.ContainsKey(key);

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            foreach (var pair in this)
                array[arrayIndex++] = pair;
        }

        /// <summary>
        /// The list removal scans the keys, so a removal takes time in proportion to Count.
        /// </summary>
        public bool Remove(TKey key) => _values.Remove(key) && _keys.Remove(key);

        public bool Remove(KeyValuePair<TKey, TValue> item) => Contains(item) && Remove(item.Key);

        public bool TryGetValue(TKey key, out TValue value) => _values.TryGetValue(key, out value);

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            // Adding or removing a key while enumerating makes the key list's enumerator throw
            // InvalidOperationException.
            foreach (var key in _keys)
                yield return new KeyValuePair<TKey, TValue>(key, _values[key]);
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
