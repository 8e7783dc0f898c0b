/*
 * Three ways to place an image: original, stretched or tiled.
 */
namespace DravoTec.WinForms.Annotation
{
    using DravoTec.WinForms;
    using System.Windows.Forms;

    public enum AnnImageMode
    {
        Original,
        Stretch,
        Tile
    }
}
