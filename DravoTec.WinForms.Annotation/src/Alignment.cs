/*
 * Internal enum with three members numbered 0, 1 and 2.
 */
namespace DravoTec.WinForms.Annotation
{
    using DravoTec.WinForms;

    internal enum Alignment
    {
        Slot0,
        Slot1,
        Slot2
    }
}
