/*
 * Base for wrapper collections whose indexer grows the collection on demand through the subclass's
 * AddWrappedItem.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SysaVo.DravoTec.Wrapper.Internal
{
	public abstract class BaseCollection<TWrappedItem> : IBaseCollection<TWrappedItem>
	{

#region ICollection implementation
		public abstract void CopyTo(TWrappedItem [] items, Int32 index);
	
		public abstract int Count { get; }
	
		public abstract Object SyncRoot { get; }
	
		public abstract bool IsSynchronized { get; }
	
		public abstract IEnumerator GetEnumerator();

		public void CopyTo(Array items, Int32 index)
		{
			TWrappedItem [] typedItems = new TWrappedItem[items.Length];
			Int32 cPosition = 0;
			foreach(TWrappedItem item in items)
			{
				typedItems[cPosition] = item;
			}
			this.CopyTo(typedItems, index);
			Array.Copy(typedItems, index, items, index, this.Count);
		}
	
		#endregion

	
		public virtual TWrappedItem this[int index]
		{
			get
			{
				// Reading past the end first adds items, and the item is then found by walking the
				// enumerator. Example: with Count 3, index 5 adds three items to give Count 6, and
				// the sixth item is returned.
				SizeToFit(index);
				int i = 0;
				foreach(TWrappedItem item in this)
				{
					if (i == index)
					{
						return item;
					}
					++i;
				}
				return default(TWrappedItem);
			}
			set
			{
				// Nothing to do as we return new items
			}
		}
		
		protected abstract TWrappedItem AddWrappedItem();

		protected void SizeToFit(int index)
		{
			if (index >= Count)
			{
				// newItems is computed once, so the loop relies on each AddWrappedItem call adding
				// exactly one item.
				int newItems = index - Count+1;
				for (int i=0;i<newItems;i++)
				{
					this.AddWrappedItem();
				}
			}
		}

	}
}
