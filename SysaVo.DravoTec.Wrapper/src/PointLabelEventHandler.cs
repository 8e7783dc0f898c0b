/*
 * Declares the handler signature for point label events that carry PointLabelEventArgs.
 */
namespace SysaVo.DravoTec.Wrapper
{
    public delegate void PointLabelEventHandler(object sender, PointLabelEventArgs e);
}
