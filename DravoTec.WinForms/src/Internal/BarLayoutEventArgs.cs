/*
 * Carries the state of one adornment layout pass. The constructor starts the working, full and
 * draw rectangles from the same input rectangle. ApplyLayout then commits the working rectangle as
 * the draw rectangle.
 */
using System;
using System.Drawing;
namespace DravoTec.WinForms.Internal
{
	public sealed class BarLayoutEventArgs : System.EventArgs
	{
		public IAdornment		m_adornment;
		public IAdornmentHost	m_host;
		public Rectangle		m_rect;
		public Rectangle		m_rectBack;
		public Rectangle		m_rectFull;
		public Rectangle		m_rectDraw;
		public IGraphicsEx		m_gx;
		public Rectangle		m_rectLastBar, m_rectLastBarClient;
		public bool				m_bCalcDraw, m_bFixDraw;
		public LayoutFlag       m_flags;

		public BarLayoutEventArgs(IAdornment adornment, IAdornmentHost host, ref Rectangle r, IGraphicsEx gx, LayoutFlag flags)		
		{
			m_adornment = adornment;
			m_host = host;
			m_rectDraw = r;
			m_rect = r;
			m_rectFull = r;
			m_gx = gx;
			m_bFixDraw = true;
			m_bCalcDraw = true;
			m_flags = flags;
		}

		/// <summary>
		/// Copies m_rect into m_rectDraw and clears m_bCalcDraw. If m_bFixDraw is still set and an
		/// adornment exists, the adornment recalculates m_rect in place, using a copy of m_rect as
		/// the full rectangle.
		/// </summary>
		internal void ApplyLayout()
		{
			m_rectDraw = m_rect;
			m_bCalcDraw = false;
			if(m_bFixDraw && m_adornment != null)
			{
				Rectangle rFull = m_rect;
				m_adornment.RecalcLayout(AdornmentItem.Normal, ref m_rect, ref rFull, 1);
			}
		}
	};
}
