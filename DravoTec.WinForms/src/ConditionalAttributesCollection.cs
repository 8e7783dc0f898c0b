using DravoTec.WinForms.Internal;
using System;
using System.Drawing;

namespace DravoTec.WinForms
{
	/// <summary>
	/// Converts ConditionalAttributes to PointAttributes by evaluating conditions by using chart data.
	/// </summary>
	public class ConditionalAttributesCollection : PointAttributesAwareCollection, ILegendItemCollection, IRequiresAmbient, IPersistable
	{
		// members ---------------------------------------------------------------------
		private PointAttributesCollection m_pointsDisplayed;
		private int m_UpdateSuspended;
		private bool m_showInLegend = true;
		
		public ConditionalAttributesCollection()
			: this(null, null) { }

		internal ConditionalAttributesCollection(IAmbient ambient, PointAttributesCollection pointsDisplayed)
			: base(ambient, RepaintFlags.RepaintAreas | RepaintFlags.Custom20 | RepaintFlags.FullRecalculations)
		{
			m_pointsDisplayed = pointsDisplayed;
		}

		void IPersistable.Serialize(bool loading, IPersistBase pers)
		{
			Serialize(loading);
			// The collection items are persisted first, then the legend flag, whose default is
			// true.
			pers.Serialize("ShowInLegend", ref m_showInLegend, true);
		}

		void IRequiresAmbient.SetAmbient(IAmbient ambient)
		{
			base.SetAmbient(ambient);
			// Once the chart is known, results are written into its Points collection rather than
			// the one given to the constructor.
			BindPointAttributes();
		}

		protected override object NewItem()
		{
			return new ConditionalAttributes();
		}

		bool ILegendItemCollection.ShowInLegend
		{
			get { return m_showInLegend; }
		}

		int ILegendItemCollection.CountVisible()
		{
			// Only labels that are not empty count toward the legend, and nothing counts when the
			// legend is hidden.
			return ShowInLegend ? ((ILabelCollection) this).CountNotEmpty : 0;
		}

		bool ILegendItemCollection.DrawLine(PaintMarkBase mark)
		{
			// A legend line is drawn only for gallery types that need a pen, and not when the mark
			// is drawn in 3D.
			return
				((mark.m_attributesThis.typeProp & GalleryProp.NeedPen) != 0) &&
				!mark.IsFlag(AttributesFlags.Show3D);
		}


		// private members -------------------------------------------------------------
		private bool Active 
		{
			// SuspendUpdate and ResumeUpdate nest by counting, so updates stay off until every
			// SuspendUpdate has a matching ResumeUpdate. An empty collection is also inactive, so
			// Recalculate does nothing rather than wiping Points.
			get { return (m_UpdateSuspended == 0) && (Count != 0); }
		}

		private void CheckConditions(IData data, ConditionalAttributesEventArgs e)
		{
			int i = 0;
			foreach (ConditionalAttributes condAttrs in this)
			{
				if (condAttrs.MatchesData(data, e.Series, e.Point))
				{
					e.Attributes = i;
					break;
				}
				++i;
			}
		}

		internal void UpdatePointAttributes(IData data, int nSeries, int nPoint)
		{
			if (! Active)
				return;

			ConditionalAttributesEventArgs args = new ConditionalAttributesEventArgs(nSeries, nPoint);
			// The first condition whose MatchesData returns true wins; later matches are ignored.
			// If none match, Attributes keeps the value set by the event args constructor, which
			// is not shown here.
			CheckConditions(data, args);
			((Chart) Ambient).OnConditionalAttributes(args);
			int result = args.Attributes;

			nSeries = args.Series;
			// The handler may have changed Point, so it is mapped again through GetPointIndex
			// rather than reusing the nPoint passed in.
			nPoint  = data.GetPointIndex(args.Point);

			// Any index outside 0..Count-1, including a negative "no match" value, clears that
			// point's stored attributes instead of throwing.
			if ((result >= 0) && (result < Count))
				m_pointsDisplayed[nSeries, nPoint] = this[result];
			else
				m_pointsDisplayed[nSeries, nPoint] = null;
		}

		/// <summary>Writes the conditional attributes that apply to the point of attributes into them.</summary>
		internal void ApplyConditions(AttributesBase attributes)
		{
			if (m_pointsDisplayed == null)
				return;
			PointAttributes applied = m_pointsDisplayed.GetAttributes(attributes.seriesIndex, attributes.pointIndex);
			if (applied != null)
				applied.Apply(attributes);
		}

		private void Repaint()
		{
			Repaint(RepaintFlags.RepaintAreas | RepaintFlags.FullRecalculations);
		}

		// public members --------------------------------------------------------------
		/// <include file='Include.xml' path='//Fx[@name="ConditionalAttributesCollection"]/ConditionalAttributesCollection[@name="Item"]/*'/>
		public new ConditionalAttributes this[int index]
		{
			get { return (ConditionalAttributes) base[index]; }
		}

		/// <summary>
		/// If true, conditional attributes are shown in a legend.
		/// </summary>
		public bool ShowInLegend
		{
			get { return m_showInLegend; }
			set 
			{ 
				m_showInLegend = value;
				Repaint();
			}
		}

