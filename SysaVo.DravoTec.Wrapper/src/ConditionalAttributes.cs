/*
 * Wraps a library ConditionalAttributes object so it can be used as PointAttributes while also
 * exposing its condition, legend text and series. The same library object is handed to the base as
 * PointAttributes and kept here in a typed field, so changes made through either view land on one
 * object.
 */
using SysaVo.DravoTec.Wrapper.Base;
using SysaVo.DravoTec.Wrapper.Attributes;
using SysaVo.DravoTec.Wrapper.Internal;

namespace SysaVo.DravoTec.Wrapper
{
	/// <summary>
	/// Summary description for ConditionalAttributes.
	/// </summary>
	public class ConditionalAttributes: PointAttributes, IWrapperObject<global::DravoTec.WinForms.ConditionalAttributes>
	{
		#region Private members
		private global::DravoTec.WinForms.ConditionalAttributes m_attributes;
		#endregion
		#region ctor
		/// <summary>
		/// The base receives the object cast to PointAttributes, and m_attributes keeps the typed
		/// reference needed for Condition and Series.
		/// </summary>
		public ConditionalAttributes(global::DravoTec.WinForms.ConditionalAttributes attributes): base((global::DravoTec.WinForms.PointAttributes)attributes)
		{
			m_attributes = attributes;
		}

		public ConditionalAttributes(): this(new global::DravoTec.WinForms.ConditionalAttributes()){;}
		#endregion

		/// <summary></summary>
		public global::DravoTec.WinForms.ConditionalAttributes DravoTec7Object
		{
			get { return m_attributes; }
		}
		/// <summary></summary>
		public Condition Condition
		{
			// Each read returns a new wrapper around the live condition, so edits made through it
			// reach this object.
			get { return new Condition(m_attributes.Condition); }
			set
			{
				// The value's fields are copied one by one into the existing condition rather than
				// replacing it; a null value throws NullReferenceException before anything is
				// copied.
				m_attributes.Condition.Active = value.DravoTec7Object.Active;
				m_attributes.Condition.DataElement = value.DravoTec7Object.DataElement;
				m_attributes.Condition.From = value.DravoTec7Object.From;
				m_attributes.Condition.FromOpen = value.DravoTec7Object.FromOpen;
				m_attributes.Condition.Inverse = value.DravoTec7Object.Inverse;
				m_attributes.Condition.To = value.DravoTec7Object.To;
				m_attributes.Condition.ToOpen = value.DravoTec7Object.ToOpen;
			}
		}
		/// <summary></summary>
		public string Legend
		{
			// Legend reads and writes the Text property of the PointAttributes view of the same
			// object.
			get { return ((global::DravoTec.WinForms.PointAttributes)m_attributes).Text; }
			set { ((global::DravoTec.WinForms.PointAttributes)m_attributes).Text = value; }
		}
		/// <summary></summary>
		public int Series
		{
			get { return m_attributes.Series; }
			set { m_attributes.Series = value; }
		}
	}
}
