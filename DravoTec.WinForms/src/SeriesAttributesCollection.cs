using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using DravoTec.WinForms.Internal;
using DravoTec.WinForms.Internal.Highlight;
namespace DravoTec.WinForms {
	/// <summary>
	/// A collection of <see cref="SeriesAttributes"/> objects holding 
	/// references to the series attributes.
	/// </summary>
	public sealed class SeriesAttributesCollection : LabelAwareCollection, IListPersist, ICollectionEditable, ILegendItemCollection, ILabelCollection
	{
        /// <summary>
        /// Constructs a series attributes collection.
        /// </summary>
		public SeriesAttributesCollection() : this(null)
        {
		}

		/// <summary>
		/// Repaints for this collection cover axes, series and data, because a series attribute
		/// change can move scales as well as marks.
		/// </summary>
		internal SeriesAttributesCollection(IAmbient iAmbient) : 
			base(iAmbient, true,
			RepaintFlags.Axes | RepaintFlags.Series | RepaintFlags.Data)
        {
		}

		/// <summary>
		/// Returns a new <see cref="SeriesAttributes"/> object.
		/// </summary>
		/// <returns>The new item created.</returns>
        protected override object NewItem()
        {	
			return new SeriesAttributes();
		}

		internal bool ApplyAttributes(int index, AttributesBase pa)
		{
			if (index >= Count) 
                return false;
			return this[index].Apply(pa);
		}
		
		internal SeriesAttributes GetItemOrNull(int index)
		{
			if (index < Count)
				return this[index];
			return null;
		}

		/// <summary>
		/// Returns true only when every item reported a removal; an empty collection also returns
		/// true since both counts are zero.
		/// </summary>
		internal bool RemoveAttributeFromAll(AttributeCode iAttribute)
		{
			int count = 0;
			foreach(SeriesAttributes sa in this)
			{
				if (!sa.RemoveAttribute(iAttribute))
					continue;
				count++;
			}
			return count == Count;
		}

		/// <summary>
		/// Prepare item for addition to collection.
		/// </summary>
		/// <param name="item">The item about to be added.</param>
		/// <param name="index">The index at which to insert or -1 to append.</param>
		protected override void PrepareItemBeforeAdding(object item, int index) 
		{
			// An append arrives as -1, so it is turned into the real end index before the base
			// class prepares the item.
			if (index == -1)
				index = Count;
			base.PrepareItemBeforeAdding(item, index);
				
			SeriesAttributes sa = item as SeriesAttributes;
			// Items that are not SeriesAttributes are passed to the base class but are not marked
			// as changed by the user.
			if (sa != null) 
    			sa.ChangedByUser();
		}

        /// <summary>
        /// Grows or shrinks the collection so Count equals data.Series. With Count 5 and 3 series,
        /// index 3 is removed twice and leaves 3 items; with Count 2 and 4 series, two new items
        /// are appended.
        /// </summary>
        internal void SyncWithData(IData data)
        {
            int count2use = Count;
            int count2gen = data.Series;
            if (count2use < count2gen)
            {
                for (int series = count2use; series < count2gen; series++)
                    base.Add(NewItem());
            }
            else if (count2use > count2gen)
            {
                // Removing at count2gen each time always takes the first surplus item, so the
                // indexes never shift past the end.
                for (int series = count2gen; series < count2use; series++)
                    RemoveAt(count2gen);
            }
            return;
        }

        /// <summary>
        /// Items after the removed one move down one slot, so their OriginalPosition and Series
        /// drop by one and still match their new index.
        /// </summary>
        internal void RemoveAndReindex(int index)
        {
            RemoveAt(index);
            for (int k = index; k < Count; k++) 
            {
                this[k].OriginalPosition--;
                this[k].Series--;
            }
        }

        /// <summary>
        /// Removes the text of all series.
        /// </summary>
        public void ClearText()
        {
            RemoveAttributeFromAll(AttributeCode.Text);
            // Text is removed first, then the label count is reset, so CountNotEmpty reads zero
            // and the legend goes back to numbered series names.
            ClearCount();
        }

