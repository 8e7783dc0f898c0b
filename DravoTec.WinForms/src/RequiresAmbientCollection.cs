// Base of the chart's item collections: a list whose items are handed the chart's ambient and their index.
using System;
using System.Collections;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms.Internal
{
	/// <summary>
	/// A list of chart items. Items added get the collection's ambient (IRequiresAmbient) and their
	/// position (IRequiresIndex, when the collection supports positions); every change repaints the
	/// parts of the chart named by the collection's repaint flags.
	/// </summary>
	public abstract class RequiresAmbientCollection : IList, IDisposable, IConditionalCollection, IRequiresAmbient
	{
		private readonly ArrayList items = new ArrayList();
		private IAmbient ambient;
		private readonly bool supportPosition;
		private readonly RepaintFlags repaintFlags;

		protected RequiresAmbientCollection(IAmbient ambient, bool supportPosition, RepaintFlags repaintFlags)
		{
			this.ambient = ambient;
			this.supportPosition = supportPosition;
			this.repaintFlags = repaintFlags;
		}

		internal IAmbient Ambient
		{
			get { return ambient; }
			set { SetAmbient(value); }
		}

		protected RepaintFlags RepaintFlags
		{
			get { return repaintFlags; }
		}

		protected void SetAmbient(IAmbient ambient)
		{
			this.ambient = ambient;
			foreach (object item in items)
			{
				IRequiresAmbient requiresAmbient = item as IRequiresAmbient;
				if (requiresAmbient != null)
					requiresAmbient.SetAmbient(ambient);
			}
		}

		// Owners hand their ambient on with AmbientUtils.SetAmbient (a pane to its axes, the chart to its titles).
		void IRequiresAmbient.SetAmbient(IAmbient ambient)
		{
			SetAmbient(ambient);
		}

		/// <summary>Creates the item added by a collection editor.</summary>
		protected virtual object NewItem()
		{
			throw new NotSupportedException();
		}

		internal object CreateItem()
		{
			return NewItem();
		}

		/// <summary>Called before an item is placed at index; gives it the ambient.</summary>
		protected virtual void PrepareItemBeforeAdding(object item, int index)
		{
			if (item == null)
				throw new ArgumentNullException("item");
			IRequiresAmbient requiresAmbient = item as IRequiresAmbient;
			if (requiresAmbient != null && ambient != null)
				requiresAmbient.SetAmbient(ambient);
		}

		protected void Changed()
		{
			Repaint(repaintFlags);
		}

		protected void Repaint(RepaintFlags flags)
		{
			if (ambient != null)
				ambient.InvalidateComponents(flags);
		}

		private void Reindex(int from)
		{
			if (!supportPosition)
				return;
			for (int i = from; i < items.Count; i++)
			{
				IRequiresIndex requiresIndex = items[i] as IRequiresIndex;
				if (requiresIndex != null)
					requiresIndex.SetIndex(i);
			}
		}

		public int Count
		{
			get { return items.Count; }
		}

		public object this[int index]
		{
			get { return items[index]; }
			set
			{
				PrepareItemBeforeAdding(value, index);
				items[index] = value;
				Reindex(index);
				Changed();
			}
		}

		public int Add(object item)
		{
			int index = items.Count;
			Insert(index, item);
			return index;
		}

		public virtual void Insert(int index, object item)
		{
			PrepareItemBeforeAdding(item, index);
			items.Insert(index, item);
			Reindex(index);
			Changed();
		}

		public void Remove(object item)
		{
			int index = items.IndexOf(item);
			if (index >= 0)
				RemoveAt(index);
		}

		public virtual void RemoveAt(int index)
		{
			items.RemoveAt(index);
			Reindex(index);
			Changed();
		}

		public virtual void Clear()
		{
			items.Clear();
			Changed();
		}

		/// <summary>Puts the items in the order of comparer.</summary>
		public void Sort(IComparer comparer)
		{
			items.Sort(comparer);
			Reindex(0);
			Changed();
		}

		/// <summary>An item's text changed: label collections update their caches.</summary>
		void IConditionalCollection.SetText(int index, string text)
		{
			ILabelUpdater updater = this as ILabelUpdater;
			if (updater != null && index >= 0 && index < items.Count)
				updater.UpdateText(index, text);
		}

		void IConditionalCollection.SetSeriesText(int series, string text)
		{
			((IConditionalCollection)this).SetText(series, text);
		}

		/// <summary>Adds every item of items.</summary>
		public void AddRange(ICollection items)
		{
			foreach (object item in items)
				Add(item);
		}

		public void Dispose()
		{
			PersistenceHelper.DisposeCollection(items);
			items.Clear();
		}

		public bool Contains(object item)
		{
			return items.Contains(item);
		}

		public int IndexOf(object item)
		{
			return items.IndexOf(item);
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}

		public void CopyTo(Array array, int index)
		{
			items.CopyTo(array, index);
		}

		bool IList.IsReadOnly { get { return false; } }
		bool IList.IsFixedSize { get { return false; } }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return items.SyncRoot; } }
	}
}
