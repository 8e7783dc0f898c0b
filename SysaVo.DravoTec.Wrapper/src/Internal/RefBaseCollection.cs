/*
 * Generic wrapper collections that keep no copy of their items. Count, synchronization and
 * enumeration go straight to the library collection, and each item is wrapped on access by the
 * subclass's CreateItem. The display variant adds Clear, IndexOf and RemoveAt, which act on the
 * library collection directly.
 */
using System;
using System.Collections;
using SysaVo.DravoTec.Wrapper.Base;
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper.Internal
{
	/// <summary>
	/// Summary description for RefBaseCollection.
	/// </summary>
	[Wrapper("Wrapper Collection which does not cached the collection")]
	public abstract class RefBaseCollection<TCollection, TWrappedItem, TItem>: BaseCollection<TWrappedItem>, IWrapperObject<TCollection> where TCollection: ICollection
	{
		#region Private member
		/// <summary>
		/// Set once in the constructor and never null after it returns.
		/// </summary>
		protected TCollection m_object;
		#endregion
		#region Ctor
		/// <summary>
		/// Subclasses turn one library item into its wrapper; CopyTo calls it once for each
		/// element.
		/// </summary>
		internal abstract TWrappedItem CreateItem(TItem item);

		public RefBaseCollection(TCollection collection)
		{
			// Only a null reference is rejected; a value-type TCollection can never equal null
			// here.
			if(collection == null)
			{
				throw new ArgumentNullException("collection");
			}
			m_object = collection;
		}
		#endregion
		#region Properties

		public TCollection DravoTec7Object
		{
			get { return m_object; }
		}


		public override int Count
		{
			get { return m_object.Count;}
		}

		public override bool IsSynchronized
		{
			get { return m_object.IsSynchronized; }
		}

		public override object SyncRoot
		{
			get { return m_object.SyncRoot;}
		}
		#endregion

		public override IEnumerator GetEnumerator()
		{
			// The enumerator gets both the raw enumerator and this collection.
			return new RefBaseEnumerator<TCollection, TWrappedItem, TItem>(m_object.GetEnumerator(), this);
		}

		/// <summary>
		/// Items are written from index onward in library order, so three items copied at index 2
		/// fill slots 2, 3 and 4.
		/// </summary>
		public override void CopyTo(TWrappedItem[] array, int index)
		{
			// Each item from the wrapped collection is turned into a wrapper as it is copied
			// into the wrapper-typed array.
			foreach(object raw in m_object)
			{
				// An element that is not a TItem throws InvalidCastException, and an array that is
				// too short throws IndexOutOfRangeException; slots written before the failure keep
				// their values.
				array[index++] = CreateItem((TItem)raw);
			}
		}
	}
	/// <summary></summary>
	[Wrapper("Wrapper Display Collection which does not cached the collection")]
	public abstract class RefBaseDisplayCollection<TCollection, TWrappedItem, TItem> : RefBaseCollection<TCollection, TWrappedItem, TItem>, DisplayBaseCollection where TCollection : global::DravoTec.WinForms.Internal.RequiresAmbientCollection
	{
		/// <summary></summary>
		public RefBaseDisplayCollection(TCollection collection): base(collection)
		{}
		/// <summary></summary>
		public void Clear()
		{
			// Clear, IndexOf and RemoveAt act on the library collection, so no wrapper state needs
			// updating.
			m_object.Clear();
		}
		/// <summary></summary>
		public int IndexOf(object obj)
		{
			return m_object.IndexOf(obj);
		}
		/// <summary></summary>
		public void RemoveAt(int index)
		{
			m_object.RemoveAt(index);
		}
	}
}
