/*
 * Wraps one library axis section, adding its colour, font style and From/To range to the grid
 * settings of AxisSectionBase, and decides which library sections count as sections rather than
 * stripes.
 */
using System;
using System.Drawing;

namespace SysaVo.DravoTec.Wrapper
{
	public class AxisSection : AxisSectionBase , Internal.IWrapperObject<global::DravoTec.WinForms.AxisSection>
	{
		public AxisSection (global::DravoTec.WinForms.AxisSection axisSection) : base(axisSection)
		{
			m_axisSection = axisSection;
		}
		
		/// <summary>
		/// Creates a new library section; the typed reference is read back from m_object after the
		/// base constructor has stored it.
		/// </summary>
		public AxisSection() : base(new global::DravoTec.WinForms.AxisSection())
		{m_axisSection = (global::DravoTec.WinForms.AxisSection) this.m_object;}

		#region IWrapperObject Implementation
		public global::DravoTec.WinForms.AxisSection DravoTec7Object
		{
			get {return m_axisSection;}
		}
		#endregion
		public Color BackColor
		{
			get { return m_axisSection.BackColor; }
			set { m_axisSection.BackColor = value; }
		}

		public FontStyle FontStyle
		{
			get { return m_axisSection.FontStyle; }
			set { m_axisSection.FontStyle = value; }
		}

		public Double From
		{
			get { return m_axisSection.From; }
			set { m_axisSection.From = value; }
		}

		public Double To
		{
			get { return m_axisSection.To; }
			set { m_axisSection.To = value; }
		}

		#region Private members
		private global::DravoTec.WinForms.AxisSection m_axisSection = null;

		#endregion

		#region Static Methods

		/// <summary>
		/// A section with both major and minor grids hidden counts as a stripe; one visible grid is
		/// enough to make it a section.
		/// </summary>
		internal static bool IsSection(global::DravoTec.WinForms.AxisSection section)
		{
			// Hide Stripe from Section collections
			if (!section.Grids.Major.Visible && !section.Grids.Minor.Visible) 
			{
				return false;
			}
			return true;
		}
		internal static bool IsStripe(global::DravoTec.WinForms.AxisSection section)
		{
			return (!AxisSection.IsSection(section));
		}

		#endregion
	}
}
