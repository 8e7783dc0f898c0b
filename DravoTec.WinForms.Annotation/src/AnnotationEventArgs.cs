/*
 * Declares the handler signature for general annotation events.
 */
namespace DravoTec.WinForms.Annotation
{
    using DravoTec.WinForms;
    using System.Windows.Forms;

    public delegate void AnnotationEventHandler(object sender, AnnotationEventArgs e);
}
