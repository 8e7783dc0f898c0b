/*
 * Gradient directions and shapes, implicitly numbered from 0 (Horizontal) to 5 (Angled).
 */
namespace SysaVo.DravoTec.Wrapper.Borders
{
    public enum GradientType
    {
        Horizontal,
        Vertical,
        BackwardDiagonal,
        ForwardDiagonal,
        Radial,
        Angled,
    };
}
