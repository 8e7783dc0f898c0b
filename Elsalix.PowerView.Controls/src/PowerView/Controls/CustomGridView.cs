/*
 * Extends DataGridView so that callers can register renderers that each draw one rectangular block
 * of body cells, a span of column-header cells, or the top-left header cell. While the grid paints
 * its cells, CellPainting finds the renderer covering each cell, works out that renderer's pixel
 * bounds once, marks it dirty and stops the default painting of the cell. The Paint handler then
 * draws every dirty renderer over its whole span and clears the flag. Mouse enter, leave, down and
 * up events track the cell under the pointer so that renderers draw a hover or pressed state, and
 * a 500 ms timer raises Hover once the pointer stays on a new cell. Width and height handlers keep
 * columns, column headers and virtual-mode row headers from shrinking below what the renderers
 * need.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Controls
{
	#region CustomGridView class

	/// <summary>
	/// This class provides replacement for the standard <code>DataGridView</code>
	/// with additional support for customized rendering of the cells.
	/// </summary>
	public sealed class CustomGridView : DataGridView
	{
		#region Counstructors

		/// <summary> Base constructor </summary>
		public CustomGridView()
		{
			// Captured before any other setup, because it is the unit height of one column-header
			// row in the header height rules and in AutoResizeCustomHeaders.
			_defaultRowHeight = RowTemplate.Height;
			// Creates empty renderer collections and sets the header row span to 0, replacing the
			// field initializer of 1, so the header height is not constrained until
			// ColumnHeadersRowSpan is set.
			ClearCustomRenderers();

			ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
			RowHeadersVisible = false;
			AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(224, 245, 254);

			// Puts the hover cell at int.MaxValue so InvalidateHoverCells skips its range check
			// and ContainsCell matches no renderer until the mouse enters a cell.
			ClearHoverCell();
			AttachHandlers();

			// Renderers draw over cells that the grid has already painted, so buffering keeps the
			// two passes from showing up as flicker.
			DoubleBuffered = true;
			ResizeRedraw = true;
		}

		#endregion Counstructors

		#region Public Properties

		/// <summary> Column headers row span. </summary>
		[Category("Behaviour"), 
		Description("The number of rows of the column headers. Used to automatically calculate the column headers height."),
		DefaultValue(1), MergableProperty(true)]
		public int ColumnHeadersRowSpan
		{
			get { return _numberOfSpannedColumnRows; }
			set { _numberOfSpannedColumnRows = value; }
		}

		/// <summary> Virtual mode row headers. </summary>
		[Category("Behaviour")]
		[Description("Determines whether the row headers are drawn by a more optimal algorithm to support virtual mode.")]
		[DefaultValue(false)]
		[MergableProperty(true)]
		public bool VirtualModeRowHeaders
		{
			get { return _virtualModeRowHeaders; }
			set
			{
				// Each assignment of true creates a new TextOverlayRenderer whose text requests
				// are forwarded to RowHeaderTextNeeded; CellPainting uses it for column -1 only
				// while the flag is on.
				_virtualModeRowHeaders = value;
				if (_virtualModeRowHeaders)
				{
					_virtualRowHeaderRenderer = new TextOverlayRenderer();
					_virtualRowHeaderRenderer.ColumnHeaderTextNeeded += virtualRowHeaderRenderer_ColumnHeaderTextNeeded;
				}
			}
		}

		#endregion Public Properties

		#region Public Events

		/// <summary> Raised when the text of a row header is needed. </summary>
		public event EventHandler<CellTextNeededEventArgs> RowHeaderTextNeeded;

		private void OnRowHeaderTextNeeded(CellTextNeededEventArgs e)
		{
			// Exceptions thrown by subscribers are logged and swallowed, so painting and width
			// checks go on with whatever Text the handler left in the arguments.
			try
			{
				RowHeaderTextNeeded?.Invoke(this, e);
			}
			catch (Exception ex)
			{
				Log.WriteException(this, "On row header text needed", ex);
			}
		}

		private void virtualRowHeaderRenderer_ColumnHeaderTextNeeded(object sender, CellTextNeededEventArgs e)
		{
			OnRowHeaderTextNeeded(e);
		}

		#endregion Public Events

		#region Private Event Handlers

		/// <summary>
		/// Runs only in virtual-header mode with at least one row, and only ever widens the row
		/// headers: the width becomes the largest of its current value, 1.1 times the top-left
		/// renderer's minimum, and the measured text of the first and the last row header plus 25
		/// px. For example, with width 40, a top-left minimum of 50 (giving 55), first text
		/// measuring 20 (45) and last text measuring 42 (67), the width becomes 67.
		/// </summary>
		private void CustomGridView_RowHeadersWidthChanged(object sender, EventArgs e)
		{
			if (!VirtualModeRowHeaders) return;
			int rowCount = RowCount;
			if (rowCount <= 0) return;

			var newWidth = RowHeadersWidth;

			// Infalte a little, if very small
			if (_topLeftHeaderCellRenderer != null)
			{
				int otherMin = (int)(_topLeftHeaderCellRenderer.GetMinWidth() * 1.1);
				if (newWidth < otherMin)
				{
					newWidth = otherMin;
				}
			}
			// Look at the started data
			var textNeededArgs = new CellTextNeededEventArgs(0, -1);
			OnRowHeaderTextNeeded(textNeededArgs);
			if (textNeededArgs.Text != null)
			{
				int needWidthP1 = Utility.MeasureDisplayStringWidth(textNeededArgs.Text, Font) + 25;
				if ( newWidth  < needWidthP1)
				{
					newWidth = needWidthP1;
				}
			}
			// Only the first and last row headers are measured, not the rows between them.
			textNeededArgs = new CellTextNeededEventArgs(rowCount - 1, -1);
			OnRowHeaderTextNeeded(textNeededArgs);
			if (textNeededArgs.Text != null)
			{
				int needWidthP1 = Utility.MeasureDisplayStringWidth(textNeededArgs.Text, Font) + 25;
				if (newWidth < needWidthP1)
				{
					newWidth = needWidthP1;
				}
			}
			// Assigning the width raises this event again; on that pass newWidth already equals
			// the width, so the recursion stops.
			if (RowHeadersWidth < newWidth)
			{
				RowHeadersWidth = newWidth;
			}
		}

		private void CustomGridView_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
		{
			// The body collection always returns 0, so in practice the header renderers alone set
			// the column's minimum width.
			int headerMin = _columnHeaderCellRendererCollection.GetMinWidth(e.Column.Index);
			int rendererMin = _cellRendererCollection.GetMinWidth(e.Column.Index);
			int candidate = (headerMin > rendererMin) ? headerMin : rendererMin;
			if (e.Column.Width < candidate)
			{
				// Setting the width raises ColumnWidthChanged again, and that second pass sees the
				// width equal to the candidate and makes no change.
				e.Column.Width = candidate;
			}
		}

		private void CustomGridView_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
		{
			// Clearing the pressed flag and redrawing lets the span under the pointer go back from
			// MouseDown to MouseHover.
			_hoverCellMouseDown = false;
			InvalidateHoverCells();
		}

		private void CustomGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			_hoverCellMouseDown = true;
			InvalidateHoverCells();
		}

		private void CustomGridView_ColumnHeadersHeightChanged(object sender, EventArgs e)
		{
			// Keeps the header at least RowSpan × default row height and rounds it up to a
			// multiple of RowSpan, so each header sub-row gets the same integer height. Each
			// increment raises this event again, and the recursion ends once the height divides
			// evenly. For example, with a span of 3 and a row height of 22, the minimum is 66, and
			// a height of 70 steps to 71 and then 72.
			if (ColumnHeadersHeight < (ColumnHeadersRowSpan * _defaultRowHeight))
			{
				ColumnHeadersHeight = ColumnHeadersRowSpan * _defaultRowHeight;
			}
			else
			{
				// Guards the modulo below; with a span of 0 the minimum above is 0 and no rounding
				// happens.
				if (ColumnHeadersRowSpan > 0)
				{
					if ((ColumnHeadersHeight % ColumnHeadersRowSpan) > 0)
					{
						ColumnHeadersHeight++;
					}
				}
			}
		}
		private void ClearHoverCell()
		{
			_hoverCellRow = int.MaxValue;
			_hoverCellCol = int.MaxValue;
		}

		private void CustomGridView_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
		{
			// Invalidates before the indices are cleared, because InvalidateHoverCells works from
			// the current hover cell and must redraw the span being left in its Normal state.
			InvalidateHoverCells();
			_hoverCellMouseDown = false;
			ClearHoverCell();
		}

		private void CustomGridView_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
		{
			// The new cell is stored before invalidating, so the span it belongs to is repainted
			// with the hover state.
			_hoverCellCol = e.ColumnIndex;
			_hoverCellRow = e.RowIndex;
			InvalidateHoverCells();
		}

		private void InvalidateHoverCells()
		{
			// The cell must lie inside the grid, which also rejects the int.MaxValue "no cell"
			// marker. Row -1 is the header row and goes to the header collection, which redraws
			// every header renderer over that column.
			if (_hoverCellRow < RowCount && _hoverCellCol < ColumnCount)
			{
				if (_hoverCellRow == -1)
				{
					_columnHeaderCellRendererCollection.InvalidateCells(_hoverCellCol);
				}
				else
				{
					_cellRendererCollection.InvalidateCells(_hoverCellCol, _hoverCellRow);
				}
			}
		}

		#endregion Private Event Handlers

		#region Private Methods

		/// <summary>
		/// Hover state applies to the whole span: any cell of the renderer under the pointer makes
		/// the renderer draw as hovered, or as pressed while a button is down.
		/// </summary>
		private CellState GetCellState(CellRenderer cr)
		{
			if (cr.ContainsCell(_hoverCellRow, _hoverCellCol))
			{
				if (_hoverCellMouseDown)
				{
					return CellState.MouseDown;
				}
				else
				{
					return CellState.MouseHover;
				}
			}
			return CellState.Normal;
		}

		private void CustomGridView_Paint(object sender, PaintEventArgs e)
		{
			try
			{
				// The clip rectangle is reduced by one pixel each way and by the vertical
				// scrollbar's width, and is passed to each renderer in CellInfo.
				Rectangle clientArea = e.ClipRectangle;
				clientArea.Height--;
				clientArea.Width--;
				if (VerticalScrollBar.Visible)
				{
					clientArea.Width -= VerticalScrollBar.Width;
				}
				
				// The dirty check runs lazily as each entry is enumerated. A body renderer is
				// stored once per covered cell, but Render clears its flag, so its later entries
				// are skipped and it draws only once per paint.
				foreach (CellRenderer customRenderer in _cellRendererCollection.GetAllDirtyRenderers())
				{
					customRenderer.Render(e, new CellInfo(customRenderer.FirstRowIndex, 
						customRenderer.FirstColumnIndex, GetCellState(customRenderer), Rectangle.Empty, clientArea));
				}

				foreach (CellRenderer customRenderer in _columnHeaderCellRendererCollection.GetAllDirtyRenderers() )
				{
					customRenderer.Render(e, new CellInfo(customRenderer.FirstRowIndex,
						customRenderer.FirstColumnIndex, GetCellState(customRenderer), Rectangle.Empty, clientArea));
				}

				// The top-left renderer is drawn on every paint while row headers are visible,
				// dirty or not, and resetting the flag makes the next paint pass recompute its
				// bounds.
				if (RowHeadersVisible && _topLeftHeaderCellRenderer != null)
				{
					_topLeftHeaderCellRenderer.Render(e, new CellInfo(0, -1, GetCellState(_topLeftHeaderCellRenderer), 
						Rectangle.Empty, clientArea));
					_invalidatedSomething = false;
				}
			}
			catch(Exception ex)
			{
				Log.WriteException(this, "OPAAA", ex);
			}
		}

		private void CustomGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			try
			{
				// Only the first cell painted after the flag was reset recalculates the top-left
				// bounds.
				if (!_invalidatedSomething)
				{
					_invalidatedSomething = true;
					if (RowHeadersVisible)
					{
						_topLeftHeaderCellRenderer?.CalculateBounds();
					}
				}
				if (e.RowIndex > -1)
				{
					// A covered body cell gets its renderer's bounds calculated (once until drawn)
					// and is marked Handled, so the grid leaves it blank for the Paint pass to
					// fill.
					if (_cellRendererCollection.TryToCalculateBounds(e))
					{
						e.Handled = true;
					}

					if (VirtualModeRowHeaders && e.ColumnIndex == -1)
					{
						_virtualRowHeaderRenderer.Render(e, Font);
						e.Handled = true;
					}
				}
				else
				{
					// Header cells (row -1) are handled the same way through every renderer listed
					// for that column; the top-left cell has no list entry and is painted by the
					// grid, then overdrawn in Paint.
					if (_columnHeaderCellRendererCollection.TryToInvalidateRenderer(e))
					{
						e.Handled = true;
					}
				}
			}
			catch (Exception ex)
			{
				Log.WriteException(this, "OPALA", ex);
			}
		}

		/// <summary> Specify a cell renderer </summary>
		/// <param name="rowIndex">The row index of the cell.</param>
		/// <param name="columnIndex">The column index of the cell.</param>
		/// <param name="rowSpan">The row span of the cell.</param>
		/// <param name="columnSpan">The colspan of the cell.</param>
		/// <param name="renderer">The renderer.</param>
		public void SetCellRenderer(int rowIndex, int columnIndex, int rowSpan, int columnSpan,
			ICustomRenderer renderer)
		{
			// Every covered cell is added under its own key, so overlapping a cell that is already
			// registered makes Dictionary.Add throw, and keys added before the duplicate stay
			// registered. A span of 0 registers nothing.
			_cellRendererCollection.Add(new CellRenderer(this, rowIndex, columnIndex, rowSpan, columnSpan,
				renderer));
		}

		/// <summary>
		/// Replaces the painting of columnheader cell.
		/// This method supports columnwise collapsing. Painting is delegated to a custom graphics delegate. Automatically checks for <see cref="DataGridView.ColumnHeadersHeight"/>, so you don't need to explicitly change it.
		/// </summary>
		/// <param name="rowIndex">The row index of the cell.</param>
		/// <param name="columnIndex">The column index of the cell.</param>
		/// <param name="rowSpan">The row span of the cell.</param>
		/// <param name="columnSpan">The colspan of the cell.</param>
		/// <param name="renderer">The renderer.</param>
		public void SetColumnHeaderCellRenderer(int rowIndex, int columnIndex, int rowSpan, int columnSpan,
			ICustomRenderer renderer)
		{
			// Column -1 replaces the single top-left renderer. Other header renderers are listed
			// per column and may overlap, since several header sub-rows can cover the same column.
			if (columnIndex > -1)
			{
				_columnHeaderCellRendererCollection.Add(new ColumnHeaderCellRenderer(this, rowIndex, columnIndex,
													rowSpan, columnSpan, renderer));
			}
			else
			{
				_topLeftHeaderCellRenderer = new ColumnHeaderCellRenderer(this, rowIndex, columnIndex, rowSpan, columnSpan, renderer);
			}
		}

		/// <summary>
		/// Auto resize headers horizontaly to fit the content
		/// </summary>
		public void AutoResizeCustomHeaders()
		{
			// Autoresize ColumnHeaders
			if (_numberOfSpannedColumnRows > 0)
			{
				// Sets the header height to span × default row height, which the height-changed
				// handler then accepts as already a multiple of the span.
				ColumnHeadersHeight = _defaultRowHeight * _numberOfSpannedColumnRows;
			}
		}

		/// <summary>
		/// Removes all custom renderers.
		/// </summary>
		public void ClearCustomRenderers()
		{
			// Replaces both collections and resets the header row span, but keeps the current
			// top-left renderer.
			_cellRendererCollection = new CellRendererCollection();
			_columnHeaderCellRendererCollection = new ColumnHeaderCellRendererCollection(this);
			_numberOfSpannedColumnRows = 0;
		}

		private void DisableHoverTimer()
		{
			if (_hoverTimer != null)
			{
				_hoverTimer.Enabled = false;
			}
		}

		private void WaitForHover(DataGridViewCellEventArgs e)
		{
			if (_hoverTimer == null)
			{
				// The timer is created on first use; disabling and re-enabling it below restarts
				// the 500 ms countdown for each newly entered cell.
				_hoverTimer = new System.Windows.Forms.Timer();
				_hoverTimer.Interval = 500;
				_hoverTimer.Tick += hoverTimer_Tick;
			}
			DisableHoverTimer();
			_potentialHoverRow = e.RowIndex;
			_potentialHoverCol = e.ColumnIndex;
			_hoverTimer.Enabled = true;
		}

		private void hoverTimer_Tick(object sender, EventArgs e)
		{
			// The timer is stopped so that Hover fires only once for the waiting cell, and that
			// cell is recorded as the last reported hover.
			DisableHoverTimer();
			_hoverRow = _potentialHoverRow;
			_hoverCol = _potentialHoverCol;
			OnHover(_potentialHoverCol, _potentialHoverRow);
		}

		/// <summary> Notification event </summary>
		public event EventHandler<DataGridViewCellEventArgs> Hover;
		private void OnHover(int col, int row)
		{
			Hover?.Invoke(this, new DataGridViewCellEventArgs(col, row));
		}

		#endregion Private Methods

		#region Protected methods
		/// <inheritdoc />
		protected override void OnLeave(EventArgs e)
		{
			// Stops a pending hover notification when focus leaves the grid.
			DisableHoverTimer();
			base.OnLeave(e);
		}

		/// <inheritdoc />
		protected override void OnCellMouseEnter(DataGridViewCellEventArgs e)
		{
			// Re-entering the cell that was last reported as hovered does not restart the timer,
			// so Hover is not raised again for the same cell.
			if (e.RowIndex != _hoverRow || e.ColumnIndex != _hoverCol)
			{
				DisableHoverTimer();
				WaitForHover(e);
			}
			base.OnCellMouseEnter(e);
		}

		/// <inheritdoc />
		protected override void Dispose(bool disposing)
		{
			// Cleanup runs whether or not disposing is true: the timer is released, both
			// collections are emptied and dropped, and the grid's event handlers are detached
			// before base disposal.
			if (_hoverTimer != null)
			{
				_hoverTimer.Tick -= hoverTimer_Tick;
				_hoverTimer.Dispose();
			}
			if (_cellRendererCollection != null)
			{
				_cellRendererCollection.Clear();
				_cellRendererCollection = null;
			}
			if (_columnHeaderCellRendererCollection != null)
			{
				_columnHeaderCellRendererCollection.Clear();
				_columnHeaderCellRendererCollection = null;
			}
			DetachHandlers();
			base.Dispose(disposing);
		}

		private void DetachHandlers()
		{
			ColumnWidthChanged -= CustomGridView_ColumnWidthChanged;
			ColumnHeadersHeightChanged -= CustomGridView_ColumnHeadersHeightChanged;
			RowHeadersWidthChanged -= CustomGridView_RowHeadersWidthChanged;
			CellPainting -= CustomGridView_CellPainting;
			Paint -= CustomGridView_Paint;
			CellMouseEnter -= CustomGridView_CellMouseEnter;
			CellMouseLeave -= CustomGridView_CellMouseLeave;
			CellMouseDown -= CustomGridView_CellMouseDown;
			CellMouseUp -= CustomGridView_CellMouseUp;
			if (_virtualRowHeaderRenderer != null)
			{
				_virtualRowHeaderRenderer.ColumnHeaderTextNeeded -= virtualRowHeaderRenderer_ColumnHeaderTextNeeded;
			}
			
		}

		private void AttachHandlers()
		{
			ColumnWidthChanged += CustomGridView_ColumnWidthChanged;
			ColumnHeadersHeightChanged += CustomGridView_ColumnHeadersHeightChanged;
			RowHeadersWidthChanged += CustomGridView_RowHeadersWidthChanged;
			CellPainting += CustomGridView_CellPainting;
			Paint += CustomGridView_Paint;
			CellMouseEnter += CustomGridView_CellMouseEnter;
			CellMouseLeave += CustomGridView_CellMouseLeave;
			CellMouseDown += CustomGridView_CellMouseDown;
			CellMouseUp += CustomGridView_CellMouseUp;
		}

		#endregion Protected methods

		#region CellRenderer class

		/// <summary>
		/// Covers an inclusive block of cells from the first to the last row and column index, and
		/// caches its pixel rectangle in grid client coordinates, before scrolling is applied,
		/// between CellPainting and Paint.
		/// </summary>
		private class CellRenderer
		{
			#region Private data

			/// <summary>
			/// Set when bounds are calculated during cell painting and cleared after drawing; while
			/// it is set, CalculateBounds does nothing and the Paint pass will draw this renderer.
			/// </summary>
			protected bool dirty;

			protected int firstRowIndex;
			protected int firstColumnIndex;
			protected int lastRowIndex;
			protected int lastColumnIndex;
			protected Rectangle boundRectangle;

			protected readonly CustomGridView parent;
			private readonly ICustomRenderer _renderer;

			#endregion Private data

			#region Public properties

			/// <summary> Is the renderer dirty. </summary>
			public bool Dirty { get => dirty; set => dirty = value; }

			/// <summary> First row index. </summary>
			public int FirstRowIndex
			{
				get { return firstRowIndex; }
				set { firstRowIndex = value; }
			}

			/// <summary> First column index. </summary>
			public int FirstColumnIndex
			{
				get { return firstColumnIndex; }
				set { firstColumnIndex = value; }
			}
			/// <summary> Last row index. </summary>
			public int LastRowIndex
			{
				get { return lastRowIndex; }
				set { lastRowIndex = value; }
			}
			/// <summary> Last column index. </summary>
			public int LastColumnIndex
			{
				get { return lastColumnIndex; }
				set { lastColumnIndex = value; }
			}

			/// <summary> Bounding rectangle. </summary>
			public Rectangle BoundRectangle
			{
				get { return boundRectangle; }
				set { boundRectangle = value; }
			}

			#endregion Public Properties

			#region Public Methods

			/// <summary> Render </summary>
			/// <param name="e"></param>
			/// <param name="cellInfo"></param>
			public virtual void Render(PaintEventArgs e, CellInfo cellInfo)
			{
				// The cached bounds are shifted by the scroll offsets at draw time, so they can be
				// computed without accounting for scrolling.
				cellInfo.CellBounds = OffsetScrollbars(boundRectangle);
				_renderer.Render(e.Graphics, cellInfo);

				dirty = false;
			}

			/// <summary>
			/// Translates the bounding rectangle to take account of scrolling
			/// </summary>
			/// <param name="boundRectangle"></param>
			/// <returns>translated bounding rectangle</returns>
			protected virtual Rectangle OffsetScrollbars(Rectangle boundRectangle)
			{
				if (firstRowIndex == 0)
				{
					// Moves the rectangle one pixel right and down and back by the horizontal and
					// vertical scrolling offsets.
					boundRectangle.Offset(1 - parent.HorizontalScrollingOffset, 1 - parent.VerticalScrollingOffset);
				}
				else
				{
					boundRectangle.Offset(1 - parent.HorizontalScrollingOffset, 1 - parent.VerticalScrollingOffset);
				}

				return boundRectangle;
			}

			#endregion Public Methods

			/// <summary> Constructor </summary>
			/// <param name="parent"></param>
			/// <param name="rowIndex"></param>
			/// <param name="columnIndex"></param>
			/// <param name="rowSpan"></param>
			/// <param name="columnSpan"></param>
			/// <param name="renderer"></param>
			public CellRenderer(CustomGridView parent, int rowIndex, int columnIndex, int rowSpan, int columnSpan, ICustomRenderer renderer)
			{
				this.parent = parent;
				firstRowIndex = rowIndex;
				firstColumnIndex = columnIndex;
				// Last indices are inclusive: row 3 with a span of 2 ends at row 4.
				lastRowIndex = rowIndex + rowSpan - 1;
				lastColumnIndex = columnIndex + columnSpan - 1;
				_renderer = renderer;
			}

			/// <summary>
			/// Tells if this renderer supplies the given cell.
			/// </summary>
			/// <param name="rowIndex"></param>
			/// <param name="columnIndex"></param>
			/// <returns><c>true</c> if this renderer renders the given cell, false otherwise.</returns>
			public virtual bool ContainsCell(int rowIndex, int columnIndex)
			{
				// The cell must lie within both inclusive ranges; a renderer built with a span of
				// 0 or less matches no cell.
				if (firstRowIndex > rowIndex || firstColumnIndex > columnIndex || lastColumnIndex < columnIndex
					 || lastRowIndex < rowIndex)
				{
					return false;
				}
				return true;
			}

			/// <summary>
			/// Calculates the bounding rectangle of the cell
			/// </summary>
			public virtual void CalculateBounds()
			{
				// Runs once per draw cycle. X starts after the row headers and Y below the column
				// headers, then adds the widths of earlier columns and the heights of earlier
				// rows, and sums the span clipped to the grid. For example, with row headers 41
				// wide, headers 23 tall, 22 px rows, column 0 at 100 px and columns 1 and 2 at 80
				// px, the cell at row 2, column 1 with a 2×2 span gets X 140, Y 67, width 160 and
				// height 44.
				if (!dirty)
				{
					dirty = true;
					//The top left needs extra offsetting
					if (parent.RowHeadersVisible)
					{
						boundRectangle.X = parent.RowHeadersWidth - 1;
					}
					else
					{
						boundRectangle.X = 0;
					}

					if (parent.ColumnHeadersVisible)
					{
						boundRectangle.Y = parent.ColumnHeadersHeight;
					}
					else
					{
						boundRectangle.Y = 0;
					}

					boundRectangle.Width = 0;
					boundRectangle.Height = 0;

					//Loop through the rows above the current cell
					for (int i = 0; i < firstRowIndex; i++)
					{
						// Walks every earlier row, so the cost grows with the row index of the
						// span.
						boundRectangle.Y += parent.Rows[i].Height;
					}
					//Loop through the columns left of the current cell
					for (int i = 0; i < firstColumnIndex; i++)
					{
						boundRectangle.X += parent.Columns[i].Width;
					}
					// Calculate total height to be occupied by the span
					for (int i = firstRowIndex; i <= lastRowIndex && i < parent.Rows.Count; i++)
					{
						boundRectangle.Height += parent.Rows[i].Height;
					}
					// Calculate total width to be occupied by the span
					for (int i = firstColumnIndex; i <= lastColumnIndex && i < parent.Columns.Count; i++)
					{
						boundRectangle.Width += parent.Columns[i].Width;
					}
				}
			}

			/// <summary>
			/// Invalidates all cells of the renderer.
			/// </summary>
			public virtual void InvalidateAllCells()
			{
				// The span is clipped to the grid's current size, and nothing is invalidated while
				// the grid has no columns or no rows.
				int lastAllowedColumnIndex = lastColumnIndex;
				if (parent.Columns.Count <= lastColumnIndex)
				{
					lastAllowedColumnIndex = parent.Columns.Count - 1;
				}
				if (lastAllowedColumnIndex < 0) { return; }

				int lastAllowedRowIndex = lastRowIndex;
				if (parent.Rows.Count <= lastRowIndex)
				{
					lastAllowedRowIndex = parent.Rows.Count - 1;
				}
				if (lastAllowedRowIndex < 0) { return; }

				for (int c = firstColumnIndex; c <= lastAllowedColumnIndex; c++)
				{
					for (int r = firstRowIndex; r <= lastAllowedRowIndex; r++)
					{
						parent.InvalidateCell(c, r);
					}
				}
			}

			#region DEBUG

			/// <inheritdoc />
			public override string ToString()
			{
				// Gives text such as R2-3,C1-2 Dirty.
				return "R" + firstRowIndex.ToString() + "-" + lastRowIndex.ToString() + ",C" + firstColumnIndex.ToString() + "-" + lastColumnIndex.ToString()
					+ " " + (dirty ? "Dirty" : "NotDirty");
			}
			#endregion DEBUG

			/// <summary> Minimum width needed to draw this renderer. </summary>
			public int GetMinWidth() => _renderer.GetMinCellWidth(firstRowIndex, firstColumnIndex) / (lastColumnIndex - firstColumnIndex + 1);

		}

		#endregion CellRenderer class

		#region CellRendererCollection class

		private class CellRendererCollection
		{
			/// <summary>
			/// Keyed by an "R{row}C{col}" string for every covered cell, so a spanning renderer
			/// appears once per cell, and a lookup for any of its cells finds it.
			/// </summary>
			private readonly Dictionary<string , CellRenderer> rendererList = new Dictionary<string, CellRenderer>();

			/// <summary>
			/// Adds a renderer
			/// </summary>
			/// <param name="r"></param>
			public void Add(CellRenderer r)
			{
				for (int c = r.FirstColumnIndex; c <= r.LastColumnIndex; c++)
				{
					for (int ri = r.FirstRowIndex; ri <= r.LastRowIndex; ri++)
					{
						string defaultKey = GetDefaultKey(ri, c);
						rendererList.Add(defaultKey, r);
					}
				}
			}

			private string GetDefaultKey(int rowIndex, int columnIndex)
			{
				return "R" + rowIndex.ToString() + "C" + columnIndex.ToString();
			}

			/// <summary>
			/// Gets a renderer for a cell
			/// </summary>
			/// <param name="rowIndex">Target cells row index</param>
			/// <param name="columnIndex">Target cells column index</param>
			/// <returns>Renderer if one can be found, null otherwise.</returns>
			public CellRenderer GetRendererAt(int rowIndex, int columnIndex)
			{
				var defaultKey = GetDefaultKey(rowIndex, columnIndex);
				CellRenderer ret;
				if (rendererList.TryGetValue(defaultKey, out ret))
				{
					return ret;
				}
				else
				{ return null; }
			}

			/// <summary>
			/// Returns all renderers that have inividual <see cref="CellRenderer.Dirty"/> flag on.
			/// </summary>
			/// <returns></returns>
			public IEnumerable<CellRenderer> GetAllDirtyRenderers()
			{
				foreach (var kvp in rendererList)
				{
					if (kvp.Value.Dirty)
						yield return kvp.Value;
				}
			}

			/// <summary>
			/// Try to calculate the bounds of the cells
			/// </summary>
			/// <param name="e"></param>
			/// <returns></returns>
			public virtual bool TryToCalculateBounds(DataGridViewCellPaintingEventArgs e)
			{
				// Returns true only when a renderer covers the cell, which is what tells the
				// caller to suppress default painting.
				var cr = GetRendererAt(e.RowIndex, e.ColumnIndex);
				if (cr == null) { return false; }
				cr.CalculateBounds();
				return true;
			}

			/// <summary>Invalidate the cells of a renderer</summary>
			/// <param name="hoverCellCol">Cells column.</param>
			/// <param name="hoverCellRow">Row index.</param>
			public void InvalidateCells(int hoverCellCol, int hoverCellRow)
			{
				var cr = GetRendererAt(hoverCellRow, hoverCellCol);
				if (cr == null) { return; }
				cr.InvalidateAllCells();
			}

			/// <summary> Gets the minimum width needed to paint this cell </summary>
			public int GetMinWidth(int colIndex)
			{
				// Always 0, so body renderers never limit a column's width.
				return 0;
			}

			/// <summary>
			/// Clears the rendererlist
			/// </summary>
			public void Clear()
			{
				rendererList.Clear();
			}
		}

		#endregion CellRendererCollection class

		#region ColumnHeaderCellRenderer class

		private class ColumnHeaderCellRenderer : CellRenderer
		{
			public ColumnHeaderCellRenderer(CustomGridView parent, int rowIndex, int columnIndex, int rowSpan, int columnSpan, ICustomRenderer renderer)
				: base(parent, rowIndex, columnIndex, rowSpan, columnSpan, renderer)
			{
			}

			/// <summary>
			/// Row span is ignored here: the hovered header cell always has row -1, so every header
			/// renderer over the hovered column shows the hover state at once.
			/// </summary>
			public override bool ContainsCell(int rowIndex, int columnIndex)
			{
				if (rowIndex != -1 || FirstColumnIndex > columnIndex || LastColumnIndex < columnIndex)
				{
					return false;
				}
				return true;
			}

			public override void CalculateBounds()
			{
				if (!dirty)
				{
					dirty = true;
					//We must have at least one row to have a column header
					if (parent.ColumnHeadersRowSpan < 1)
					{
						parent.ColumnHeadersRowSpan = 1;
					}

					if (parent.RowHeadersVisible)
					{
						// The top-left cell fills the row-header column across the full header
						// height and needs no column walk.
						if (firstColumnIndex == -1)
						{//Topleft cell
							boundRectangle.X = 0;
							boundRectangle.Y = -1;
							boundRectangle.Width = parent.RowHeadersWidth - 1;
							boundRectangle.Height = parent.ColumnHeadersHeight;
							return;
						}
						else
						{
							boundRectangle.X = parent.RowHeadersWidth - 1;
						}
					}
					else
					{
						boundRectangle.X = 0;
					}

					boundRectangle.Width = 0;

					//Calculate the individual column header height
					int singleColumnHeaderHeight = parent.ColumnHeadersHeight / parent.ColumnHeadersRowSpan;
					// The header height is split evenly across the span. For example, a height of
					// 66 over 3 rows gives 22 each, so a renderer starting at header row 1 that
					// spans 2 rows gets Y 21 and height 44.
					boundRectangle.Height = (lastRowIndex - firstRowIndex + 1) * singleColumnHeaderHeight;
					boundRectangle.Y = firstRowIndex * singleColumnHeaderHeight - 1;

					int lastAllowedColumnIndex = lastColumnIndex;
					if (parent.Columns.Count <= lastColumnIndex)
					{
						lastAllowedColumnIndex = parent.Columns.Count - 1;
					}
					// With no columns, the renderer stays dirty with a width of 0.
					if (lastAllowedColumnIndex < 0) { return; }

					for (int i = 0; i < firstColumnIndex; i++)
					{
						boundRectangle.X += parent.Columns[i].Width;
					}
					for (int i = firstColumnIndex; i <= lastAllowedColumnIndex; i++)
					{
						boundRectangle.Width += parent.Columns[i].Width;
					}
				}
			}

			protected override Rectangle OffsetScrollbars(Rectangle boundRectangle)
			{
				if (firstColumnIndex > -1)
				{
					// Column headers scroll only horizontally, and the top-left cell does not
					// scroll at all.
					boundRectangle.Offset(1 - parent.HorizontalScrollingOffset, 1);
				}
				else
				{
					boundRectangle.Offset(1, 1);
				}

				return boundRectangle;
			}

			public override void InvalidateAllCells()
			{
				int lastAllowedColumnIndex = lastColumnIndex;
				if (parent.Columns.Count <= lastColumnIndex)
				{
					lastAllowedColumnIndex = parent.Columns.Count - 1;
				}
				if (lastAllowedColumnIndex < 0) { return; }

				// Only the header cells of the covered columns are invalidated; the top-left
				// renderer has nothing to invalidate here.
				if (firstColumnIndex > -1)
				{
					for (int c = firstColumnIndex; c <= lastAllowedColumnIndex; c++)
					{
						parent.InvalidateCell(c, -1);
					}
				}
			}
		}

		#endregion ColumnHeaderCellRenderer class

		#region ColumnHeaderCellRendererCollection class
		private class ColumnHeaderCellRendererCollection
		{
			protected CustomGridView parent;
			/// <summary>
			/// Maps each column index to every header renderer covering it, so a renderer spanning
			/// k columns appears in k lists.
			/// </summary>
			protected readonly Dictionary<int, List<CellRenderer>> RendererList = new Dictionary<int, List<CellRenderer>>();

			public ColumnHeaderCellRendererCollection(CustomGridView parent)
			{
				this.parent = parent;
			}

			public void Add(CellRenderer r)
			{
				for (int c = r.FirstColumnIndex; c <= r.LastColumnIndex; c++)
				{
					List<CellRenderer> rendererList;
					if (!RendererList.TryGetValue(c, out rendererList))
					{
						rendererList = new List<CellRenderer>();
						RendererList.Add(c, rendererList);
					}
					rendererList.Add(r);
				}
			}

			private List<CellRenderer> GetRenderersAt(int columnIndex)
			{
				List<CellRenderer> ret;
				if (RendererList.TryGetValue(columnIndex, out ret))
				{
					return ret;
				}
				else
				{ return null; }
			}

			public IEnumerable<CellRenderer> GetAllDirtyRenderers()
			{
				// The query is deferred and the dirty check runs during enumeration, so a renderer
				// listed under several columns is drawn once, since Render clears its flag before
				// its next entry is reached.
				return from kvp in RendererList
				       from cr in kvp.Value
				       where cr.Dirty
				       select cr;
			}

			/// <summary>
			/// Calculates the bounds of every renderer over the column being painted and returns
			/// true if the column has any.
			/// </summary>
			public virtual bool TryToInvalidateRenderer(DataGridViewCellPaintingEventArgs e)
			{
				var r = GetRenderersAt(e.ColumnIndex);
				if (r == null) { return false; }

				r.ForEach(x => { x.CalculateBounds(); });
				return true;
			}

			public void InvalidateCells(int hoverCellCol)
			{
				var rl = GetRenderersAt(hoverCellCol);
				if (rl == null) { return; }
				rl.ForEach(x => { x.InvalidateAllCells(); });
			}

			/// <summary> Gets the minimum width needed to paint this column header cell </summary>
			public int GetMinWidth(int colIndex)
			{
				// The largest per-column share among the renderers over this column, or 0 if there
				// are none.
				var l = GetRenderersAt(colIndex);
				if (l == null)
				{
					return 0;
				}
				int wMax = 0;
				foreach (var cr in l)
				{
					if (cr.GetMinWidth() > wMax)
					{
						wMax = cr.GetMinWidth();
					}
				}
				return wMax;
			}

			public void Clear()
			{
				RendererList.Clear();
			}
		}

		#endregion ColumnHeaderCellRendererCollection class

		#region Instance Data

		/// <summary>
		/// The row template's height taken at construction, used as the height of one column-header
		/// sub-row.
		/// </summary>
		private readonly int _defaultRowHeight;
		private int _numberOfSpannedColumnRows = 1;

		private TextOverlayRenderer _virtualRowHeaderRenderer;
		private bool _virtualModeRowHeaders = false;

		private CellRendererCollection _cellRendererCollection;
		private ColumnHeaderCellRendererCollection _columnHeaderCellRendererCollection;
		private ColumnHeaderCellRenderer _topLeftHeaderCellRenderer;

		/// <summary>
		/// The last cell for which Hover was raised.
		/// </summary>
		private int _hoverRow = -1;
		private int _hoverCol = -1;
		/// <summary>
		/// The cell waiting for the hover timer to tick.
		/// </summary>
		private int _potentialHoverRow = -1;
		private int _potentialHoverCol = -1;

		/// <summary>
		/// The cell under the pointer from CellMouseEnter, or int.MaxValue in both when the pointer
		/// is outside all cells.
		/// </summary>
		private int _hoverCellRow;
		private int _hoverCellCol;
		private bool _hoverCellMouseDown;
		/// <summary>
		/// Set by the first CellPainting call of a pass and cleared in Paint after the top-left
		/// renderer draws.
		/// </summary>
		private bool _invalidatedSomething;
		private Timer _hoverTimer;

		#endregion Instance Data
	}

	#endregion CustomGridView class

	#region EmptyRenderer class

	/// <summary>
	/// Renders an empty cell
	/// </summary>
	public class EmptyRenderer : ICustomRenderer
	{
		/// <inheritdoc />
		public void Render(Graphics g, CellInfo cellInfo)
		{
			// The bounds are enlarged by 2 px on each side before filling, so the fill also covers
			// the surrounding grid lines.
			Rectangle cellBounds = cellInfo.CellBounds;
			cellBounds.Inflate(2, 2);
			g.FillRectangle(SystemBrushes.AppWorkspace, cellBounds);
		}

		/// <inheritdoc />
		public int GetMinCellWidth(int rowIndex, int colIndex)
		{
			return 2;
		}
	}

	#endregion EmptyRenderer class

}
