/*
 * A Dictionary subclass that adds a get-or-add lookup and copies its keys or values into new
 * arrays, with constructors that pass straight to the base.
 */
namespace Elsalix.PowerView.Common
{
	#region NameSpaces

	using System;
	using System.Collections.Generic;

	#endregion

	public class ExtendedDictionary<TKey, TValue> : Dictionary<TKey, TValue>
	{
		#region Methods

		/// <summary>
		/// The provider runs only on a miss, and its result is stored under the key, so later calls
		/// return that value without calling it again; if it throws, nothing is stored.
		/// </summary>
		public TValue GetOrCreate(TKey key, Func<TKey, TValue> valueProvider)
		{
			TValue value;

			if (!this.TryGetValue(key, out value))
			{
				value = valueProvider(key);

				this[key] = value;
			}

			return value;
		}

		public TKey[] KeysToArray()
		{
			// The array is sized from the current count, so the copy is a snapshot that later
			// dictionary changes do not alter.
			TKey[] keyArray = new TKey[this.Keys.Count];

			int index;

			index = 0;

			foreach (TKey key in this.Keys)
			{
				keyArray[index++] = key;
			}

			return keyArray;
		}

		public TValue[] ValuesToArray()
		{
			TValue[] valuesArray = new TValue[this.Values.Count];

			int index;

			index = 0;

			foreach (TValue value in this.Values)
			{
				valuesArray[index++] = value;
			}

			return valuesArray;
		}

		#endregion

		#region Constructors

		public ExtendedDictionary()
			:
			base()
		{

		}

		/// <summary>
		/// The comparer decides which keys count as equal, both for lookups and for GetOrCreate.
		/// </summary>
		public ExtendedDictionary(IEqualityComparer<TKey> comparer)
			:
			base(comparer)
		{

		}

		#endregion
	}
}
