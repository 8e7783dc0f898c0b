/*
 * Handler signature for events that carry CommandUIEventArgs.
 */
namespace SysaVo.DravoTec.Wrapper
{
	public delegate void CommandUIEventHandler(object sender, CommandUIEventArgs e);
}
