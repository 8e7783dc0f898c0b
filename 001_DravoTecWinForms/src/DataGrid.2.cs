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

		/// <summary>
		/// Draws the chart's values as a table: a header row with the point numbers, then one row
		/// per series with its name and its values in the value axis' format.
		/// </summary>
		protected override bool PaintClient(PaintBar paint, ref PaintInfo paintInfo)
		{
			Chart chart = m_ambient as Chart;
			if (chart == null || (paint & PaintBar.Client) == 0)
				return false;
			IGraphicsEx gx = paintInfo.gx;
			Rectangle client = paintInfo.rClient;
			DataValues data = chart.Data;
			Font cellFont = Font;
			int rowHeight = RowHeight(cellFont);
			int headerWidth = HeaderWidth(gx, chart, cellFont);
			int points = data.Points;
			int cellWidth = points == 0 ? 0 : Math.Max((client.Width - headerWidth) / points, 1);
			ValueFormat format = chart.AxisY.LabelsFormat;
			Color textColor = ((IAmbientDisplay)m_ambient).GetElementColor(ElementColor.Text);
			StringFormat right = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter };
			StringFormat left = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter };
			using (Brush brush = new SolidBrush(textColor))
			using (Pen pen = new Pen(((IAmbientDisplay)m_ambient).GetElementColor(ElementColor.GridColor)))
			{
				for (int row = 0; row <= data.Series; row++)
				{
					int y = client.Top + row * rowHeight;
					if (y >= client.Bottom)
						break;
					Rectangle header = new Rectangle(client.Left, y, headerWidth, rowHeight);
					if (row > 0)
						gx.DrawString(chart.Series[row - 1].ToString(), cellFont, brush, header, left);
					for (int point = 0; point < points; point++)
					{
						Rectangle cell = new Rectangle(client.Left + headerWidth + point * cellWidth, y, cellWidth, rowHeight);
						string text = row == 0 ? (point + 1).ToString(chart.Culture) : CellText(data, row - 1, point, format);
						gx.DrawString(text, cellFont, brush, new RectangleF(cell.X, cell.Y, cell.Width - 2, cell.Height), right);
						gx.DrawLine(pen, cell.Left, y, cell.Left, y + rowHeight);
					}
					gx.DrawLine(pen, client.Left, y + rowHeight - 1, client.Right, y + rowHeight - 1);
				}
			}
			right.Dispose();
			left.Dispose();
			return true;
		}

		/// <summary>A value as the value axis writes it; a hidden value is an empty cell.</summary>
		private static string CellText(DataValues data, int series, int point, ValueFormat format)
		{
			double value = data[series, point];
			return DataValues.IsHiddenValue(value) ? string.Empty : format.FormatNumber(value);
		}

		private static int RowHeight(Font font)
		{
			return font.Height + ScaleInfoBase.LogicalToScreen(4);
		}

		private static int HeaderWidth(IGraphicsEx gx, Chart chart, Font font)
		{
			int width = 0;
			for (int series = 0; series < chart.Data.Series; series++)
				width = Math.Max(width, (int)Math.Ceiling(gx.Graphics.MeasureString(chart.Series[series].ToString(), font).Width));
			return width + ScaleInfoBase.LogicalToScreen(8);
		}

		/// <summary>The grid asks for a header row and a row per series, across the width it is given.</summary>
		protected override int OnBarEvent(BarEvent barEvent, object param)
		{
			switch (barEvent)
			{
				case BarEvent.BestSize:
				{
					Chart chart = m_ambient as Chart;
					BarBestSize size = (BarBestSize)param;
					int rows = chart == null ? 1 : chart.Data.Series + 1;
					size.size = new Size(size.sizeAvail.Width, rows * RowHeight(Font) + 1);
					break;
				}
			}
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
