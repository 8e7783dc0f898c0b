using System;

namespace SysaVo.DravoTec.Wrapper.Internal
{
    /// <summary>
    /// Adds IndexOf, Clear and RemoveAt on top of the cached list.
    /// </summary>
    public abstract class CachedBaseDisplayCollection<TWrappedItem> : CachedBaseCollection<TWrappedItem>, IBaseCollection<TWrappedItem>, DisplayBaseCollection
	{

		#region System.Collections.ICollection implementation
		/// <summary>
		/// Returns the position of an item in the collection.
		/// </summary>
		/// <returns>Returns a zero-based integer representing the position of the specified
		/// parameter in the collection. If the parameter is not found, the return 
		/// value is -1.</returns>
		public Int32 IndexOf(Object value)
		{
			// Objects of another type give -1 instead of throwing.
			return (value is TWrappedItem)? m_collection.IndexOf((TWrappedItem) value) : -1;
		}
		#endregion

		#region Other
		public abstract void Clear();

        public abstract void RemoveAt(int index);

		#endregion
	}
}