        #region ICollectionEditable
        void ICollectionEditable.EndEdit()
        {
            // Only at design time does the sample data follow the edited item count.
            if (Ambient.DesignMode)
              ((Chart)Ambient).RandomData.Series = Count;
        }
        #endregion
        #region Collection properties & methods
        /// <summary>
		/// Adds a range of <see cref="SeriesAttributes"/> objects to the 
		/// collection.
		/// </summary>
		/// <param name="array">The range of objects to add.</param>
		public void AddRange(SeriesAttributes[] array)
		{	
			base.AddRange(array); 
		}

		/// <summary>
		/// Adds an element to the collection.
		/// </summary>
		/// <param name="series">The series attributes object to add.</param>
		public void Add(SeriesAttributes series)
		{ 
			base.Add(series);
		}

		/// <summary>
		/// Inserts an element at a specific index to the collection.
		/// </summary>
		/// <param name="index">The index at which to insert the element.</param>
        /// <param name="item">The series attributes object to add.</param>
		public void Insert(int index, SeriesAttributes item)
		{ 
			base.Insert(index, item); 
			Repaint(RepaintFlags.Legend);
		}

		/// <summary>
		/// Removes an element from the collection at a specific index.
		/// </summary>
        /// <param name="index">The index at which to remove an element.</param>
		public override void RemoveAt(int index)
		{
			base.RemoveAt(index);
			Repaint(RepaintFlags.Legend);
		}

		/// <summary>
		/// Removes an element from the collection.
		/// </summary>
		/// <param name="item">The item to remove.</param>
        public void Remove(SeriesAttributes item)
		{
			base.Remove(item);
			Repaint(RepaintFlags.Legend);
		}

		/// <summary>
		/// Copies the current collection to an array.
		/// </summary>
		/// <param name="items">The copy destination array</param>
		/// <param name="index">The index in the destination array at which the 
		/// copying begins.</param>
        public void CopyTo(SeriesAttributes[] items, int index)
        {
			base.CopyTo(items, index);
		}

        /// <summary>
        /// Resets the order form which the series are displayed to their initial position.
        /// </summary>
        public void ResetOrder()
        {
            // The list is sorted by OriginalPosition, which reverses any reordering done by the
            // user.
            base.Sort(new PositionComparer());
            Repaint(RepaintFlags.Axes | RepaintFlags.Legend);
        }

		/// <summary>
		/// Helper class used to sort the SeriesAttributes objects stored in this 
		/// collection.
		/// </summary>
		private class PositionComparer : IComparer
		{
			/// <summary>
			/// Compares the 
			/// <see cref="SeriesAttributes.OriginalPosition"/> 
			/// properties of two <see cref="SeriesAttributes"/> objects.
			/// </summary>
			/// <param name="o1">The first object.</param>
			/// <param name="o2">The second object.</param>
			/// <returns>The difference between the original positions of 
			/// the two objects.</returns>
			public int Compare(object o1, object o2) 
			{
				SeriesAttributes sa1 = (SeriesAttributes)o1;
				SeriesAttributes sa2 = (SeriesAttributes)o2;
				// Subtraction is enough here because positions are small non-negative indexes and
				// cannot overflow.
				return sa1.OriginalPosition - sa2.OriginalPosition;
			}
		}
        #endregion
        #region IListPersist interface implementation
		int IListPersist.GetIndexes(out string[] names)
		{
			names = new string[] {"index"};
			return 1;
		}

		void IListPersist.SetItem(int[] indexes, object item)
		{
			// Loaded items are appended in the order they arrive, and the indexes are ignored, so
			// persisted items must come back in index order.
			base.Add(item);
		}

		void IListPersist.EnumeratedItemToIndex(object item, out int[] indexes, out object key)
		{
            indexes = new int[1];
			key = item;
            if (item != null)
                indexes[0] = ((SeriesAttributes)item).Series;
		}

