using System.Drawing;

namespace Elsalix.PowerView.Controls
{
    /// <summary>
    /// Provides display information about a vector
    /// </summary>
    public interface IDisplayVector
    {
        /// <summary>
        /// Gets vector color
        /// </summary>
        Color Color { get; }

        /// <summary>
        /// Gets the font family
        /// </summary>
        FontFamily FontFamily { get; }

        /// <summary>
        /// Gets the font style
        /// </summary>
        FontStyle FontStyle { get; }

        /// <summary>
        /// Gets the line width
        /// </summary>
        float LineWidth { get; }

        /// <summary>
        /// Gets the display string for the axis label
        /// </summary>
        string Text { get; }

        /// <summary>
        /// Gets the real part of the vector
        /// </summary>
        double Real { get; }

        /// <summary>
        /// Gets the imaginary part of the vector
        /// </summary>
        double Imag { get; }

        /// <summary>
        /// Gets the absolute size of the vector
        /// </summary>
        double Abs { get; }

        /// <summary>
        /// Gets the vector angle (deg)
        /// </summary>
        double Angle { get; }

        /// <summary>
        /// Gets the font em size
        /// </summary>
        float FontEmSize { get; }
    }
}
