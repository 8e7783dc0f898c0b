/*
 * Standard attribute identifiers for annotations, numbered from Color at 0 to Pattern at 9.
 */
namespace DravoTec.WinForms.Annotation
{
    using DravoTec.WinForms;

    public enum StdAttr
    {
        Color,
        Border,
        BorderColor,
        BorderWidth,
        BorderStyle,
        Attach,
        Enable,
        Link,
        Visible,
        Pattern
    }
}
