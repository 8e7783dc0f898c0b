// The base of the items of label-aware collections: an item with a text the collection keeps count of.
using System;
using System.Collections;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	/// <summary>
	/// An item whose Text is shown as a label (a series, a condition, an axis section). A change
	/// of text is reported to the collection that holds the item, which keeps its label caches.
	/// </summary>
	public abstract class LabelItem : MarshalByRefObject
	{
		private ILabelUpdater collection;

		internal void SetCollection(ILabelUpdater collection)
		{
			this.collection = collection;
		}

		public abstract string Text { get; set; }

		/// <summary>Tells the holding collection that the text becomes text.</summary>
		protected void NotifyTextChanged(string text)
		{
			IList list = collection as IList;
			if (list == null)
				return;
			int index = list.IndexOf(this);
			if (index >= 0)
				collection.UpdateText(index, text);
		}
	}
}
