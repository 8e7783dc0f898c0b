/*
 * Declares the handler signature for annotation command events.
 */
namespace DravoTec.WinForms.Annotation
{
    using DravoTec.WinForms;

    public delegate void AnnotationCommandEventHandler(object sender, AnnotationCommandEventArgs e);
}
