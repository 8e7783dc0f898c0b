/*
 * Presents a library ConditionalAttributesCollection as a wrapper collection that keeps no cached
 * items: each stored item is wrapped again on access. Adding creates a new attributes wrapper,
 * puts its library object into the collection and returns the wrapper. Legend visibility,
 * recalculation and update suspension are forwarded unchanged.
 */
using SysaVo.DravoTec.Wrapper;
using SysaVo.DravoTec.Wrapper.Internal;

namespace SysaVo.DravoTec.Wrapper
{
	/// <summary>
	/// Summary description for ConditionalAttributesCollection.
	/// </summary>
	public class ConditionalAttributesCollection: RefBaseDisplayCollection<global::DravoTec.WinForms.ConditionalAttributesCollection, ConditionalAttributes, global::DravoTec.WinForms.ConditionalAttributes>
	{
		#region Ctor
		/// <summary></summary>
		public ConditionalAttributesCollection(global::DravoTec.WinForms.ConditionalAttributesCollection collection) : base(collection)
		{}
		#endregion
		#region Internals
		/// <summary>
		/// Used by the base collection to turn each stored library item into a fresh wrapper, for
		/// example while copying into an array.
		/// </summary>
		internal override ConditionalAttributes CreateItem(global::DravoTec.WinForms.ConditionalAttributes item)
		{
			return new ConditionalAttributes(item);
		}
		#endregion
		#region Overrides
		protected override ConditionalAttributes AddWrappedItem()
		{
			// The fresh attributes object gets Border.UseForLines set to true by the
			// PointAttributes constructor before it is added.
			ConditionalAttributes attributes = new ConditionalAttributes();
			m_object.Add(attributes.DravoTec7Object);
			return attributes;
		}
		#endregion

		#region Properties

		/// <summary></summary>
		public bool UserLegend
		{
			// UserLegend is stored as the collection's ShowInLegend flag.
			get { return m_object.ShowInLegend; }
			set { m_object.ShowInLegend = value; }
		}
		#endregion
		#region Methods
		/// <summary></summary>
		public void Recalculate()
		{
			m_object.Recalculate();
		}
		/// <summary></summary>
		public void RefreshLegend()
		{}
		/// <summary></summary>
		public void ResumeUpdate()
		{
			m_object.ResumeUpdate();
		}
		/// <summary></summary>
		public void SuspendUpdate()
		{
			// Forwarded as is; pair each call with ResumeUpdate.
			m_object.SuspendUpdate();
		}
		#endregion
	}
}
