/*
 * Stores values in a fixed-size array indexed directly by an integer key, such as an enum value
 * cast to int, and enumerates only the non-null entries.
 */
using System.Collections;
using System.Collections.Generic;

namespace Elsalix.PowerView.Common
{
    public class SmallEnumDictionary<TValue> : IEnumerable<TValue>
    {
        private readonly TValue[] _listOfValues;

        public SmallEnumDictionary(int size)
        {
            _listOfValues = new TValue[size];
        }

        /// <summary>
        /// Only compares the key with the array size; it does not tell whether a value was stored.
        /// </summary>
        public bool Contains(int enumKey)
        {
            return enumKey < _listOfValues.Length;
        }

        public void Add(int enumKey, TValue value)
        {
            _listOfValues[enumKey] = value;
        }

        public TValue this[int enumKey]
        {
            get => _listOfValues[enumKey];
            set => _listOfValues[enumKey] = value;
        }

        public TValue[] ToArray()
        {
            // Shallow copy: the array is new but reference-type values are shared, while
            // ActualArray exposes the backing array itself.
            return _listOfValues.Clone() as TValue[];
        }

        public TValue[] ActualArray => _listOfValues;

        public IEnumerator<TValue> GetEnumerator()
        {
            // For value types no entry is null, so every slot, including default values, is
            // yielded.
            foreach (var enumValue in _listOfValues)
            {
                if (enumValue != null)
                {
                    yield return enumValue;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            foreach (var enumValue in _listOfValues)
            {
                if (enumValue != null)
                {
                    yield return enumValue;
                }
            }
        }
    }
}
