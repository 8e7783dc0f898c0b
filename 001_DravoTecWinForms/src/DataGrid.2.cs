// The data grid bar: the rest of DataGrid, written from its callers and the legend box beside it.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DravoTec.WinForms.Internal;
using DravoTec.WinForms.Internal.Highlight;

namespace DravoTec.WinForms
{
	public sealed partial class DataGrid
	{
		private IAmbient m_ambient;
		private Font font;
		internal HighlightDataGridAttributes highlightAttributes;

		public DataGrid() : this(null)
		{
		}

		internal DataGrid(IAmbient ambient) : base(ElementColor.DataGridColor)
		{
			m_ambient = ambient;
			highlightAttributes = new HighlightDataGridAttributes(this);
			Dock = DockArea.Bottom;
			Border = DockBorder.Soft;
		}

		/// <summary>The font of the cells; by default the chart's font.</summary>
		public Font Font
		{
			get { return font ?? (m_ambient != null ? ((IAmbientDisplay)m_ambient).AmbientFont : Control.DefaultFont); }
			set { font = value; Repaint(); }
		}

		/// <summary>Fills a highlighted cell and gives the bold font and highlight text colour.</summary>
		internal static void DrawCellStyle(IGraphicsEx gx, Rectangle rect, ref Font font, ref Color color, HighlightPaintContext hm)
		{
			gx.FillRectangle(SystemBrushes.Highlight, rect);
			color = SystemColors.HighlightText;
			font = new Font(font, font.Style | FontStyle.Bold);
		}

		/// <summary>The grid has no per-cell attributes; cells keep the grid's font and colour.</summary>
		internal bool ApplyCellAttributes(IGraphicsEx gx, int row, int column, Rectangle rect, ref Font font, ref Color color)
		{
			return false;
		}

		/// <summary>Draws the series marker at the left of a row header cell.</summary>
		internal void PaintMarker(MarkerPainter painter, Rectangle rect, int spacing, bool selected)
		{
			int size = Math.Max(2, rect.Height / 2 - spacing);
			painter.DrawMarker(rect.X + spacing + size, rect.Y + rect.Height / 2, 0, size);
		}

		void IRequiresAmbient.SetAmbient(IAmbient ambient)
		{
			m_ambient = ambient;
		}

		void IPersistable.Serialize(bool saving, IPersistBase persist)
		{
			Serialize(saving, persist);
		}

		protected override bool PaintClient(PaintBar paint, ref PaintInfo paintInfo)
		{
			return false;
		}

		protected override int OnBarEvent(BarEvent barEvent, object param)
		{
			return 0;
		}

		protected override DockBorder DefaultDockBorder
		{
			get { return DockBorder.Soft; }
		}

		protected override DockArea DefaultDock
		{
			get { return DockArea.Bottom; }
		}

		protected override bool DefaultVisible
		{
			get { return false; }
		}

		public override string ToString()
		{
			return "Data Grid";
		}

		void IScrollBarContainer.UpdateScrollPosition(EmbeddedScrollBar scrollBar)
		{
		}

		bool IDockableBarMouse.OnMouseDown(MouseEventArgs e) { return false; }
		bool IDockableBarMouse.OnMouseMove(MouseEventArgs e) { return false; }
		bool IDockableBarMouse.OnMouseUp(MouseEventArgs e) { return false; }
		void IDockableBarMouse.OnMouseLeave() { }
		void IDockableBarMouse.OnMouseEnter() { }
		void IDockableBarMouse.OnMouseHover() { }
		void IDockableBarMouse.OnCancel() { }

		IHitTestElement IHitTest.HitTest(int x, int y)
		{
			return this;
		}

		bool IHighlightSource.IsHighlight(Chart chart, Point target, HighlightEventArgs he)
		{
			return false;
		}

		void IHighlightSource.ResetMouse()
		{
		}

		void IHighlightTarget.OnHighlight(object sender, HighlightEventArgs e)
		{
			Repaint();
		}

		HitType IHitTestElement.HitType
		{
			get { return HitType.None; }
		}

		object IHitTestElement.ContextData
		{
			get { return null; }
		}

		int IUIObject.GetCommandMenu()
		{
			return 0;
		}

		void IUIObject.OnCommandEvent(object sender, CommandsEventArgs e, ref bool handled)
		{
		}

		string IUIObject.GetString(UIString which)
		{
			return which == UIString.Id ? GetId() : null;
		}

		object IUIObject.GetValue(UIValue which)
		{
			return null;
		}

		bool IUIObject.MouseTrack(int x, int y)
		{
			return false;
		}
	}
}
