/*
 * Exposes an IList as a data source. A flat list is read record by record: Current is the item at
 * position, and fields come from the element type. That is one Field0 for a non-Object type code
 * such as int or string, otherwise one descriptor per public property. A list whose first item is
 * itself a list is read by columns instead. Each inner list becomes a FieldN column, Current
 * becomes the row index, and the row count is the longest inner list.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Globalization;
using System.Reflection;

namespace DravoTec.WinForms.DataProviders
{
	public sealed class ListProvider : DravoTec.WinForms.Internal.IDataProvider
	{
		private IList list;

		private int position;

		private int count;

		private bool currentIsIndex;

		private CultureInfo culture;

		public ListProvider()
		{
		}

		public ListProvider(IList list)
		{
			this.culture = null;
			this.List = list;
		}

		object DravoTec.WinForms.Internal.IDataProvider.Current
		{
			get
			{
				// currentIsIndex is set only by GetItemProperties for a list of lists, so
				// ListItemDescriptor receives the bare index.
				if (!this.currentIsIndex)
				{
					return this.list[this.position];
				}
				return this.position;
			}
		}

		PropertyDescriptorCollection DravoTec.WinForms.Internal.IDataProvider.GetItemProperties()
		{
			PropertyDescriptor[] descriptors;
			if (this.IsListOfLists)
			{
				// The array is sized by the outer list count, so items that are not lists leave
				// null slots.
				descriptors = new PropertyDescriptor[this.list.Count];
				int index = 0;
				int maxCount = 0;
				foreach (object item in this.list)
				{
					IList inner = item as IList;
					if (inner != null)
					{
						Type itemType = this.GetElementType(inner);
						int slot = index;
						index++;
						// index is incremented before formatting, so the first inner list is named
						// Field1 and the second Field2.
						descriptors[slot] = new ListItemDescriptor(string.Format(this.culture, "Field{0}", index), itemType, inner);
						maxCount = Math.Max(maxCount, inner.Count);
					}
				}
				this.currentIsIndex = true;
				this.count = maxCount;
				return new PropertyDescriptorCollection(descriptors);
			}

			Type elementType = this.GetElementType(this.list);
			if (Type.GetTypeCode(elementType) != TypeCode.Object)
			{
				descriptors = new PropertyDescriptor[1];
				descriptors[0] = new DravoTec.WinForms.Internal.TypedDescriptor("Field0", elementType);
			}
			else
			{
				PropertyInfo[] properties = elementType.GetProperties();
				descriptors = new PropertyDescriptor[properties.Length];
				for (int i = 0; i < properties.Length; i++)
				{
					// Each public property gets a LookupTables descriptor that reads it off the
					// current item.
					descriptors[i] = new LookupTables(this, properties[i]);
				}
			}
			this.count = this.list.Count;
			return new PropertyDescriptorCollection(descriptors);
		}

		private Type GetElementType(IList items)
		{
			foreach (object item in items)
			{
				if (item != null && item != DBNull.Value)
				{
					return item.GetType();
				}
			}
			return typeof(object);
		}

		private bool IsListOfLists
		{
			get
			{
				if (this.list == null || this.list.Count == 0)
				{
					return false;
				}
				return this.list[0] is IList;
			}
		}

		int DravoTec.WinForms.Internal.IDataProvider.Position
		{
			get
			{
				return this.position;
			}
			set
			{
				this.position = value;
			}
		}

		int DravoTec.WinForms.Internal.IDataProvider.Count
		{
			get
			{
				return this.Count;
			}
		}

		private int Count
		{
			get
			{
				// Zero means "not computed yet", so an empty list recomputes its count on every
				// call.
				if (this.count > 0)
				{
					return this.count;
				}
				if (!this.IsListOfLists)
				{
					this.count = this.list.Count;
				}
				else
				{
					int maxCount = 0;
					foreach (object item in this.list)
					{
						IList inner = item as IList;
						if (inner != null)
						{
							maxCount = Math.Max(maxCount, inner.Count);
						}
					}
					this.count = maxCount;
				}
				return this.count;
			}
		}

		bool DravoTec.WinForms.Internal.IDataProvider.MoveNext()
		{
			this.position++;
			// Position starts at -1. With Count 3, calls move to 0, 1 and 2 and return true, and
			// the call that reaches 3 returns false.
			if (this.position == this.Count)
			{
				return false;
			}
			return true;
		}

		DravoTec.WinForms.Internal.DataProviderFlags DravoTec.WinForms.Internal.IDataProvider.Flags
		{
			get
			{
				if (!this.IsListOfLists)
				{
					return DravoTec.WinForms.Internal.DataProviderFlags.RecordBased;
				}
				return DravoTec.WinForms.Internal.DataProviderFlags.None;
			}
		}

		event DravoTec.WinForms.Internal.DataChangedEventHandler DravoTec.WinForms.Internal.IDataProvider.DataChanged
		{
			// Handlers are discarded and the event is never raised.
			add
			{
			}
			remove
			{
			}
		}

		internal CultureInfo Culture
		{
			get
			{
				return this.culture;
			}
		}

		public IList List
		{
			get
			{
				return this.list;
			}
			set
			{
				// Setting a new list also drops the index mode; the next GetItemProperties call
				// decides it again.
				this.list = value;
				// Resets position so the next MoveNext starts at the first item, and clears the
				// cached count.
				this.position = -1;
				this.count = 0;
				this.currentIsIndex = false;
			}
		}
	}
}
