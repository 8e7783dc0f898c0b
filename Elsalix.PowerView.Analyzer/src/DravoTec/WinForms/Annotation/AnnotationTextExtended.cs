/*
 * Text annotation preset with an AliceBlue color that the user can neither move nor modify.
 */
using System.Drawing;

namespace DravoTec.WinForms.Annotation
{
    public class AnnotationTextExtended : AnnotationText
    {
        public AnnotationTextExtended()
        {
            Color = Color.AliceBlue;
            AllowModify = false;
            AllowMove = false;
        }
    }
}