		/// <summary>
		/// Applies the Condition property to all the data point in the Chart.Data collection and stores the conditional attributes to Chart.Points collection.
		/// </summary>
		public void Recalculate()
		{
			if (! Active ||
				(Ambient == null) ||
				(Ambient.ScaleInfo.m_data == null))
				return;

			// Stored styles are cleared first so a point that no longer matches does not keep a
			// stale style from the previous pass.
			m_pointsDisplayed.Clear();
			IData data = Ambient.ScaleInfo.m_data;
			int nSeries = data.Series;
			int nPoints = data.Points;
			// Points form the outer loop and series the inner loop. With 3 series and 4 points,
			// UpdatePointAttributes runs 12 times.
			for (int j = 0; j < nPoints; ++j)
			{
				for (int i = 0; i < nSeries; ++i)
				{
					UpdatePointAttributes(data, i, j);
				}
			}
			// The legend lists the conditions, so a full recalculation is requested only when they
			// are shown there; the areas are always repainted.
			if (m_showInLegend)
				Repaint();
			Repaint(RepaintFlags.RepaintAreas);
		}

		internal void BindPointAttributes()
		{
			if (Ambient == null)
				return;
			m_pointsDisplayed = ((Chart) Ambient).Points;
		}

		/// <summary>
		/// Suspends data updates. Use ResumeUpdate() to resume update.
		/// <para>This mechanism is typically used when updating both DataSM.Data and ConditionalAttributes at the same time.
		/// Calling SuspendUpdate() before updating data prevents from conditional attributes (which are based on data values) 
		/// applying the update before all the data are updated and recalculation invoking.</para>
		/// <para><seealso cref="ResumeUpdate"/>.</para>
		/// </summary>
		/// <example>The following example demonstrates how to populate Data and ConditionalAttributes synchronously before
		/// generating a chart display:
		/// <code>chart.ConditionalAttributes.SuspendUpdate();
		/// // update the data and the conditional attributes here
		/// chart.ConditionalAttributes.ResumeUpdate();
		/// chart.ConditionalAttributes.Recalculate();
		/// </code></example>
		public void SuspendUpdate()
		{
			// This must be paired with ResumeUpdate. Recalculate is not called on resume, so the
			// caller has to run it afterwards.
			m_UpdateSuspended++;
		}

		/// <summary>
		/// <para>Resumes data updates.</para>
		/// <para><seealso cref="SuspendUpdate"/>.</para>
		/// </summary>
		public void ResumeUpdate()
		{
			m_UpdateSuspended--;
		}

		// methods that wrap base's RepaintFlags ---------------------------------------
		/// <include file='Include.xml' path='//Fx[@name="ConditionalAttributesCollection"]/ConditionalAttributesCollection[@name="Clear"]/*'/>
		public override void Clear()
		{
			base.Clear();
			Repaint(RepaintFlags.InvalidateData);
			if (m_pointsDisplayed != null)
				m_pointsDisplayed.Clear();
		}

		/// <include file='Include.xml' path='//Fx[@name="ConditionalAttributesCollection"]/ConditionalAttributesCollection[@name="RemoveAt"]/*'/>
		public override void RemoveAt(int index)
		{
			base.RemoveAt(index);
			Repaint(RepaintFlags.InvalidateData);
			// When the last condition is removed, Recalculate would return early because the
			// collection is inactive, so the stored point styles are cleared directly.
			if (Count > 0)
				Recalculate();
			else
			if (m_pointsDisplayed != null)
				m_pointsDisplayed.Clear();
		}

		/// <include file='Include.xml' path='//Fx[@name="ConditionalAttributesCollection"]/ConditionalAttributesCollection[@name="Remove"]/*'/>
		public void Remove(ConditionalAttributes item)
		{
			base.Remove(item);
			Repaint(RepaintFlags.InvalidateData);
			if (Count > 0)
				Recalculate();
			else
			if (m_pointsDisplayed != null)
				m_pointsDisplayed.Clear();
		}

		/// <include file='Include.xml' path='//Fx[@name="ConditionalAttributesCollection"]/ConditionalAttributesCollection[@name="AddRange"]/*'/>
		public void AddRange(ConditionalAttributes[] items)
		{
			base.AddRange(items);
			Repaint(RepaintFlags.InvalidateData);
			Recalculate();
		}

		/// <include file='Include.xml' path='//Fx[@name="ConditionalAttributesCollection"]/ConditionalAttributesCollection[@name="Add"]/*'/>
		public void Add(ConditionalAttributes item)
		{
			base.Add(item);
			Repaint(RepaintFlags.InvalidateData);
			Recalculate();
		}

		/// <include file='Include.xml' path='//Fx[@name="ConditionalAttributesCollection"]/ConditionalAttributesCollection[@name="Insert"]/*'/>
		public void Insert(int index, ConditionalAttributes item)
		{
			base.Insert(index, item);
			Repaint(RepaintFlags.InvalidateData);
			Recalculate();
		}

		/// <include file='Include.xml' path='//Fx[@name="ConditionalAttributesCollection"]/ConditionalAttributesCollection[@name="CopyTo"]/*'/>
		public void CopyTo(ConditionalAttributes[] items, int index)
		{
			base.CopyTo(items, index);
		}
	}
}
