/*
 * Reads one inner list of a list of lists, using the component as a row index into that list.
 */
using System;
using System.Collections;

namespace DravoTec.WinForms.DataProviders
{
	internal sealed class ListItemDescriptor : DravoTec.WinForms.Internal.TypedDescriptor
	{
		private IList items;

		public ListItemDescriptor(string name, Type type, IList items) : base(name, type)
		{
			this.items = items;
		}

		public override object ReadValue(object component)
		{
			int index = (int)component;
			// Inner lists can be shorter than the row count, so an index past the end yields null.
			if (index >= this.items.Count)
			{
				return null;
			}
			return this.items[index];
		}
	}
}
