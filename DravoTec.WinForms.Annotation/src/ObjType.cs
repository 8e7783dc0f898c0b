/*
 * Kinds of annotation object, from None up to Polygon.
 */
namespace DravoTec.WinForms.Annotation
{
    using DravoTec.WinForms;

    public enum ObjType
    {
        None,
        Rect,
        Circle,
        Arrow,
        Arc,
        Picture,
        Text,
        Balloon,
        Group,
        Polygon
    }
}
