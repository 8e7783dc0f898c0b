/*
 * Handler signature for events that carry GetTipEventArgs.
 */
namespace SysaVo.DravoTec.Wrapper
{
	public delegate void GetTipEventHandler(object sender, GetTipEventArgs e);
}
