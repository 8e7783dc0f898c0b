/*
 * Declares the handler signature for marker paint events that carry PaintMarkerEventArgs.
 */
namespace SysaVo.DravoTec.Wrapper
{
    public delegate void PaintMarkerEventHandler(object sender, PaintMarkerEventArgs e);
}