		object IListPersist.ItemFromIndex(int[] indexes)
		{
			int iOriginalPosition = indexes[0];
			// Adds at most one item, so this works only when the requested index is at most Count;
			// a larger index still throws in the indexer.
			if (iOriginalPosition >= Count) 
                Add(new SeriesAttributes());
			return this[indexes[0]];
		}
        #endregion
        #region ILegendItemCollection
        bool ILegendItemCollection.ShowInLegend
        {
            get
            {
                // Series legend items are shown only when the gallery has several series, no
                // custom legend, and no per-bar coloring.
                return (Ambient.GlobalAttributes.typeProp & (GalleryProp.OneSeries | GalleryProp.CustomLegend)) == 0
                    && !Ambient.GlobalAttributes.IsFlag(AttributesFlags.EachBar);
            }
        }

        /// <summary>
		/// Returns number of visible items.
		/// </summary>
        int ILegendItemCollection.CountVisible()
        {
            ScaleInfoBase scaleInfo = Ambient.ScaleInfo;

		    // Without any legend text every visible series is listed with a generated name, so the
		    // scale's count is used as it is.
		    if (!HasLegends)
                return scaleInfo.m_visibleSeriesCount;

		    int count = ((ILabelCollection)this).CountNotEmpty;
		    if (count == Count)
                return scaleInfo.m_visibleSeriesCount;

            // When every series is visible, the count is the number of non-empty texts.
            if (scaleInfo.m_visibleSeriesCount == scaleInfo.m_seriesCount && Count == scaleInfo.m_seriesCount)
                return count;

            int v = scaleInfo.m_visibleSeriesCount;
            // Walks from first to last series in either direction; multiplying by the sign makes
            // the <= test work for a reversed range such as 4 down to 0.
            for (int si = scaleInfo.m_firstSeries; 
                     si * scaleInfo.m_seriesSign <= scaleInfo.m_seriesSign * scaleInfo.m_lastSeries; 
                     si += scaleInfo.m_seriesSign)
                if (this[si].Visible && string.IsNullOrEmpty(this[si].Text))
                    v--;
            return v;
        }


        bool ILegendItemCollection.HasKeyLegends
        {
            get
            {
                return false;
            }
        }

        bool ILegendItemCollection.DrawLine(PaintMarkBase pmb)
        {
            return (pmb.m_dwTypeProp & GalleryProp.NeedPen) != 0
                   && !pmb.IsFlag(AttributesFlags.Show3D);
        }

        void ILegendItemCollection.BeforeLoop(PaintMarkBase pmb, bool reverse, bool legendReversed, ref bool detecting)
        {
            SyncWithData(Ambient.ScaleInfo.m_data);

            // Stacked or horizontal charts draw series in the opposite order, so a reversed legend
            // flips the direction again to keep the items lined up.
            if (legendReversed && (pmb.m_attributesThis.stacked != 0 || pmb.m_scaleInfo.m_bHorizontal))
                reverse = !reverse;

            if (reverse)
            {
                pmb.m_firstSeries = pmb.m_scaleInfo.m_seriesCount - 1;
                pmb.m_lastSeries = 0;
                pmb.m_seriesSign = -1;
            }
            else
            {
                pmb.m_firstSeries = 0;
                pmb.m_lastSeries = pmb.m_scaleInfo.m_seriesCount - 1;
                pmb.m_seriesSign = 1;
            }

            // Starts one step before the first series because GetLegendText moves forward before
            // it reads.
            pmb.m_currentSeries = pmb.m_firstSeries - pmb.m_seriesSign;
            pmb.m_currentPoint = -1;
        }
        
        void ILegendItemCollection.AfterLoop(PaintMarkBase pmb) 
        {
        }

