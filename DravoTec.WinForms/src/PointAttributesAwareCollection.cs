/*
 * Serves as the base for collections whose items each become one legend entry. A legend painter
 * drives them through ILegendItemCollection, keeping its position in PaintMarkBase's series cursor
 * fields. BeforeLoop must run first to set the range and direction. Repeated NextItem calls then
 * yield one item each until the cursor passes the last index.
 */
using DravoTec.WinForms.Internal;
using System.Drawing;

namespace DravoTec.WinForms
{
	/// <summary>
	/// Base class for point attributes aware collections
	/// </summary>
	public abstract class PointAttributesAwareCollection : LabelAwareCollection, ILegendItemCollection, IRequiresAmbient
	{
		// constructor
		protected PointAttributesAwareCollection(IAmbient ambient, RepaintFlags repaintFlags)
			: base(ambient, true, repaintFlags) { }

		// ILegendItemCollection interface implementation -----------
		void IRequiresAmbient.SetAmbient(IAmbient ambient)
		{
			base.SetAmbient(ambient);
		}

		bool ILegendItemCollection.ShowInLegend
		{
			get { return Count != 0; }
		}

		int ILegendItemCollection.CountVisible()
		{
			return Count;
		}

		void ILegendItemCollection.BeforeLoop(PaintMarkBase mark, bool nonOut, bool createGDIObjects, ref bool createdGDI)
		{
			PointAttributesAwareCollection me = this;
			mark.m_firstSeries = 0;
			// Example with Count 3: first is 0, last is 2, sign is +1 and current is -1, so
			// NextItem yields 0, 1, 2. With nonOut the values swap to first 2, last 0, sign -1 and
			// current 3, giving 2, 1, 0. An empty collection leaves both last and current at -1,
			// so nothing is yielded.
			mark.m_lastSeries = me.Count - 1;
			if (nonOut)
			{
				PersistenceHelper.Swap(ref mark.m_firstSeries, ref mark.m_lastSeries);
			}
			mark.m_seriesSign = nonOut ? -1 : 1;
			mark.m_currentSeries = mark.m_firstSeries - mark.m_seriesSign;
		}

		void ILegendItemCollection.AfterLoop(PaintMarkBase mark)
		{
		}

		bool ILegendItemCollection.NextItem(PaintMarkBase mark, bool skipOut, out string extra, out string name, out ILegendBoxItem legendBoxItem, out int index)
		{
			name = null;
			extra = null;
			legendBoxItem = null;
			index = -1;
	        if (mark.m_currentSeries == mark.m_lastSeries)
				return false;

			mark.m_currentSeries += mark.m_seriesSign;
			index = mark.m_currentSeries;

			// The shared base attributes are cloned before this item's attributes are applied, so
			// each entry starts from the same base and no entry's changes leak into the next.
			mark.m_attributesThis = mark.m_attributes.Clone();
			ILegendItem attributesTmp = (ILegendItem) this[mark.m_currentSeries];

			attributesTmp.Attributes.Apply(mark.m_attributesThis);
			name = mark.m_attributesThis.text;
			legendBoxItem = attributesTmp;

			if (mark.m_modeHighlight != HighlightModes.None)
			{
				HighlightState state = mark.m_highlightManager.GetState(HighlightType.Attributes, attributesTmp.Attributes);
				mark.ApplyHighlight(state);
			}

			Link link = (Link) attributesTmp.Attributes.GetAttribute(AttributeCode.Link, false);
			if (link != null)
				mark.m_gx.CurrentObject = attributesTmp.Attributes;

			mark.CreateGDIObjects(false);
			return true;
		}

		Size ILegendItemCollection.GetTextExtent(IGraphicsEx gfx, Font font, out bool useHtml, out Size size)
		{
			// Only the return value carries the text extent from the label collection. The out
			// size is always left empty.
			size = Size.Empty;
			return ((ILabelCollection) this).GetTextExtent(gfx, font, false, out useHtml);
		}

		bool ILegendItemCollection.GetHighlightArgs(Chart chart, int index, Internal.Highlight.HighlightEventArgs args)
		{
			args.Resolver = new Internal.Highlight.PointAttributesResolver(chart, ((ILegendItem) this[index]).Attributes);
			return true;
		}

		bool ILegendItemCollection.HasKeyLegends
		{
			get { return false; }
		}

		bool ILegendItemCollection.DrawLine(PaintMarkBase mark)
		{
			return false;
		}


		ILabelCollection ILegendItemCollection.Labels
		{
			get { return this; }
		}


	}
}
