/*
 * Internal enum with nine members, Mode0 to Mode8, numbered 0 to 8.
 */
namespace DravoTec.WinForms.Annotation
{
    using DravoTec.WinForms;
    using System.Windows.Forms;

    internal enum StyleKind
    {
        Mode0,
        Mode1,
        Mode2,
        Mode3,
        Mode4,
        Mode5,
        Mode6,
        Mode7,
        Mode8
    }
}
