/*
 * Declares the handler signature for mouse events that carry MouseEventArgsX data.
 */
namespace SysaVo.DravoTec.Wrapper
{
    public delegate void MouseEventHandlerX(object sender, MouseEventArgsX e);
}
