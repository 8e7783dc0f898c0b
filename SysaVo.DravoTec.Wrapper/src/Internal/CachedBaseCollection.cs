/*
 * Keeps wrappers in a List and serves Count, enumeration and typed CopyTo from it, so subclasses
 * only fill and empty m_collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SysaVo.DravoTec.Wrapper.Internal
{
	public abstract class CachedBaseCollection<TWrappedItem> : BaseCollection<TWrappedItem>
	{
		
		#region ICollection implementation
		public override void CopyTo(TWrappedItem [] items, Int32 index)
		{
			m_collection.CopyTo(items, index);
		}
		
		public override int Count
		{
			get { return m_collection.Count; }
		}

		public override Object SyncRoot
		{
			get { throw new NotImplementedException(); }
		}

		public override bool IsSynchronized
		{
			get { throw new NotImplementedException(); }
		}
		
		public override IEnumerator GetEnumerator()
		{
			return m_collection.GetEnumerator();
		}
		#endregion

		/// <summary>
		/// Subclasses add to and remove from this list directly; it is the cache that the indexer
		/// walks.
		/// </summary>
		protected List<TWrappedItem> m_collection =
			new List<TWrappedItem>();
	}
}
