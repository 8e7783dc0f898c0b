/*
 * Attach modes for annotations: none, at a point, or elastic.
 */
namespace DravoTec.WinForms.Annotation
{
    using DravoTec.WinForms;
    using System.Drawing;

    public enum AttachMode
    {
        None,
        Point,
        Elastic
    }
}
