/*
 * Names the four corners a balloon's tail can start from.
 */
namespace DravoTec.WinForms.Annotation
{
    using DravoTec.WinForms;
    using System.Windows.Forms;

    public enum BalloonTailCorner
    {
        TopLeft,
        TopRight,
        BottomRight,
        BottomLeft
    }
}
