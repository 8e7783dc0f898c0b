/*
 * Enumerates a DravoTec collection on behalf of a RefBaseCollection, moving through the raw
 * enumerator and turning each raw item into its wrapper when it is read.
 */
using System.Collections;

namespace SysaVo.DravoTec.Wrapper.Internal
{
	/// <summary>
	/// Summary description for RefBaseEnumerator.
	/// </summary>
	public class RefBaseEnumerator<TCollection, TWrappedItem, TItem> : System.Collections.IEnumerator
		where TCollection: System.Collections.ICollection, System.Collections.IEnumerable
	{
		private IEnumerator m_enumerator;
		private RefBaseCollection<TCollection, TWrappedItem, TItem> m_collection;


		public RefBaseEnumerator(IEnumerator enumerator, RefBaseCollection<TCollection, TWrappedItem, TItem> collection)
		{
			m_enumerator = enumerator;
			m_collection = collection;
		}

		#region IEnumerator
		public object Current
		{
			get
			{
				// CreateItem runs on every read of Current; the cast throws InvalidCastException
				// if the raw item is not a TItem.
				return m_collection.CreateItem((TItem)m_enumerator.Current);
			}
		}
		
		public bool MoveNext()
		{
			return m_enumerator.MoveNext();
		}
		
		public void Reset()
		{
			m_enumerator.Reset();
		}
		#endregion		
	}
}
