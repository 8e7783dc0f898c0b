/*
 * Carries event data for a clicked control with its mouse data, and for cells addressed by row and
 * column index. The request types carry settable icon and text properties, and CellInfo records a
 * cell's state and its bounds.
 */
using System;
using System.Windows.Forms;

namespace Elsalix.PowerView.Controls
{
    // Control Clicked Event.
    public class ControlClickedArgs : EventArgs
    {
        public Control Control { get; }
        public MouseEventArgs Args { get; }

        public ControlClickedArgs(Control control, MouseEventArgs args) 
        {
            Control = control;
            Args = args;
        }
    }

    // Cell Icon Requested Event.
    public class CellIconNeededEventArgs : EventArgs
    {
        public int RowIndex { get; set; }
        public int ColumnIndex { get; set; }
        /// <summary>
        /// Starts null; because it is settable, a handler can hand the icon back to the code that
        /// raised the event.
        /// </summary>
        public System.Drawing.Image Image { get; set; }

        public CellIconNeededEventArgs(int rowIndex, int columnIndex)
        {
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
        }
    }

    // Cell Text Requested Event.
    public class CellTextNeededEventArgs : EventArgs
    {
        public int RowIndex { get; set; }
        public int ColumnIndex { get; set; }
        /// <summary>
        /// Starts null; because it is settable, a handler can hand the text back to the code that
        /// raised the event.
        /// </summary>
        public string Text { get; set; }

        public CellTextNeededEventArgs(int rowIndex, int columnIndex)
        {
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
        }
    }

    /// <summary>
    /// Position, state and optional bounds of one cell; the shorter constructor leaves both
    /// rectangles at the default empty Rectangle.
    /// </summary>
    public class CellInfo
    {
        public System.Drawing.Rectangle CellBounds { get; set; }
        public System.Drawing.Rectangle ClipBounds { get; set; }
        public int RowIndex { get; set; }
        public int ColumnIndex { get; set; }
        public CellState CellState { get; set; }

        public CellInfo(int rowIndex, int columnIndex, CellState cellState)
        {
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
            CellState = cellState;
        }

        /// <summary>
        /// Chains to the three-argument constructor for index and state, then sets the cell and
        /// clip bounds.
        /// </summary>
        public CellInfo(int rowIndex, int columnIndex, CellState cellState, System.Drawing.Rectangle cellBounds, System.Drawing.Rectangle clipBounds)
            : this(rowIndex, columnIndex, cellState)
        {
            CellBounds = cellBounds;
            ClipBounds = clipBounds;
        }
    }
}
