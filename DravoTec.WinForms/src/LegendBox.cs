/*
 * Measures, lays out, paints and hit-tests chart legend entries inside a dockable bar. Layout is
 * lazy: setters and dock or size events set LegendFlags.Layout. RecalcLayout is reached from
 * BestSize, PaintClient or GetCompactDisplaySizeAndLayout; it measures every active legend
 * collection into shared cell-size fields and then derives a row and column grid with
 * CalcRowsAndCols. PaintLegend walks the same active collections in the same order, filling cells
 * left to right and then down. ResolveAttribute reverses that placement to turn a point into a
 * collection and item index for highlighting and hit testing. Many members dereference m_ambient,
 * so an ambient must be supplied first, either through the internal constructor or through
 * IRequiresAmbient.SetAmbient.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using DravoTec.WinForms.Internal;
using DravoTec.WinForms.Internal.Highlight;

namespace DravoTec.WinForms
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[ToolboxItem(false)]
	public sealed class LegendBox : DockableBar, IRequiresAmbient, IPersistable, IUIObject, IHitTest, IUIObjPaint,
		IDockableBarMouse, IHighlightSource, IHighlightTarget
	{
		/// <summary>
		/// Margins are logical units and go through ScaleInfo.LogicalToPhysical before use.
		/// DefaultBorderMargin is applied as ExternalGap.
		/// </summary>
		const int DefaultMarginX = 5, DefaultMarginY = 7,
			DefaultBorderMargin = 10;
		/// <summary>
		/// A multiplier on font height, so 2 gives an interline gap of one full font height:
		/// fontHeight * (2 - 1).
		/// </summary>
		const double DefaultLineSpacing = 2d;

		/// <summary>
		/// A bit tested against persist.FileContents; when it is set, Serialize neither stores nor
		/// loads the Highlight object.
		/// </summary>
		const int FileContentsNoHighlight = 8388608;
		/// <summary>
		/// GetCommandMenu adds the numeric Dock value to this base to pick the dock command to
		/// check.
		/// </summary>
		const int DockCommandBase = (int)CommandId.ToolLeft;
		/// <summary>
		/// Value that GetCommandMenu returns after marking the current dock command.
		/// </summary>
		const int LegendBoxCommandMenu = 99;

		// property values
		IAmbient m_ambient;
		/// <summary>
		/// Layout results written by RecalcLayout and MeasureItems and read by sizing, painting and
		/// hit testing. After RecalcLayout, m_nItemWidth already includes m_nKeyItemWidth and
		/// m_nItemHeight already includes m_nInterline.
		/// </summary>
		int m_nItemCount, m_nKeyItemWidth, m_nCols, m_nRows, m_nItemWidth, m_nItemHeight;
		/// <summary>
		/// Pixel sizes from the last layout: extra space below each row, the width of "o" but at
		/// least 8, and half the font height.
		/// </summary>
		int m_nInterline, m_nGap, m_nSymbol;
		LegendBoxStyles m_style;
		AmbientColor m_ambientTextColor;
		AmbientFont m_ambientFont;
		ContentLayout m_layout;

		/// <summary>
		/// Layout asks for a remeasure before the next size or paint. DockChanged holds a dock
		/// change until the next ChangeClient event turns it into a layout request.
		/// </summary>
		LegendFlags m_flag;

		/// <summary>
		/// The client area less the margins at the last paint; ResolveAttribute tests points
		/// against it so hits match what was drawn.
		/// </summary>
		Rectangle m_rectMargins;

		CustomLegendItemCollection m_items;
		LegendItemAttributesCollection m_itemAttributes;

		int m_nMarginX, m_nMarginY;
		/// <summary>
		/// Set by HitTest and null when nothing was hit; HitType and ContextData are both derived
		/// from it.
		/// </summary>
		SeriesPointIndex m_index;
		double m_lineSpacing;

		HighlightLegendAttributes m_highlight;

#region Constructors

		/// <summary>
		/// Creates a new legend box.
		/// </summary>
		public LegendBox(): this(null)
		{
		}

		/// <summary>
		/// Creates skeleton legend with no ambient.
		/// </summary>
		/// <param name="ambient">The ambient for this legend box.</param>
		internal LegendBox(IAmbient ambient) : base(ElementColor.LegendBoxPaletteStart)
		{
			m_ambient = ambient;
			m_style = LegendBoxStyles.ShowMenu;
			m_layout = ContentLayout.Center;
			m_ambientTextColor = new AmbientColor(ElementColor.LegendBoxText);
			m_ambientFont = new AmbientFont();
			// Starting dirty makes the first size request or paint measure the items.
			m_flag = LegendFlags.Layout;
			// With no ambient yet, the highlight attributes are created later by SetAmbient.
			if (m_ambient != null)
				CreateAmbientChildren();

			PlotAreaOnly = true;
			AutoSize = true;
			Dock = DockArea.Bottom;
			Compact = true;
			Border = DockBorder.Soft;
			ExternalGap = DefaultBorderMargin;
			Flags |= BarFlags.SupportTitles;
			m_nMarginX = DefaultMarginX;
			m_nMarginY = DefaultMarginY;
			ZOrder = 30;
			m_lineSpacing = DefaultLineSpacing;
		}

		/// <summary>
		/// Only asks the ambient to repaint legends and metadata, so it requires an ambient to be
		/// set.
		/// </summary>
		public void SizeToFit()
		{
			m_ambient.Repaint(RepaintFlags.Legends | RepaintFlags.MetaData);
		}

		// IRequiresAmbient
		void IRequiresAmbient.SetAmbient(IAmbient ambient)
		{
			// Child collections are re-pointed at the new ambient and layout is flagged, because
			// the inherited font and color can change with the ambient.
			m_ambient = ambient;
			CreateAmbientChildren();

			AmbientUtils.SetAmbient(m_itemAttributes, ambient);
			AmbientUtils.SetAmbient(m_items, ambient);
			
			m_flag |= LegendFlags.Layout;
		}

		/// <summary>
		/// Reuses an existing highlight object, for example one restored by Serialize, and
		/// retargets it to this legend; otherwise creates one. In both cases it receives the
		/// current ambient and control.
		/// </summary>
		void CreateAmbientChildren()
		{
			if (m_highlight == null)
				m_highlight = new HighlightLegendAttributes(this);
			else
				m_highlight.Target = this;
			AmbientUtils.SetAmbient(m_highlight, m_ambient);
			m_highlight.Control = this.Control;
		}

		// IPersistable
		void IPersistable.Serialize(bool store, IPersistBase persist)
		{
			Serialize(store, persist);
			m_ambientFont.Serialize("Font", persist);
			// Each result is assigned back, so one call path serves both store and load, with the
			// third argument as the default.
			m_layout = (ContentLayout) persist.Serialize("ContentLayout", m_layout, ContentLayout.Center);
			m_style = (LegendBoxStyles) persist.Serialize("Flags", m_style, LegendBoxStyles.ShowMenu);
			m_ambientTextColor.Serialize("TextColor", persist);
			// When the skip bit is set, whatever highlight object already exists is kept
			// unchanged.
			if ((persist.FileContents & FileContentsNoHighlight) == 0)
				m_highlight = (HighlightLegendAttributes) persist.Serialize("Highlight", m_highlight,
					"HighlightLegendAttributes", ObjFlags.None);

			persist.Serialize("MarginX", ref m_nMarginX, DefaultMarginX);
			persist.Serialize("MarginY", ref m_nMarginY, DefaultMarginY);
			m_itemAttributes = (LegendItemAttributesCollection) persist.Serialize("ItemAttributes",
				m_itemAttributes, "LegendItemAttributesCollection", ObjFlags.CollectionDepth2);

			// Version gates: CustomItems from version 3, PlotAreaOnly from 4, LineSpacing from 10.
			// Older files leave the current values in place.
			if (persist.FileVersion >= 3)
				m_items = (CustomLegendItemCollection) persist.Serialize("CustomItems",
					m_items, "CustomLegendItemCollection", ObjFlags.CollectionDepth2);

			if (persist.FileVersion >= 4)
			{
				// PlotAreaOnly is a property, so it goes through a local passed by ref and is
				// written back only on load.
				bool savedValue = PlotAreaOnly;
				persist.Serialize("PlotAreaOnly", ref savedValue, true);
				if (!store)
					PlotAreaOnly = savedValue;
			}

			if (persist.FileVersion >= 10)
				persist.Serialize("LineSpacing", ref m_lineSpacing, DefaultLineSpacing);

			// On load Compact is derived again from the layout, using the same rule as the
			// ContentLayout setter.
			if (!store)
				Compact = (m_layout != ContentLayout.Spread);
		}

		/// <summary>
		/// Global changes are passed to the highlight attributes without a repaint, transitions are
		/// ignored, and every other mode repaints the bar.
		/// </summary>
		void IHighlightTarget.OnHighlight(object sender, HighlightEventArgs e)
		{
			HighlightModes mode = e.Mode;
			if ((mode & HighlightModes.GlobalChange) != 0)
			{
				m_highlight.SetMode(mode);
				return;
			}
			if ((mode & HighlightModes.Transition) != 0)
				return;
			Repaint();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			m_ambientFont.Dispose();
			PersistenceHelper.DisposeCollection(m_items);
		}

		/// <summary>
		/// Checks for a null ambient; other members call the parameterless Repaint() instead.
		/// </summary>
		void Repaint(RepaintFlags repaint)
		{
			if (m_ambient != null)
				m_ambient.Repaint(repaint);
		}

#endregion Constructors

#region Drawing

		/// <summary>
		/// Handles bar notifications and always returns 0.
		/// </summary>
		protected override int OnBarEvent(BarEvent barEvent, object param)
		{
			switch (barEvent)
			{
				case BarEvent.VisibleChanged:
					if (m_highlight != null)
						m_highlight.SetVisible((bool) param);
					Repaint(RepaintFlags.Layout);
					break;

				// Measures against the available space, removes the margins and computes the grid
				// without clamping it (limit false). Example: 400x100 available with margins 5 and
				// 7 at unit scale leaves 390x86. If this grid differs from the stored one, the
				// next paint relayouts with clamping.
				case BarEvent.BestSize: // Bar calls this to see how much space we want
				{
					BarBestSize sz = (BarBestSize) param;
					Size sizeAvail = sz.sizeAvail;
					Rectangle rAvail = new Rectangle(0, 0, sizeAvail.Width, sizeAvail.Height);

					RecalcLayout(sz.gx, ref rAvail, sz.printing);

					int w = m_ambient.ScaleInfo.LogicalToPhysical(m_nMarginX * 2);
					int h = m_ambient.ScaleInfo.LogicalToPhysical(m_nMarginY * 2);
					sizeAvail.Width -= w;
					sizeAvail.Height -= h;
					int nRows, nCols;
					CalcRowsAndCols(sz.nDockPos, ref sizeAvail, out nRows, out nCols, false);
					sz.size = CalcDisplaySize(nCols, nRows);
					if ((nRows != m_nRows) || (nCols != m_nCols))
						m_flag |= LegendFlags.Layout;
					break;
				}

				case BarEvent.ChangeDock:
					m_flag |= LegendFlags.Layout | LegendFlags.DockChanged;
					break;

				// Relayout happens when param is true or a dock change is pending, and the pending
				// marker is cleared either way.
				case BarEvent.ChangeClient:
					if ((bool) param || ((m_flag & LegendFlags.DockChanged) != 0))
					{
						m_flag |= LegendFlags.Layout;
						m_flag &= ~LegendFlags.DockChanged;
					}
					break;

				// A nonzero param repaints; layout is flagged in every case.
				case BarEvent.SizeChanged:
					if ((int) param != 0)
						Repaint();
					m_flag |= LegendFlags.Layout;
					break;

				case BarEvent.PrepareGraphics:
					if (m_ambient != null)
						m_ambient.PrepareGraphics(param as IGraphicsEx);
					break;
			}
			return 0;
		}

		protected override bool PaintClient(PaintBar paint, ref PaintInfo paintInfo)
		{
			IGraphicsEx gx = paintInfo.gx;
			bool useBackground = (paint & (PaintBar.Background | PaintBar.Border)) != 0;
			Rectangle rClient = paintInfo.rClient;
			
			// Relayout only when layout is dirty and the client part is being painted;
			// useBackground goes into the printing argument.
			if (((m_flag & LegendFlags.Layout) != 0) && ((paint & PaintBar.Client) != 0))
				RecalcLayout(gx, ref rClient, useBackground, ref paintInfo.rMain);

			// PaintLegend returns true when the grid is empty and false after drawing.
			return PaintLegend(gx, rClient);
		}

		protected override Size GetCompactDisplaySizeAndLayout(IGraphicsEx gx, Rectangle r, out ContentLayout layout)
		{
			if ((m_flag & LegendFlags.Layout) != 0)
				RecalcLayout(gx, ref r, false);
			layout = m_layout;
			return CalcDisplaySize(m_nCols, m_nRows);
		}

		/// <summary>
		/// The last row's interline is subtracted. Example: 3 cols x 80, 2 rows x 30 (font 15 +
		/// interline 15), margins 5 and 7 at unit scale give width 240+10+1=251 and height
		/// 60+14-15+1=60.
		/// </summary>
		Size CalcDisplaySize(int cols, int rows)
		{
			int w = m_ambient.ScaleInfo.LogicalToPhysical(m_nMarginX * 2);
			int h = m_ambient.ScaleInfo.LogicalToPhysical(m_nMarginY * 2);
			return new Size(cols * m_nItemWidth + w + 1, rows * m_nItemHeight + h - m_nInterline + 1);
		}

		private bool PaintLegend(IGraphicsEx gx, Rectangle rClient)
		{
			if ((m_nRows == 0) || (m_nCols == 0))
				return true;

			Rectangle rBox = rClient;
			ScaleInfoBase scaleBase = m_ambient.ScaleInfo;
			int dx = scaleBase.LogicalToPhysical(m_nMarginX), dy = scaleBase.LogicalToPhysical(m_nMarginY);
			rClient.Inflate(-dx, -dy);
			// Stored for ResolveAttribute, which must use the same cell origin that painting uses.
			m_rectMargins = rClient;
			MarkerPainter painter = new MarkerPainter(m_ambient as Chart, gx);
			painter.m_attributes.markerSize = (short) m_nSymbol;
			Rectangle rText = Rectangle.Empty;
			rText.X = rClient.X;
			rText.Y = rClient.Y;
			Rectangle rKey = rText;
			int nItemWidth, nItemHeight;
			CalcItemSize(rClient, out nItemWidth, out nItemHeight);
			DrawTextStyles drawText = DrawTextStyles.None;
			if ((m_style & LegendBoxStyles.Wordbreak) == 0)
				drawText |= DrawTextStyles.SingleLine;
			else
				drawText |= DrawTextStyles.WordBreak;

			// Single-line text in a Spread layout is centred vertically in its stretched cell. For
			// a 40 pixel cell and a 30 pixel item, it moves down 5.
			if ((m_layout == ContentLayout.Spread) && ((m_style & LegendBoxStyles.Wordbreak) == 0))
				rText.Y += (nItemHeight - m_nItemHeight) / 2;

			// Left to right, the text starts after the key column; right to left, the key sits
			// after the text.
			if (!IsRightToLeft)
				rText.X += m_nKeyItemWidth;

			int row = 0, col = 0;
			// row and col are passed by ref so each collection continues in the grid where the
			// previous one stopped.
			foreach (ILegendItemCollection items in ActiveLegendItems)
				PaintNext(painter, items, rClient, ref rText, ref rKey, ref row, ref col,
					nItemWidth, nItemHeight, drawText, ref rBox);

			painter.ReleaseResources();
			return false;
		}

		// draw the items of one legend collection
		bool PaintNext(MarkerPainter painter, ILegendItemCollection items, Rectangle rect,
			ref Rectangle rText, ref Rectangle rKey, ref int row, ref int col,
			int nItemWidth, int nItemHeight, DrawTextStyles drawText, ref Rectangle rBox)
		{
			bool anyClipped = false;
			bool hasMarkerHeight = false;
			int markerHeight = 0;
			int maxBottom = rBox.Bottom;

			Font font = Font;
			Font fontItems = font;
			bool ownFont = false;
			Color colorItems = painter.IsStyle(ChartStyles.Monochrome) ? Color.Black : TextColor;
			bool inverted = false;
			if (m_itemAttributes != null)
			{
				LegendItemAttributes attrItems = m_itemAttributes.FindItem(items);
				if (attrItems != null)
				{
					// Collection attributes can override color and font; a new Font means this
					// method owns it and disposes it at the end.
					GetAttrForDrawing(attrItems, ref colorItems, ref font);
					if (font != fontItems)
					{
						ownFont = true;
						fontItems = font;
					}
					inverted = attrItems.Inverted;
				}
			}

			StringAlignment hAlign = IsRightToLeft ? StringAlignment.Far : StringAlignment.Near;
			StringAlignment vAlign = StringAlignment.Near;
			painter.InitializeRange(false);
			items.BeforeLoop(painter, inverted, true, ref hasMarkerHeight);
			if (hasMarkerHeight)
				markerHeight = nItemHeight;

			rText.Height = Math.Min(nItemHeight, maxBottom - rText.Y);
			// With HidePartial, the whole collection is skipped when its first row, without the
			// interline, would be cut off at the bottom.
			if (((m_style & LegendBoxStyles.HidePartial) != 0) && (rText.Y + nItemHeight - m_nInterline > maxBottom))
				return anyClipped;

			DrawText dtText = new DrawText(colorItems, hAlign, vAlign, drawText);
			DrawText dtKey = new DrawText(colorItems, StringAlignment.Near, StringAlignment.Near);
			painter.m_flags |= PaintMarkFlags.NoHighlightAttr;
			IGraphicsEx gx = painter.m_gx;

			string keyText, text;
			ILegendBoxItem item;
			int index;
			while (items.NextItem(painter, false, out keyText, out text, out item, out index))
			{
				// Items with empty text or hidden attributes take no cell, matching the skipping
				// in ResolveAttribute.
				if (string.IsNullOrEmpty(text))
					continue;

				if (rText.Y > rect.Bottom)
					break;

				Color colorText = colorItems;
				if (m_itemAttributes != null)
				{
					LegendItemAttributes attrItem = m_itemAttributes.FindItem(items, index);
					if (attrItem != null)
					{
						if (!attrItem.Visible)
							continue;
						GetAttrForDrawing(attrItem, ref colorText, ref font);
					}
				}

				// Text width is the cell less the key column, clipped at the right edge, plus one
				// pixel.
				if (hAlign == StringAlignment.Far)
					rText.Width = Math.Min(nItemWidth, rect.Right - rText.X) - m_nKeyItemWidth + 1;
				else
					rText.Width = Math.Min(nItemWidth - m_nKeyItemWidth, rect.Right - rText.X) + 1;

				if (painter.m_highlightState == HighlightState.Dimmed)
					colorText = painter.DimmedColor(colorText);

				// Detect mode fills the measured text bounds with the painter's fill brush instead
				// of drawing the text.
				if (painter.m_bDetecting)
				{
					SizeF sText = gx.MeasureString(text, font);
					Size dimText = sText.ToSize();
					Rectangle rectText = PersistenceHelper.NextRect(ref rText, ref dimText, hAlign, vAlign, false,
						hAlign == StringAlignment.Far);
					gx.FillRectangle(painter.m_brushFill, rectText);
				}
				else
					dtText.DrawString(gx, font, text, ref rText, colorText);

				// Collections with key legends draw "key:" text in the key column; otherwise a
				// series marker is drawn unless NoColor is set.
				if (items.HasKeyLegends)
				{
					if (hAlign == StringAlignment.Far)
					{
						keyText = ":" + keyText;
						rKey.X = rText.Right + m_nGap;
						rKey.Width = Math.Min(m_nKeyItemWidth, rect.Right - rKey.X) - 1 - m_nGap / 4;
					}
					else
					{
						keyText += ":";
						rKey.X = rText.Left - m_nKeyItemWidth + m_nGap / 4;
						rKey.Width = Math.Min(m_nKeyItemWidth, rect.Right - rKey.X) - 1;
					}

					if (painter.m_bDetecting)
					{
						SizeF sKey = gx.MeasureString(keyText, font);
						Size dimKey = sKey.ToSize();
						Rectangle rectKey = PersistenceHelper.NextRect(ref rKey, ref dimKey, StringAlignment.Near,
							StringAlignment.Near, false, hAlign == StringAlignment.Far);
						gx.FillRectangle(painter.m_brushFill, rectKey);
					}
					else
						dtKey.DrawString(gx, font, keyText, ref rKey, colorText);
				}
				else if ((m_style & LegendBoxStyles.NoColor) == 0)
				{
					// Left to right, the marker is centred in the key column left of the text.
					// Example: text X 100, key width 40, gap 8 gives 100 - (40+4)/2 = 78.
					int x;
					if (hAlign == StringAlignment.Far)
						x = Math.Max(rText.Right + m_nGap, rect.X) + m_nSymbol - m_nGap / 4;
					else
						x = rText.X - (m_nKeyItemWidth + m_nGap / 2) / 2;
					int y = rText.Y + m_nSymbol;
					painter.DrawSeriesMarker(x, y, m_nSymbol, markerHeight, items.DrawLine(painter));
				}

				// A per-item font made by GetAttrForDrawing is disposed and the collection font
				// restored before the next item.
				if (font != fontItems)
				{
					font.Dispose();
					font = fontItems;
				}

				if (painter.m_bDetecting && painter.DetectCheck())
				{
					anyClipped = true;
					break;
				}

				// Fills columns left to right, then wraps to a new row at rect.X, shifted past the
				// key column when left to right.
				++col;
				if (col < m_nCols)
				{
					rText.X += nItemWidth;
					continue;
				}

				rText.X = rect.X;
				if (hAlign != StringAlignment.Far)
					rText.X += m_nKeyItemWidth;
				rText.Y += nItemHeight;
				// With HidePartial, drawing stops before a row whose text would be cut off at the
				// bottom.
				if (((m_style & LegendBoxStyles.HidePartial) != 0) && (rText.Bottom - m_nInterline > maxBottom))
					break;

				rText.Height = Math.Min(nItemHeight, maxBottom - rText.Y);
				rKey.Y = rText.Y;
				rKey.Height = rText.Height;
				col = 0;
				++row;
				// Items past m_nRows rows are not drawn.
				if (row >= m_nRows)
					break;
			}

			items.AfterLoop(painter);
			painter.ReleaseResources();
			dtText.Dispose();
			dtKey.Dispose();
			if (ownFont)
				fontItems.Dispose();
			gx.CurrentObject = null;
			return anyClipped;
		}

		void RecalcLayout(IGraphicsEx gx, ref Rectangle rect, bool printing)
		{
			Rectangle rMain = Rectangle.Empty;
			RecalcLayout(gx, ref rect, printing, ref rMain);
		}

		/// <summary>
		/// Clears the Layout flag first, then rebuilds every cell metric. When no graphics is
		/// passed, it creates one and disposes it afterwards.
		/// </summary>
		void RecalcLayout(IGraphicsEx gx, ref Rectangle rect, bool printing, ref Rectangle rMain)
		{
			if (m_ambient == null)
				return;

			m_ambient.UpdateScaleInfo(gx, printing, rMain);
			ScaleInfoBase scaleBase = m_ambient.ScaleInfo;
			m_flag &= ~LegendFlags.Layout;
			bool ownGraphics = false;
			if (gx == null)
			{
				gx = CreateGraphics();
				ownGraphics = true;
			}

			// An empty rectangle means the bar's own DisplayRectangle is measured.
			Rectangle rClient = rect.IsEmpty ? DisplayRectangle : rect;
			int dx = scaleBase.LogicalToPhysical(MarginX * 2);
			int dy = scaleBase.LogicalToPhysical(MarginY * 2);
			Size size = new Size(rClient.Width - dx, rClient.Height - dy);
			Font font = Font;
			int fontHeight = (int) gx.GetFontHeight(font);
			m_nItemHeight = fontHeight;
			// Example: a 14 pixel font with spacing 1.5 gives an interline of 7 and a symbol size
			// of 7.
			m_nInterline = (int) (fontHeight * (m_lineSpacing - 1d));
			m_nSymbol = fontHeight / 2;
			Size sizeChar = gx.MeasureString("o", font).ToSize();
			m_nGap = Math.Max(sizeChar.Width, 8);
			// Reset because MeasureItems only takes maxima across collections.
			m_nItemCount = 0;
			m_nItemWidth = 0;
			m_nKeyItemWidth = 0;

			foreach (ILegendItemCollection items in ActiveLegendItems)
				MeasureItems(items, gx, printing);

			// Key width and interline are folded in once, after all collections, so every cell
			// shares one size.
			m_nItemWidth += m_nKeyItemWidth;
			m_nItemHeight += m_nInterline;
			// limit true clamps the grid to what fits, unlike the BestSize path.
			CalcRowsAndCols(Dock, ref size, out m_nRows, out m_nCols, true);

			if (ownGraphics)
				((IDisposable) gx).Dispose();
		}

		/// <summary>
		/// Widens the shared cell to fit this collection; collections with no countable items
		/// contribute nothing.
		/// </summary>
		void MeasureItems(ILegendItemCollection items, IGraphicsEx gx, bool printing)
		{
			int count = CountItems(items);
			if (count == 0)
				return;

			Font font = Font;
			bool physical;
			Size sizeKey;
			Size sizeText = items.GetTextExtent(gx, font, out physical, out sizeKey);
			int width = sizeText.Width;
			int keyWidth = 0;
			if (items.HasKeyLegends)
				keyWidth = sizeKey.Width + m_nGap;

			// When printing, extents reported in logical units are converted to physical ones.
			if (printing && !physical)
			{
				ScaleInfoBase scaleBase = m_ambient.ScaleInfo;
				width = scaleBase.LogicalToPhysical(width);
				keyWidth = scaleBase.LogicalToPhysical(keyWidth);
			}

			if (IsHorizontal)
				width += m_nGap;

			int symbolWidth;
			// The key column is either the key text width plus a gap or three symbol widths, plus
			// half a gap. Example: symbol 7 and gap 8 give 21+4=25.
			if (items.HasKeyLegends)
				symbolWidth = keyWidth;
			else
				symbolWidth = m_nSymbol * 3;
			symbolWidth += m_nGap / 2;

			m_nItemCount += count;
			m_nItemWidth = Math.Max(m_nItemWidth, width);
			m_nKeyItemWidth = Math.Max(m_nKeyItemWidth, symbolWidth);
			m_nItemHeight = Math.Max(m_nItemHeight, sizeText.Height);
		}

		/// <summary>
		/// Vertical docks fill rows first and horizontal docks fill columns first, each using
		/// ceiling division. Example: 7 items, colsAvail 3, rowsAvail 4 gives rows 3 and cols 3.
		/// With rowsAvail 2, cols is min(7,3)=3, and with limit rows becomes 2.
		/// </summary>
		void CalcRowsAndCols(DockArea dock, ref Size size, out int rows, out int cols, bool limit)
		{
			if (m_nItemCount == 0)
			{
				rows = cols = 0;
				return;
			}

			int height;
			// Without HidePartial one interline is added back because the last row needs none.
			// With HidePartial, MarginY less ExternalGap is added instead.
			if ((m_style & LegendBoxStyles.HidePartial) == 0)
				height = size.Height + m_nInterline;
			else
				height = size.Height + m_nMarginY - ExternalGap;

			int colsAvail = Math.Min(m_nItemCount, size.Width / m_nItemWidth);
			int rowsAvail = Math.Min(m_nItemCount, height / m_nItemHeight);

			if (PersistenceHelper.IsVerticalDock(dock))
			{
				if (rowsAvail == 0)
				{
					rows = cols = 0;
					return;
				}
				cols = (m_nItemCount + rowsAvail - 1) / rowsAvail;
				if (cols == 0)
				{
					rows = 0;
					return;
				}
				if (cols > colsAvail)
					rows = Math.Min(m_nItemCount, rowsAvail);
				else
					rows = (m_nItemCount + cols - 1) / cols;
			}
			else
			{
				if (colsAvail == 0)
				{
					rows = cols = 0;
					return;
				}
				rows = (m_nItemCount + colsAvail - 1) / colsAvail;
				if (rows == 0)
				{
					cols = 0;
					return;
				}
				if (rows > rowsAvail)
					cols = Math.Min(m_nItemCount, colsAvail);
				else
					cols = (m_nItemCount + rows - 1) / rows;
			}

			if (limit)
			{
				rows = Math.Min(rows, rowsAvail);
				cols = Math.Min(cols, colsAvail);
			}

			// At least one column is kept unless HidePartial is set without Wordbreak.
			if ((cols == 0) && (((m_style & LegendBoxStyles.Wordbreak) != 0) || ((m_style & LegendBoxStyles.HidePartial) == 0)))
				cols = 1;
		}

		/// <summary>
		/// Cells stretch vertically in horizontal docks and horizontally in vertical docks, and
		/// both ways for Spread, but never below the measured size. Callers check for nonzero rows
		/// and cols before calling.
		/// </summary>
		void CalcItemSize(Rectangle rect, out int width, out int height)
		{
			height = m_nItemHeight;
			if (PersistenceHelper.IsHorizontalDock(Dock) || (m_layout == ContentLayout.Spread))
				height = Math.Max(height, rect.Height / m_nRows);

			width = m_nItemWidth;
			if (PersistenceHelper.IsVerticalDock(Dock) || (m_layout == ContentLayout.Spread))
				width = Math.Max(width, rect.Width / m_nCols);
		}

		/// <summary>
		/// True when the ambient is right to left or the RightAlign style is set.
		/// </summary>
		bool IsRightToLeft
		{
			get
			{
				if (m_ambient.RightToLeft)
					return true;
				return (m_style & LegendBoxStyles.RightAlign) != 0;
			}
		}

		/// <summary>
		/// Builds a new list on every call: collections shown in the legend and not hidden, sorted
		/// by the attribute comparer when there is one. Layout, painting and hit testing all
		/// iterate this order.
		/// </summary>
		private ICollection ActiveLegendItems
		{
			get
			{
				ILegendItemCollection[] legendItems = m_ambient.LegendBoxItems;
				ArrayList result = new ArrayList();

				foreach (ILegendItemCollection items in legendItems)
				{
					if (!items.ShowInLegend)
						continue;

					bool visible = true;
					if (m_itemAttributes != null)
					{
						LegendItemAttributes attributes = m_itemAttributes.FindItem(items);
						if ((attributes != null) && !attributes.Visible)
							visible = false;
					}

					if (visible)
						result.Add(items);
				}

				if (m_itemAttributes != null)
					result.Sort(m_itemAttributes.GetComparer());

				return result;
			}
		}

		/// <summary>
		/// Starts from CountVisible and subtracts labels with non-empty text whose item attributes
		/// are hidden.
		/// </summary>
		int CountItems(ILegendItemCollection items)
		{
			int result = items.CountVisible();
			if (m_itemAttributes != null)
			{
				ILabelCollection labels = items.Labels;
				if (labels != null)
				{
					for (int index = 0; index < labels.Count; index++)
					{
						if (string.IsNullOrEmpty(labels[index]))
							continue;
						LegendItemAttributes attributes = m_itemAttributes.FindItem(items, index);
						if ((attributes != null) && !attributes.Visible)
							result--;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// An empty color and a FontStyle of -1 leave the caller's values alone; any new Font
		/// belongs to the caller.
		/// </summary>
		static void GetAttrForDrawing(LegendItemAttributes attr, ref Color text, ref Font font)
		{
			Color color = attr.TextColor;
			if (!color.IsEmpty)
				text = attr.TextColor;
			if (attr.FontStyle != (FontStyle) (-1))
				font = new Font(font, attr.FontStyle);
		}

		// finds the legend item located at the given point
		bool ResolveAttribute(Point pt, out ILegendItemCollection items, out ILegendBoxItem item, out int index)
		{
			items = null;
			item = null;
			index = -1;
			if ((m_nRows == 0) || (m_nCols == 0) || !m_rectMargins.Contains(pt))
				return false;

			int nItemWidth, nItemHeight;
			CalcItemSize(m_rectMargins, out nItemWidth, out nItemHeight);
			int colNo = 0;
			// With a single column or row, the point maps to index 0 on that axis without
			// dividing.
			if (m_nCols > 1)
				colNo = (pt.X - m_rectMargins.Left) / nItemWidth;
			int rowNo = 0;
			if (m_nRows > 1)
				rowNo = (pt.Y - m_rectMargins.Top) / nItemHeight;

			int itemNo = rowNo * m_nCols + colNo;
			foreach (ILegendItemCollection itemCollection in ActiveLegendItems)
			{
				int count = CountItems(itemCollection);
				if (count > itemNo)
				{
					items = itemCollection;
					break;
				}
				itemNo -= count;
			}

			if (items == null)
				return false;

			bool inverted = false;
			if (m_itemAttributes != null)
			{
				LegendItemAttributes attrItems = m_itemAttributes.FindItem(items);
				if (attrItems != null)
					inverted = attrItems.Inverted;
			}

			// A detecting painter with a null-backed graphics iterates items exactly as painting
			// does, so skipping stays consistent.
			MarkerPainter painter = new MarkerPainter(m_ambient as Chart, new GraphicsEx(null));
			painter.m_bDetecting = true;
			painter.InitializeRange(false);
			bool hasMarkerHeight = false;
			items.BeforeLoop(painter, inverted, true, ref hasMarkerHeight);

			string keyText, text;
			ILegendBoxItem current;
			int currentIndex;
			while (items.NextItem(painter, false, out keyText, out text, out current, out currentIndex))
			{
				if (string.IsNullOrEmpty(text))
					continue;
				if (m_itemAttributes != null)
				{
					LegendItemAttributes attrItem = m_itemAttributes.FindItem(items, currentIndex);
					if ((attrItem != null) && !attrItem.Visible)
						continue;
				}
				// Stops on the itemNo-th visible entry with non-empty text.
				if (itemNo == 0)
					break;
				itemNo--;
			}

			index = currentIndex;
			items.AfterLoop(painter);
			item = current;
			painter.ReleaseResources();
			return true;
		}

		#region IUIObjPaint Members

		void IUIObjPaint.GetPaintLocation(out object container, out Rectangle where)
		{
			container = this.Control;
			where = this.PaintRectangle;
		}

		#endregion

		#region IDockableBarMouse Members

		bool IDockableBarMouse.OnMouseDown(MouseEventArgs mouseEventArgs)
		{
			return false;
		}

		/// <summary>
		/// Mouse moves, clicks, enter, leave and hover go to the highlight attributes, and every
		/// bool handler returns false.
		/// </summary>
		bool IDockableBarMouse.OnMouseMove(MouseEventArgs e)
		{
			m_highlight.HandleMouseMove(e, this);
			return false;
		}

		bool IDockableBarMouse.OnMouseUp(MouseEventArgs mouseEventArgs)
		{
			m_highlight.HandleClick(mouseEventArgs, this);
			return false;
		}

		void IDockableBarMouse.OnMouseLeave()
		{
			m_highlight.NotifyMouseLeave(this);
		}

		void IDockableBarMouse.OnMouseEnter()
		{
			m_highlight.NotifyMouseEnter(this);
		}

		void IDockableBarMouse.OnMouseHover()
		{
			m_highlight.NotifyMouseHover(this);
		}

		void IDockableBarMouse.OnCancel()
		{
		}

		#endregion

		#region IHighlightSource Members

		/// <summary>
		/// Resolves the point to a legend entry, then lets its collection fill the highlight
		/// arguments.
		/// </summary>
		bool IHighlightSource.IsHighlight(Chart chart, Point target, HighlightEventArgs he)
		{
			ILegendItemCollection items;
			ILegendBoxItem value;
			int tag;
			return this.ResolveAttribute(target, out items, out value, out tag) &&
				items.GetHighlightArgs(chart, tag, he);
		}

		void IHighlightSource.ResetMouse()
		{
			ResetMouseEventArgs();
		}

		#endregion

		#region IHitTestElement Members

		/// <summary>
		/// Always returns this; m_index is cleared first, so HitType reports None after a miss.
		/// </summary>
		IHitTestElement IHitTest.HitTest(int x, int y)
		{
			ILegendItemCollection items;
			ILegendBoxItem attribute;
			int tag;
			m_index = null;
			if (ResolveAttribute(new Point(x, y), out items, out attribute, out tag))
				m_index = new SeriesPointIndex(tag, 0);
			return this;
		}

		HitType IHitTestElement.HitType
		{
			get
			{
				return (m_index != null) ? HitType.Legend : HitType.None;
			}
		}

		object IHitTestElement.ContextData 
		{
			get
			{
				return m_index;
			}
		}

		#endregion

		#region IUIObject Members

		int IUIObject.GetCommandMenu()
		{
			// Example: a Dock value of n checks the command at CommandId.ToolLeft + n.
			CommandId dockId = (CommandId) (DockCommandBase + (int) Dock);
			ICommand dockCommand = m_ambient.GetCommand(dockId);
			dockCommand.Checked = true;
			return LegendBoxCommandMenu;
		}
		
		void IUIObject.OnCommandEvent(object sender, CommandsEventArgs ce, ref bool used)
		{
			switch ((CommandId) ce.nID)
			{
				case CommandId.Font:
					Font = PersistenceHelper.PresentDialogToChange(Font, ref used);
					break;
				// nID2 carries the target dock area as its numeric value.
				case CommandId.ToolLeft:
					Dock = (DockArea) ce.nID2;
					break;
			}
		}

		string IUIObject.GetString(UIString req)
		{
			switch (req)
			{
				case UIString.Id:
					return this.GetId();
				default:
					return null;
			}
		}

		object IUIObject.GetValue(UIValue req)
		{
			return null;
		}

		bool IUIObject.MouseTrack(int x, int y)
		{
			return false;
		}

		#endregion

#endregion Drawing

#region Properties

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
			get { return true; }
		}

		public override string ToString()
		{
			return "Legend Box";
		}

		[NotifyParentProperty(true)]
		public Color TextColor
		{
			// The getter uses the ambient's value unless one was set here; the setter repaints but
			// does not flag layout.
			get { return m_ambientTextColor.Get(m_ambient);	}
			set
			{
				m_ambientTextColor.Set(value);
				Repaint();
			}
		}

		[Browsable(false)]
		public Font Font
		{
			get { return m_ambientFont.Get(m_ambient); }
			set	
			{
				// A font change changes measured sizes, so the frame layout is recalculated.
				m_ambientFont.Set(value);
				RecalcFrameLayout(true);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public LegendBoxStyles Style
		{
			get	{ return m_style; }
			set
			{
				// Repaints without setting LegendFlags.Layout.
				m_style = value;
				Repaint();
			}
		}

		[NotifyParentProperty(true), DefaultValue(ContentLayout.Center),
		EldevexDescription("LegendBox.ContentLayout")]
		public ContentLayout ContentLayout
		{
			get { return m_layout; }
			set
			{
				m_layout = value;
				// Only Spread turns Compact off, the same rule Serialize applies on load.
				Compact = (m_layout != ContentLayout.Spread);
				m_flag |= LegendFlags.Layout;
				Repaint();
			}
		}

		[NotifyParentProperty(true),
		EldevexDescription("LegendBox.PlotAreaOnly"), DefaultValue(true)]
		public bool PlotAreaOnly
		{
			get { return base.PlotAreaOnly; }
			set { base.PlotAreaOnly = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int MarginX
		{
			get { return m_nMarginX; }
			set	
			{
				m_nMarginX = value;
				RecalcFrameLayout(true);
			}
		}
	
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int MarginY
		{
			get	{ return m_nMarginY; }
			set
			{
				m_nMarginY = value;
				RecalcFrameLayout(true);
			}
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable(false)]
		public HighlightLegendAttributes Highlight
		{
			get {	return m_highlight;	}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CustomLegendItemCollection CustomItems
		{
			get
			{
				// Created on first access with the current ambient, so ShouldSerializeCustomItems
				// becomes true from then on.
				if (m_items == null)
					m_items = new CustomLegendItemCollection(m_ambient);
				return m_items;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LegendItemAttributesCollection ItemAttributes
		{
			get
			{
				if (m_itemAttributes == null)
					m_itemAttributes = new LegendItemAttributesCollection(m_ambient);
				return m_itemAttributes;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor("DravoTec.Designer.CfxCollectionEditor,DravoTec.Designer, Version=7.0.4770.21933", typeof(UITypeEditor))]
		[EldevexDescription("LegendBox.Titles")]
		[NotifyParentProperty(true)]
		public TitleCollection Titles
		{
			get
			{
				return base.Titles;
			}
		}		

		[NotifyParentProperty(true), DefaultValue(DefaultLineSpacing)]
		[EldevexDescription("LegendBox.LineSpacing")]
		public double LineSpacing
		{
			get { return m_lineSpacing; }
			set
			{
				// Flags layout because interline and the cell height both derive from it.
				m_lineSpacing = value;
				m_flag |= LegendFlags.Layout;
				RecalcFrameLayout(true);
			}
		}

#endregion

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeFont()
		{
			// Designer serialization hooks: font and text color are written only when set here
			// rather than inherited from the ambient.
			return !m_ambientFont.IsFromAmbient;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeTextColor()
		{
			return !m_ambientTextColor.IsFromAmbient;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeCustomItems()
		{
			return (m_items != null);
		}
	}
}
