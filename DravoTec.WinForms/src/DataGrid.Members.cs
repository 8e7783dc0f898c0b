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
		private bool readOnly = true, showHeader = true, showHiddenSeries, showMarkers, hideXValues, xValuesAsHeaders, useRawData;
		private Color textColorHeader = Color.Empty, textColorData = Color.Empty, textColorDataAlternate = Color.Empty;
		private Color backColorHeader = Color.Empty, backColorDataAlternate = Color.Empty;
		private Color horizontalGridColor = Color.Empty, verticalGridColor = Color.Empty;
		private Interlaced interlaced;
		private ContentLayout contentLayout = ContentLayout.Spread;
		private short maxSizePercentage = 50;
		private int scrollPosition, scrollSize;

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

		/// <summary>The grid only shows the values; the user may not edit them when set.</summary>
		[DefaultValue(true)]
		public bool ReadOnly { get { return readOnly; } set { readOnly = value; } }
		/// <summary>The first row, with the point numbers (or X values), is shown.</summary>
		[DefaultValue(true)]
		public bool ShowHeader { get { return showHeader; } set { showHeader = value; Relayout(); } }
		/// <summary>Series that are not visible in the chart get a row too.</summary>
		[DefaultValue(false)]
		public bool ShowHiddenSeries { get { return showHiddenSeries; } set { showHiddenSeries = value; Relayout(); } }
		/// <summary>A series' row begins with a mark of its colour.</summary>
		[DefaultValue(false)]
		public bool ShowMarkers { get { return showMarkers; } set { showMarkers = value; Repaint(); } }
		/// <summary>With X values, the grid shows no row of them.</summary>
		[DefaultValue(false)]
		public bool HideXValues { get { return hideXValues; } set { hideXValues = value; Relayout(); } }
		/// <summary>With X values, the header row shows them in place of the point numbers.</summary>
		[DefaultValue(false)]
		public bool XValuesAsHeaders { get { return xValuesAsHeaders; } set { xValuesAsHeaders = value; Relayout(); } }
		/// <summary>The values as they were given, before the chart compacted them.</summary>
		[DefaultValue(false)]
		public bool UseRawData { get { return useRawData; } set { useRawData = value; Repaint(); } }
		public Color TextColorHeader { get { return textColorHeader; } set { textColorHeader = value; Repaint(); } }
		public Color TextColorData { get { return textColorData; } set { textColorData = value; Repaint(); } }
		public Color TextColorDataAlternate { get { return textColorDataAlternate; } set { textColorDataAlternate = value; Repaint(); } }
		public Color BackColorHeader { get { return backColorHeader; } set { backColorHeader = value; Repaint(); } }
		public Color BackColorDataAlternate { get { return backColorDataAlternate; } set { backColorDataAlternate = value; Repaint(); } }
		public Color HorizontalGridColor { get { return horizontalGridColor; } set { horizontalGridColor = value; Repaint(); } }
		public Color VerticalGridColor { get { return verticalGridColor; } set { verticalGridColor = value; Repaint(); } }
		/// <summary>Every other row (Horizontal) or column (Vertical) takes the alternate colours.</summary>
		[DefaultValue(Interlaced.None)]
		public Interlaced Interlaced { get { return interlaced; } set { interlaced = value; Repaint(); } }
		/// <summary>Where the cells sit across the bar; Spread shares the whole width among them.</summary>
		[DefaultValue(ContentLayout.Spread)]
		public ContentLayout ContentLayout { get { return contentLayout; } set { contentLayout = value; Repaint(); } }
		/// <summary>The most of the chart's height, in percent, the grid takes.</summary>
		[DefaultValue(50)]
		public short MaxSizePercentage { get { return maxSizePercentage; } set { maxSizePercentage = Math.Max((short)1, Math.Min((short)100, value)); Relayout(); } }
		/// <summary>The first point shown.</summary>
		[DefaultValue(0)]
		public int ScrollPosition { get { return scrollPosition; } set { scrollPosition = Math.Max(0, Math.Min(value, scrollSize)); Repaint(); } }
		/// <summary>How many points lie beyond the last painted column (the range of ScrollPosition).</summary>
		[Browsable(false)]
		public int ScrollSize { get { return scrollSize; } }
		public HighlightDataGridAttributes Highlight { get { return highlightAttributes; } }

		private void Relayout()
		{
			if (m_ambient != null)
				m_ambient.InvalidateComponents(RepaintFlags.Layout | RepaintFlags.Paint);
		}

		/// <summary>The series that get a row.</summary>
		private System.Collections.Generic.List<int> RowSeries(Chart chart)
		{
			var rows = new System.Collections.Generic.List<int>();
			for (int series = 0; series < chart.Data.Series; series++)
				if (showHiddenSeries || series >= chart.Series.Count || chart.Series[series].Visible)
					rows.Add(series);
			return rows;
		}

		/// <summary>The grid has a row of X values when the data has them and neither option hides it.</summary>
		private bool XRow(Chart chart)
		{
			return chart.Data.X.HasData && !hideXValues && !xValuesAsHeaders;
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
			System.Collections.Generic.List<int> rows = RowSeries(chart);
			// Row -1 is the header, -2 the X values, then the series.
			var lines = new System.Collections.Generic.List<int>();
			if (showHeader)
				lines.Add(-1);
			if (XRow(chart))
				lines.Add(-2);
			lines.AddRange(rows);
			int first = Math.Min(scrollPosition, Math.Max(points - 1, 0));
			int minCell = ScaleInfoBase.LogicalToScreen(40);
			int cellWidth = points == 0 ? 0 : Math.Max((client.Width - headerWidth) / points, 1);
			if (contentLayout != ContentLayout.Spread || cellWidth < minCell)
				cellWidth = Math.Max(cellWidth, Math.Min(minCell, Math.Max(client.Width - headerWidth, 1)));
			int shown = cellWidth == 0 ? 0 : Math.Max(Math.Min(points - first, (client.Width - headerWidth) / cellWidth), points == 0 ? 0 : 1);
			scrollSize = Math.Max(points - shown, 0);
			int tableWidth = headerWidth + shown * cellWidth;
			int left = contentLayout == ContentLayout.Center ? client.Left + Math.Max((client.Width - tableWidth) / 2, 0)
				: contentLayout == ContentLayout.Far ? client.Left + Math.Max(client.Width - tableWidth, 0) : client.Left;
			ValueFormat format = chart.AxisY.LabelsFormat;
			ValueFormat formatX = chart.AxisX.LabelsFormat;
			IAmbientDisplay display = m_ambient;
			Color textColor = display.GetElementColor(ElementColor.Text);
			Color gridColor = display.GetElementColor(ElementColor.GridColor);
			StringFormat right = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter };
			StringFormat leftFormat = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter };
			using (Pen hPen = new Pen(horizontalGridColor.IsEmpty ? gridColor : horizontalGridColor))
			using (Pen vPen = new Pen(verticalGridColor.IsEmpty ? gridColor : verticalGridColor))
			{
				for (int line = 0; line < lines.Count; line++)
				{
					int y = client.Top + line * rowHeight;
					if (y >= client.Bottom)
						break;
					int row = lines[line];
					bool header = row == -1;
					int dataLine = line - (showHeader ? 1 : 0);
					Rectangle rowRect = new Rectangle(left, y, tableWidth, rowHeight);
					if (header && !backColorHeader.IsEmpty)
						using (SolidBrush back = new SolidBrush(backColorHeader))
							gx.FillRectangle(back, rowRect);
					else if (!header && interlaced == Interlaced.Horizontal && dataLine % 2 == 1 && !backColorDataAlternate.IsEmpty)
						using (SolidBrush back = new SolidBrush(backColorDataAlternate))
							gx.FillRectangle(back, rowRect);
					Rectangle headerCell = new Rectangle(left, y, headerWidth, rowHeight);
					Color rowText = header ? (textColorHeader.IsEmpty ? textColor : textColorHeader)
						: interlaced == Interlaced.Horizontal && dataLine % 2 == 1 && !textColorDataAlternate.IsEmpty ? textColorDataAlternate
						: textColorData.IsEmpty ? textColor : textColorData;
					using (Brush brush = new SolidBrush(rowText))
					{
						if (row >= 0)
						{
							Rectangle name = headerCell;
							if (showMarkers)
							{
								int size = Math.Max(rowHeight / 2, 2);
								using (SolidBrush mark = new SolidBrush(chart.GetPaletteColor(row)))
									gx.FillRectangle(mark, new Rectangle(headerCell.Left + 2, y + (rowHeight - size) / 2, size, size));
								name = new Rectangle(headerCell.Left + size + 4, y, headerCell.Width - size - 4, rowHeight);
							}
							gx.DrawString(chart.Series[row].ToString(), cellFont, brush, name, leftFormat);
						}
						for (int column = 0; column < shown; column++)
						{
							int point = first + column;
							Rectangle cell = new Rectangle(left + headerWidth + column * cellWidth, y, cellWidth, rowHeight);
							if (!header && interlaced == Interlaced.Vertical && column % 2 == 1 && !backColorDataAlternate.IsEmpty)
								using (SolidBrush back = new SolidBrush(backColorDataAlternate))
									gx.FillRectangle(back, cell);
							// A point's header is its label, or its number where it has none.
							string label = header ? chart.AxisX.Labels[point] : null;
							string text = header ? (xValuesAsHeaders && data.X.HasData ? CellText(data.X[0, point], formatX) : string.IsNullOrEmpty(label) ? (point + 1).ToString(chart.Culture) : label)
								: row == -2 ? CellText(data.X[0, point], formatX) : CellText(data[row, point], format);
							gx.DrawString(text, cellFont, brush, new RectangleF(cell.X, cell.Y, cell.Width - 2, cell.Height), right);
							gx.DrawLine(vPen, cell.Left, y, cell.Left, y + rowHeight);
						}
					}
					gx.DrawLine(hPen, left, y + rowHeight - 1, left + tableWidth, y + rowHeight - 1);
				}
			}
			right.Dispose();
			leftFormat.Dispose();
			return true;
		}

		/// <summary>A value as its axis writes it; a hidden value is an empty cell.</summary>
		private static string CellText(double value, ValueFormat format)
		{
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
					int rows = chart == null ? 1 : RowSeries(chart).Count + (showHeader ? 1 : 0) + (XRow(chart) ? 1 : 0);
					int height = rows * RowHeight(Font) + 1;
					if (chart != null && chart.Height > 0)
						height = Math.Min(height, chart.Height * maxSizePercentage / 100);
					size.size = new Size(size.sizeAvail.Width, height);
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
