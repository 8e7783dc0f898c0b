/*
 * Internal enum with three members, Level0 to Level2.
 */
namespace DravoTec.WinForms.Annotation
{
    using DravoTec.WinForms;
    using System.Windows.Forms;

    internal enum Direction
    {
        Level0,
        Level1,
        Level2
    }
}
