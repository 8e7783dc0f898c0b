using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Common
{
    public static class DictionaryExt
    {
        /// <summary>
        /// The value stored under key, or default(TValue) when there is none.
        /// </summary>
        public static TValue GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            TValue value;
            return dictionary.TryGetValue(key, out value) ? value : default(TValue);
        }

        /// <summary>
        /// The value stored under key; when there is none, the created value, stored under key first.
        /// </summary>
        public static TValue GetOrCreate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TValue> create)
        {
            TValue value;
            if (!dictionary.TryGetValue(key, out value))
                dictionary[key] = value = create();
            return value;
        }
    }
}