        /// <summary>
		/// Returns information about the next legend item.
		/// </summary>
		/// <returns>True iff the next legend item was prepared for painting or 
		/// scanning.</returns>
		bool ILegendItemCollection.NextItem(PaintMarkBase pmb, bool reverse, 
			out string hintText, out string legendText, out ILegendBoxItem legendItem, out int itemIndex)
		{
			hintText = legendText = null;
            legendItem = null;
            itemIndex = -1;

			// The cursor already stands on the last series, so no items remain.
			if (pmb.m_currentSeries == pmb.m_lastSeries)
                return false;

            bool tmp;
            legendText = GetLegendText(ref pmb.m_currentSeries, pmb.m_seriesSign < 0, reverse, pmb.m_lastSeries, out tmp);
            // Every remaining series was hidden, so the loop ends without an item.
            if (tmp)
                return false;

            itemIndex = pmb.m_currentSeries;
            legendItem = this[pmb.m_currentSeries];
			
            // Hit detection needs only the index and the item, not the brushes and pens.
            if (pmb.m_bDetecting)
                return true;

            pmb.SelectSeries(pmb.m_currentSeries);

            // Galleries without markers, and 3D non-scatter galleries, show a rectangle as the
            // legend sample.
            if ((pmb.m_dwTypeProp & GalleryProp.Marker) == 0
                || (pmb.IsFlag(AttributesFlags.Show3D) && pmb.m_attributesThis.gallery != Gallery.Scatter))
                pmb.m_attributesThis.markerShape = MarkerShape.Rect;
                
            pmb.CreateGDIObjects(false);
            return true;
		}
		

        /// <summary>
        /// Returns extent of longest text in the legend box.
        /// </summary>
		/// <param name="iGraphics">Reference to <see cref="IGraphicsEx"/> 
		/// interface.</param>
		/// <param name="font">Font to be used for measuring.</param>
		/// <param name="bHasLegends">True iff legend has legends</param>
		/// <returns>The size of the longest text.</returns>
		Size ILegendItemCollection.GetTextExtent(IGraphicsEx iGraphics, Font font, 
            out bool bHasLegends, out Size SampleSize)
		{
            SampleSize = Size.Empty;
            
		    if (HasLegends)
                return ((ILabelCollection)this).GetTextExtent(iGraphics, font, true, out bHasLegends);
            
            bHasLegends = true;
			// The width is measured using the current Count, which gives an estimate of the
			// longest generated series name.
			return iGraphics.MeasureString(string.Format(Ambient.Culture, Ambient.GetStringFromTable("LegMask.Series"), Count), font).ToSize();
		}
        
		bool ILegendItemCollection.GetHighlightArgs(Chart chart, int index, HighlightEventArgs ha)
		{
			// Passing -1 as the point means the highlight covers the whole series.
			ha.Resolver = new SeriesPointResolver(chart, index, -1);
			return true;
		}
        #endregion
        #region ILabelCollection
		ILabelCollection ILegendItemCollection.Labels { get { return this; } }

        void ILabelCollection.Clear()
        {
            ClearText();
        }

        bool HasLegends
        {
            get
            {
                return ((ILabelCollection)this).CountNotEmpty != 0;
            }
        }

        private string GetLegendText(ref int index, bool reverse, bool reverseResults, int lastIndex, out bool bHidden)
        {
            int u = reverse ? -1 : 1;
            bHidden = false;

            // Moves one step at a time and skips invisible series unless reverseResults is set;
            // the series at lastIndex is the last one checked.
            while (index != lastIndex)
            {
                index += u;
                string text = this[index].Text;
                if (reverseResults || this[index].Visible)
                {
                    return !HasLegends
                        ? string.Format(Ambient.Culture, Ambient.GetStringFromTable("LegMask.Series"), (this[index].OriginalPosition + 1))
                        : text;
                }
            }

            bHidden = true;
            return null;
		}
        #endregion
        
		/// <summary>
        /// Returns an indexer that can be used to return a 
        /// <see cref="SeriesAttributes"/> object.
        /// </summary>
        public SeriesAttributes this[int index]
        {
            get
            {
                return (SeriesAttributes)base[index];
            }
        }
        /// <summary>
        /// Determines the equality of the SeriesAttributes Collection with another.
        /// </summary>
        public override bool Equals(object obj)
        {
            if(obj == null)
                return false;
            // Any two collections of this type are treated as equal, and this matches GetHashCode,
            // which depends only on the type.
            if(this.GetType().Equals(obj.GetType()))
                return true;
            return false;
        }
        /// <summary>
        /// Gets the HashCode of the SeriesAttributes Collection
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetType().GetHashCode();
        }
        /// <summary>
        /// Gets a string version of the SeriesAttributes Collection
        /// </summary>
        public override string ToString()
        {
            return "Series Attributes";
        }
    }
}
