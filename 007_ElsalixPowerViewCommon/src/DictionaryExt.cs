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
    }
}
