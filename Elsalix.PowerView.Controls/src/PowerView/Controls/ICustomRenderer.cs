using System.Windows.Forms;
using System.Drawing;

namespace Elsalix.PowerView.Controls
{
    /// <summary>
    /// defines methodes for rendering cells
    /// </summary>
    public interface ICustomRenderer
    {
        /// <summary>
        /// renders a cell
        /// </summary>
        void Render(Graphics g, CellInfo cellInfo);
        /// <summary>
        /// gets the minimum width of a cell (incl. cell decoration)
        /// </summary>
        int GetMinCellWidth(int rowIndex, int colIndex);
    }
}
