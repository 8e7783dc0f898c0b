using System;
using System.Windows.Forms;

namespace Elsalix.PowerView.Controls
{
    /// <summary>
    /// Represents a byte mask value of the desired grid lines.
    /// </summary>
    [Flags]
    public enum GridLineStyle
    {
        /// <summary>
        /// no grid lines will be drawn
        /// </summary>
        None                  = 0x0,
        /// <summary>
        /// draw horizontal grid lines
        /// </summary>
        Horizontal            = 0x1,
        /// <summary>
        /// draw vertical grid lines
        /// </summary>
        Vertical              = 0x2,
        /// <summary>
        /// draw horizontal and vertical grid lines
        /// </summary>
        HorizontalAndVertical = 0x3
    }
    /// <summary>
    /// Not marked [Flags], unlike GridLineStyle, so the values cannot be combined. None is 0, so an
    /// unset field of this type defaults to None.
    /// </summary>
    public enum DrawSelectionMode
    {
        None,
        Active,
        Inactive,
        FullRowSelect
    }
}
