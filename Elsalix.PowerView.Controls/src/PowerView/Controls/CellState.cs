using System.Windows.Forms;

namespace Elsalix.PowerView.Controls
{
    /// <summary>
    /// provides state information about a cell
    /// </summary>
    public enum CellState
    {
        /// <summary>
        /// cells normal state
        /// </summary>
        Normal,
        /// <summary>
        /// the specified cell is under the cursor
        /// </summary>
        MouseHover,
        /// <summary>
        /// the cell is selected and the mouse button is down
        /// </summary>
        MouseDown
    }
}
