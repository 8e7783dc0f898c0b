using System;
using System.Drawing;

namespace Elsalix.PowerView.Controls.ColorPicker
{
    /// <summary>
    /// The colour the user picked.
    /// </summary>
    public class ColorEventArgs : EventArgs
    {
        public Color Color { get; }

        public ColorEventArgs(Color color)
        {
            Color = color;
        }
    }
}
