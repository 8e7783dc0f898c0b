/*
 * Declares the handler signature for events that carry WHEventArgs data.
 */
namespace SysaVo.DravoTec.Wrapper
{
    public delegate void WHEventHandler(object sender, WHEventArgs e);
}
