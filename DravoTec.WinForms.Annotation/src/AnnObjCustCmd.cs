/*
 * Custom annotation object commands; RightClick is the only member, value 0.
 */
namespace DravoTec.WinForms.Annotation
{
    using DravoTec.WinForms;

    public enum AnnObjCustCmd
    {
        RightClick
    }
}
