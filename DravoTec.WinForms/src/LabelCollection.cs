using System;
using System.Collections.Generic;
using System.Drawing;

using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	/// <summary>
	///   Represents a collection of labels.
	/// </summary>
	public sealed class LabelCollection : LabelAwareCollection, IRequiresAmbient, ILabelCollection
	{
		/// <summary>
		/// When set, reads and writes go through the data's point mapping instead of using the raw
		/// index.
		/// </summary>
		private bool useData;

		/// <summary>
		///   Initializes a new instance of the LabelCollection class.
		/// </summary>
		public LabelCollection() : this(null) {}

		internal LabelCollection(IAmbient ambient)
			: base(ambient, false, RepaintFlags.Data | RepaintFlags.LegendBox)
		{
		}

		void IRequiresAmbient.SetAmbient(IAmbient ambient)
		{
			this.Ambient = ambient;
			// Legend text depends on the labels, so the legend box is reloaded once an ambient is
			// attached.
			ambient.ReloadLegendBox();
		}

		/// <summary>
		///		Creates a new, empty item of the proper type.
		/// </summary>
		/// <returns>The object created</returns>
		protected override object NewItem()
		{
			return string.Empty;
		}

		internal bool UseData
		{
			get
			{
				return this.useData;
			}
			set
			{
				this.useData = value;
			}
		}

		private void EnsureCount(int neededIndex)
		{
			// Pads with empty labels up to and including neededIndex, so with 3 labels and index
			// 5, two empties are added at 3 and 4 and the label at 5 is set afterwards.
			int numNeeded    = neededIndex + 1;
			int numAvailable = this.Count;

			for (int iloop = numAvailable; iloop < numNeeded; iloop++)
			{
				this.Add(string.Empty);
			}
		}

		/// <summary>
		/// Gets or sets an individual label.
		/// </summary>
		public new string this[int index]
		{
			get
			{
				// Indexes outside the stored range read as an empty label rather than throwing;
				// the check is made before and after any mapping.
				if (index >= Count || index < 0)
				{
					return String.Empty;
				}

				// We are requested to return virtualized data.
				if (this.useData && this.Ambient != null)
				{
					// Obtain offset from data index requested.
					index = this.Ambient.ScaleInfo.m_data.GetPointIndex(index);

					if (index >= Count || index < 0)
					{
						return String.Empty;
					}
				}

				return (string) base[index];
			}
			set 
			{
				if (index < 0)
				{ // We were passed a vitualized value.
					// Negative indexes encode a value that is already virtualized: -1 means 0 and
					// -4 means 3. It is then mapped with GetPointIndex, like a read.
					index = -(index + 1);

					if (this.useData && this.Ambient != null)
					{
						index = this.Ambient.ScaleInfo.m_data.GetPointIndex(index);
					}
				}
				else if (this.useData && this.Ambient != null)
				{
					// Non-negative indexes are treated as offsets and mapped with
					// GetPointIndexFromOffset, which is a different mapping from the one used for
					// reads.
					IData data = this.Ambient.ScaleInfo.m_data;
					index = data.GetPointIndexFromOffset(index);
				}

				// Storage is extended first so the indexer assignment below cannot go out of
				// range.
				this.EnsureCount(index);
				this.UpdateText(index, value);

				base[index] = value;
			}
		}

		string ILabelCollection.this[int index]
		{
			get
			{
				return this[index];
			}
			set
			{
				this[index] = value;
			}
		}

		void ILabelCollection.Clear()
		{
			// The count is cleared before the items, in this order.
			this.ClearCount();
			this.Clear();
		}

		/// <summary>
		/// Prepares an item before it is added to the list; labels need no preparation.
		/// </summary>
		/// <param name="item">The item to add.</param>
		/// <param name="index">The 0 based index to insert the item at.</param>
		protected override void PrepareItemBeforeAdding(object item, int index) 
		{
		}		

		/// <summary>
		///   Adds a label to the collection.
		/// </summary>
		/// <param name="item">Object to add to the end of the LabelCollection</param>
		public void Add(String item)
		{
			base.Add(item);
		}

		/// <summary>
		/// Adds items to the collection.
		/// </summary>
		/// <param name="items">An array of System.Object objects.</param>
		/// <remarks>The members of the items parameter specify the objects to be added to the collection.</remarks>
		public void AddRange(string[] items)
		{
			base.AddRange(items);
		}

		/// <summary>
		/// Inserts an object into the collection at a specified index.
		/// </summary>
		/// <param name="index">Index to insert the object at.</param>
		/// <param name="item">Object to insert.</param>
		public void Insert(int index, String item)
		{
			base.Insert(index, item);
		}
		
		/// <summary>
		/// Copies the collection to a label[] array starting at a specific
		/// index within the label[] object
		/// </summary>
		/// <param name="items">
		/// label[] to copy to
		/// </param>
		/// <param name="index">
		/// Index (zero based) to begin the copy operation
		/// </param>
		public void CopyTo(string[] items, int index)
		{
		    base.CopyTo(items,index);
		}
	}

	/// <summary>
	///		Represents an empty ILabelCollection.
	/// </summary>
	internal sealed class EmptyLabelCollection : ILabelCollection
	{
		private static ILabelCollection instance;

		internal static ILabelCollection GetInstance()
		{
			// The instance is created lazily and never freed; it holds no state, so sharing one
			// copy is enough.
			if (EmptyLabelCollection.instance == null)
			{
				EmptyLabelCollection.instance = new EmptyLabelCollection();
			}
			return EmptyLabelCollection.instance;
		}

		int ILabelCollection.Count
		{
			get
			{
				return 0;
			}
		}

		int ILabelCollection.CountNotEmpty
		{
			get
			{
				return 0;
			}
		}

		Size ILabelCollection.GetTextExtent(IGraphicsEx gr, Font font, bool wrap, out bool wrapped)
		{
			wrapped = false;
			return Size.Empty;
		}

		bool ILabelCollection.IsEmpty
		{
			get
			{
				return true;
			}
		}

		string ILabelCollection.this[int index]
		{
			get
			{
				return string.Empty;
			}
			// Writes are dropped, so the collection always stays empty.
			set
			{
			}
		}

		void ILabelCollection.Clear()
		{
		}
	}
}
